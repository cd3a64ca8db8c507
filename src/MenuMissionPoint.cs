using System;
using UnityEngine;

/// <summary>
/// One mission button on an area's map, for one mission type. It shows once the area's progress
/// opens that type (the *_APPEAR_LEVEL main-line counts; area 0's count rules the activity, the
/// weapon-learn and the sniper missions), and offers to download the mission's bundles when they
/// are not there yet.
/// </summary>
public class MenuMissionPoint : MonoBehaviour
{
	public const int LEVEL1_MONEY_APPEAR_LEVEL = 1;
	public const int MONEY_APPEAR_LEVEL = 0;
	public const int ACTIVITY_APPEAR_LEVEL = 2;
	public const int BOSS_APPEAR_LEVEL = 3;
	public const int DAILY_CHALLENGE_APPEAR_LEVEL = 2;
	public const int SNIPER_APPEAR_LEVEL = 3;

	public int mapIndex;
	public CMissionName missionName;
	public GameObject checkedObj;
	public GameObject downloadObj;
	public UILabel progressLabel;

	public Action<MenuMissionPoint> missionClickDelegate;
	public Action<MenuMissionPoint> missionDownloadEndDelegate;

	private MenuMissionBundleLoader bundleLoader;

	/// <summary>
	/// The selected mission of this type on this area; sniper missions all live on area 0.
	/// </summary>
	public StgDataConfigure GetConfigure()
	{
		int map = missionName == CMissionName.Sniper ? 0 : mapIndex;
		int index = ProfileStgData.GetStgData(mapIndex).GetSelectedIndex(missionName);
		return StgDataMapResource.INSTANCE().GetConfigure(map, missionName, index);
	}

	private bool IsAppeared()
	{
		int mainLineIndex = ProfileStgData.GetStgData(mapIndex).GetIndex(CMissionName.MainLine);
		int mainLineIndex0 = ProfileStgData.GetStgData(0).GetIndex(CMissionName.MainLine);
		if (GetConfigure() == null)
		{
			return false;
		}
		switch (missionName)
		{
		case CMissionName.MainLine:
			return true;
		case CMissionName.MoneyEasy:
			return mainLineIndex >= (mapIndex == 0 ? LEVEL1_MONEY_APPEAR_LEVEL : MONEY_APPEAR_LEVEL);
		case CMissionName.ACTIVITY:
			return mainLineIndex0 >= ACTIVITY_APPEAR_LEVEL && MissionActDatas.Get(mapIndex + "") != null;
		case CMissionName.Boss:
			return mainLineIndex >= BOSS_APPEAR_LEVEL;
		case CMissionName.WeaponLearn:
			return mainLineIndex0 >= DAILY_CHALLENGE_APPEAR_LEVEL;
		case CMissionName.Sniper:
			return mainLineIndex0 >= SNIPER_APPEAR_LEVEL;
		default:
			return false;
		}
	}

	public void ResetState()
	{
		bool isAppeared = IsAppeared();
		gameObject.SetActive(isAppeared);
		if (isAppeared && bundleLoader == null)
		{
			downloadObj.SetActive(MessageBoxDownloadAssets.IsNeedDownload(GetConfigure().bundles));
			progressLabel.text = string.Empty;
		}
	}

	public void SetChecked(bool isChecked)
	{
		checkedObj.SetActive(isChecked);
	}

	void OnClick()
	{
		if (missionClickDelegate != null)
		{
			missionClickDelegate(this);
		}
		AudioManager.INSTANCE.Play("UI/button1");
	}

	/// <summary>
	/// Downloads the mission's bundles (and the equipped guns'), showing the percent on the point.
	/// </summary>
	void DownloadClick()
	{
		if (bundleLoader != null)
		{
			return;
		}
		bundleLoader = MenuMissionBundleLoader.GetLoader(GetConfigure().bundles);
		if (!bundleLoader.shouldDownload)
		{
			DownloadEnd(bundleLoader);
			return;
		}
		bundleLoader.downloadRoutineDelegate = DownloadRoutine;
		bundleLoader.downloadEndDelegate = DownloadEnd;
		bundleLoader.downloadFailedDelegate = DownloadFailed;
		bundleLoader.Download();
		progressLabel.text = "0%";
	}

	void DownloadRoutine(MenuMissionBundleLoader loader, float progress)
	{
		progressLabel.text = Mathf.RoundToInt(progress * 100) + "%";
	}

	void DownloadEnd(MenuMissionBundleLoader loader)
	{
		loader.ReleaseAndDestroy();
		bundleLoader = null;
		ResetState();
		if (missionDownloadEndDelegate != null)
		{
			missionDownloadEndDelegate(this);
		}
	}

	void DownloadFailed(MenuMissionBundleLoader loader)
	{
		Debug.LogError(loader.failedError);
		loader.ReleaseAndDestroy();
		bundleLoader = null;
		progressLabel.text = string.Empty;
	}
}
