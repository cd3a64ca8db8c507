using UnityEngine;

/// <summary>
/// Shows the word wordId in the profile's language on the label beside it.
/// </summary>
public class LocalizationLabel : MonoBehaviour
{
	public string wordId = string.Empty;

	void Start()
	{
		ResetLanguage();
	}

	public void ResetLanguage()
	{
		GetComponent<UILabel>().text = WordResources.GetWord(wordId, Profile.Language);
	}
}
