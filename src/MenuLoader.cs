using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the menu scene behind the splash and reports its progress, then its end.
/// </summary>
public class MenuLoader : MonoBehaviour
{
	public Action<MenuLoader, float> loadRoutineDelegate;
	public Action<MenuLoader> loadEndDelegate;

	public void StartLoad()
	{
		// The loader outlives the scene it starts from until the menu is in place.
		DontDestroyOnLoad(transform.root.gameObject);
		StartCoroutine(LoadRoutine());
	}

	private IEnumerator LoadRoutine()
	{
		if (loadRoutineDelegate != null)
		{
			loadRoutineDelegate(this, 0f);
		}
		Application.LoadLevel("MenuScene");
		// The level loads at the end of the frame; it is there once its Menu is awake.
		do
		{
			yield return null;
		}
		while (Menu.INSTANCE == null);
		if (loadRoutineDelegate != null)
		{
			loadRoutineDelegate(this, 1f);
		}
		if (loadEndDelegate != null)
		{
			loadEndDelegate(this);
		}
	}
}
