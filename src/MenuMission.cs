using UnityEngine;

/// <summary>
/// Mission screen: the area map pages (two pages take turns as the player swipes from area to
/// area), the page dots with the event markers, the chosen mission's info and the start. Areas
/// past ProfileStgData.currentBlock stay locked; area 3 is the final, not yet open stage.
/// </summary>
public class MenuMission : MenuAbs
{
	public const int MTag = 12;

	public UIPanel panel;
	public TweenUIPanel panelTweener;
	public UIAtlas[] bgAtlas;
	public MenuMissionMap[] maps;
	public MenuMissionIndexBar indexBar;
	public MenuMissionInfo missionInfo;
	public MenuLeftBar leftbar;
	public MenuOverlay overlay;
	public GameObject actButtonObj;
	public GameObject startButtonObj;

	[HideInInspector]
	public MenuMissionPoint currentChecked;

	private int mapIndex;
	private int pageIndex;

	public override int TAG
	{
		get
		{
			return MTag;
		}
	}

	void Awake()
	{
		foreach (MenuMissionMap map in maps)
		{
			map.pointCheckDelegate = MissionPointCheck;
		}
	}

	public override void Show()
	{
		base.Show();
		Menu.SetTouchable(false);
		gameObject.SetActive(true);
		panelTweener.from = 0;
		panelTweener.to = 1;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play(true);

		mapIndex = ProfileStgData.selectedCurrentBlock;
		for (int i = 0; i < maps.Length; i++)
		{
			maps[i].gameObject.SetActive(i == pageIndex);
		}
		ShowMap(maps[pageIndex]);
		maps[pageIndex].ShowFromRight();
		RefreshAll();
		// The daily weapon offer opens over the day's first mission screen.
		int today = NoticeDatas.DayCount(NoticeDatas.ApplicationNowTime);
		if (CEncryptTool.GetInt("dailyOfferDay") != today)
		{
			CEncryptTool.SetObject("dailyOfferDay", today);
			Menu.INSTANCE.mDailyWeaponOffer.Show();
		}
	}

	private void ShowMap(MenuMissionMap map)
	{
		if (mapIndex < ProfileStgData.totalBlock)
		{
			ProfileStgData.selectedCurrentBlock = mapIndex;
		}
		map.gameObject.SetActive(true);
		map.transform.localPosition = Vector3.zero;
		map.SetIndex(mapIndex, bgAtlas);
		map.ResetState();
		indexBar.SetIndex(mapIndex);
	}

	public void ShowNext()
	{
		if (mapIndex + 1 >= ProfileStgData.totalMap)
		{
			maps[pageIndex].TweenBack();
			return;
		}
		maps[pageIndex].HideToLeft();
		mapIndex++;
		pageIndex = (pageIndex + 1) % maps.Length;
		ShowMap(maps[pageIndex]);
		maps[pageIndex].ShowFromRight();
	}

	public void ShowPrevious()
	{
		if (mapIndex <= 0)
		{
			maps[pageIndex].TweenBack();
			return;
		}
		maps[pageIndex].HideToRight();
		mapIndex--;
		pageIndex = (pageIndex + 1) % maps.Length;
		ShowMap(maps[pageIndex]);
		maps[pageIndex].ShowFromLeft();
	}

	/// <summary>
	/// A point was chosen on the shown area: its info, and the event button for an event mission.
	/// </summary>
	public void MissionPointCheck(MenuMissionPoint point)
	{
		currentChecked = point;
		StgDataConfigure stgConfig = point.GetConfigure();
		bool isOpen = ProfileStgData.currentBlock >= mapIndex && stgConfig != null;
		startButtonObj.SetActive(isOpen);
		actButtonObj.SetActive(isOpen && point.missionName == CMissionName.ACTIVITY);
		if (stgConfig != null)
		{
			missionInfo.Set(mapIndex, point.missionName, stgConfig);
		}
	}

