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
		StartCoroutine(LoadRoutine());
	}

	private IEnumerator LoadRoutine()
	{
		if (loadRoutineDelegate != null)
		{
			loadRoutineDelegate(this, 0f);
		}
		Application.LoadLevel("MenuScene");
		// The scene is there once its Menu is awake.
		while (Menu.INSTANCE == null)
		{
			yield return null;
		}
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
