using UnityEngine;

/// <summary>
/// Shows the step of the tutorial that Constants.tutorialStep names; past the last step the
/// tutorial is over for good.
/// </summary>
public class Tutorial : MonoBehaviour
{
	public GameObject[] steps;

	void Start()
	{
		Refresh();
	}

	public void Refresh()
	{
		for (int i = 0; i < steps.Length; i++)
		{
			steps[i].SetActive(i == Constants.tutorialStep);
		}

		if (Constants.tutorialStep >= steps.Length)
		{
			Constants.isTutorial = false;
			CEncryptTool.SetObject("4bffx61175f674f5", false);
		}
	}
}