	/// <summary>
	/// Redraws the shown area and the side bar, and fetches the player's event records, whose
	/// arrival turns on the event markers of the page dots.
	/// </summary>
	public void RefreshAll()
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}
		maps[pageIndex].ResetState();
		leftbar.Refresh();
		indexBar.ResetActState();
		for (int i = 0; i <= ProfileStgData.currentBlock && i < ProfileStgData.totalMap; i++)
		{
			MissionActData actData = MissionActDatas.Get(i + string.Empty);
			if (actData != null)
			{
				string actID = actData.ACT_ID;
				WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=record&para=" + actID + "_" + Profile.userID + IabController.URLAddString(),
					delegate(WebTextRequest request) { ActRecordEnd(actID, request); }, ActRecordFailed);
			}
		}
	}

	void ActRecordEnd(string actID, WebTextRequest request)
	{
		MissionActPlayerDatas.Set(actID, MissionActPlayerData.MapJson(request.text.Trim()));
		indexBar.ResetActState();
	}

	void ActRecordFailed(WebTextRequest request)
	{
		Debug.LogError(request.error);
	}

	/// <summary>
	/// Opens the event of the shown area once the player's record has arrived.
	/// </summary>
	public void ActClick()
	{
		MissionActData actData = MissionActDatas.Get(mapIndex + string.Empty);
		if (actData == null || MissionActPlayerDatas.Get(actData.ACT_ID) == null)
		{
			return;
		}
		Menu.INSTANCE.mMissionAct.Show(actData);
		AudioManager.INSTANCE.Play("UI/button1");
	}

	/// <summary>
	/// The start button: no gun that suits the mission gives the warning; a suitable gun below the
	/// recommended power gives the low-power suggestion, whose OK starts anyway.
	/// </summary>
	public void PlayClick()
	{
		AudioManager.INSTANCE.Play("UI/button1");
		if (currentChecked == null || mapIndex > ProfileStgData.currentBlock || currentChecked.GetConfigure() == null)
		{
			return;
		}
		Constants.IsWeaponFit = missionInfo.gun1Info.isOk || missionInfo.gun2Info.isOk;
		if (!Constants.IsWeaponFit)
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_EQUIP_RIGHT, 0, 0, 0);
		}
		else if (missionInfo.IsPowerLow())
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_SUGGESTION, 0, 0, 0);
		}
		else
		{
			StartGame();
		}
	}

	/// <summary>
	/// Costs one energy. With none left the no-energy box opens; with the mission's bundles
	/// missing the download box does. Otherwise the loader gets the mission and the guns, and the
	/// overlay fades into the loading scene.
	/// </summary>
	public void StartGame()
	{
		StgDataConfigure stgConfig = currentChecked.GetConfigure();
		if (Profile.Energy <= 0)
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_ENERGY_IS_NOT_ENOUGH, 0, 0, 0);
			return;
		}
		string bundles = stgConfig.bundles + "," + Profile.Gun1Name + "," + Profile.Gun2Name;
		if (MessageBoxDownloadAssets.IsNeedDownload(bundles))
		{
			MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_DOWNLOAD_ASSETS, 0, 0, 0, bundles);
			return;
		}
		if (Profile.Energy >= Profile.EnergyMax)
		{
			Profile.lastUpdateEnergyTime = System.DateTime.Now;
		}
		Profile.Energy--;
		Profile.UpdateEnergy();

		GameStgLoader.missionName = currentChecked.missionName;
		GameStgLoader.mapIndex = mapIndex;
		GameStgLoader.stgConfig = stgConfig;
		GameStgLoader.baseReward.Value = stgConfig.baseRewardSafe.Value;
		GameWeaponController.gun1Name = Profile.Gun1Name;
		GameWeaponController.gun2Name = Profile.Gun2Name;
		GameWeaponController.dmgReduce = 1f;
		GameMenuController.item1Name = Profile.Item1Name;
		GameMenuController.item2Name = Profile.Item2Name;
		Menu.SetTouchable(false);
		overlay.Show();
	}

	/// <summary>
	/// OK of the upgrade-gun box (tag 120): leaves for the upgrade screen on that gun.
	/// </summary>
	public void UpgradeGunEnd(string msg, int index)
	{
		Hide();
		Menu.INSTANCE.mUpgrade.Show(msg);
		Menu.INSTANCE.mBg.Show();
		Menu.INSTANCE.mBottomBar.Show();
		Menu.INSTANCE.mBottomBar.bUpgrade.Show();
		Menu.INSTANCE.mBottomBar.bUpgradeWeapon.Show(msg);
	}

	public override void Hide()
	{
		panelTweener.from = panel.alpha;
		panelTweener.to = 0;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.Play(true);
	}

	public override void BackClick()
	{
		Hide();
		Menu.INSTANCE.mBottomBar.Show();
		Menu.INSTANCE.mFirstpage.Show();
		Menu.INSTANCE.mBottomBar.bFirstpage.Show();
	}

	public void ShowEnd()
	{
		if (showEndDelegate != null)
		{
			showEndDelegate(this);
		}
	}

	public void HideEnd()
	{
		gameObject.SetActive(false);
		if (hideEndDelegate != null)
		{
			hideEndDelegate(this);
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
		{
			if (MessageBox.INSTANCE.rootObj.activeSelf)
			{
				MessageBox.INSTANCE.BackClick();
			}
			else
			{
				BackClick();
				AudioManager.INSTANCE.Play("UI/back");
			}
		}
	}
}
