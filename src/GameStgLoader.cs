using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the mission set in the statics: the splash starts it for the tutorial, and in the loader
/// scene it starts itself and ends the load itself.
/// </summary>
public class GameStgLoader : MonoBehaviour
{
	public const string MISSION_SCENE = "Mission";

	public static CMissionName missionName = CMissionName.MainLine;
	public static int mapIndex = 0;
	public static StgDataConfigure stgConfig;
	public static SafeInt baseReward = new SafeInt(0);

	public Action<GameStgLoader, float> loadRoutineDelegate;
	public Action<GameStgLoader> loadEndDelegate;

	bool isLoading = false;

	void Start()
	{
		if (!isLoading)
		{
			loadEndDelegate = EndSelf;
			StartLoad();
		}
	}

	public void StartLoad()
	{
		isLoading = true;
		// The loader outlives the scene it starts from until the mission is in place.
		DontDestroyOnLoad(transform.root.gameObject);
		StartCoroutine(LoadRoutine());
	}

	IEnumerator LoadRoutine()
	{
		Report(0f);
		LocomotionResources.LoadAll();
		while (!LocomotionResources.isLoad)
		{
			yield return null;
		}
		Report(0.5f);

		Application.LoadLevel(MISSION_SCENE);
		while (HeroController.INSTANCE == null)
		{
			yield return null;
		}
		Report(1f);

		if (loadEndDelegate != null)
		{
			loadEndDelegate(this);
		}
	}

	void Report(float progress)
	{
		if (loadRoutineDelegate != null)
		{
			loadRoutineDelegate(this, progress);
		}
	}

	/// <summary>
	/// The hero takes over: the stage runs from here on.
	/// </summary>
	public void HandleEnd()
	{
		HeroController.INSTANCE.isLoaded = true;
		Destroy(gameObject);
	}

	void EndSelf(GameStgLoader loader)
	{
		HandleEnd();
		HeroController.INSTANCE.weaponController.EnableWeapon();
	}
}
