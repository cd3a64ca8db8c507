using UnityEngine;

/// <summary>
/// A label whose own text, as the scene gives it, is the word id: it shows that word in the
/// profile's language.
/// </summary>
public class LocalizeSelf : MonoBehaviour
{
	private string wordId;

	void Awake()
	{
		ResetLanguage();
	}

	public void ResetLanguage()
	{
		UILabel label = GetComponent<UILabel>();
		if (wordId == null)
		{
			wordId = label.text;
		}
		label.text = WordResources.GetWord(wordId, Profile.Language);
	}
}
