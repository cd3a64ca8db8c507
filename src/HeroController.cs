using System;
using System.Collections;
using UnityEngine;

public class HeroController : MonoBehaviour
{
	public static HeroController INSTANCE;

	// How long a failed mission stays on screen before the menu comes back.
	const float failedShowTime = 3f;

	public GameWeaponController weaponController;

	public float hp = 100;

	/// <summary>
	/// False while the mission is still loading; the stage and its targets wait for it.
	/// </summary>
	public bool isLoaded = false;

	bool isEnd = false;
	bool isHurt = false;

	void Awake()
	{
		INSTANCE = this;
	}

	void OnDestroy()
	{
		if (INSTANCE == this)
		{
			INSTANCE = null;
		}
	}

	public void Hit(float dmg, bool isMirror)
	{
		if (isEnd)
		{
			return;
		}

		hp -= dmg;
		isHurt = true;
		if (hp <= 0)
		{
			hp = 0;
			MissionFailed();
		}
	}

	/// <summary>
	/// Ends the mission once, however often it is called: the reward and the kills' are credited, the profile keeps
	/// the win and the success screen shows it; its continue goes back to the menu.
	/// </summary>
	public void MissionCompleted()
	{
		if (isEnd)
		{
			return;
		}
		isEnd = true;
		GameMenu.INSTANCE.gameController.canControl = false;

		// The kills and headshots pay a share of the mission's reward each.
		int reward = GameStgLoader.baseReward.Value;
		int killReward = (int)(StgZombieBornDealer.INSTANCE.killReward * reward / Constants.killRewardDivideNumber);
		int headshotReward = (int)(StgZombieBornDealer.INSTANCE.headshotReward * reward / Constants.headShotRewardDivideNumber);
		Profile.UpdateCash(reward + killReward + headshotReward);
		KeepProfile(true);

		GameMenuEndSniperSucceed succeed = GameMenu.INSTANCE.sniperSucceed;
		succeed.missionName = GameStgLoader.missionName;
		succeed.gameObject.SetActive(true);
		succeed.SetReward(reward, killReward, headshotReward);
	}

	/// <summary>
	/// Ends the mission once: the profile keeps its kills, and a little later the menu comes back.
	/// </summary>
	public void MissionFailed()
	{
		if (isEnd)
		{
			return;
		}
		isEnd = true;
		GameMenu.INSTANCE.gameController.canControl = false;
		KeepProfile(false);
		StartCoroutine(BackToMenuRoutine());
	}

	IEnumerator BackToMenuRoutine()
	{
		yield return new WaitForSeconds(failedShowTime);
		BackToMenu();
	}

	/// <summary>
	/// Loads the menu scene as the splash's menu loader does; the menu shows what the mission left.
	/// </summary>
	public void BackToMenu()
	{
		Menu.isFromMission = true;
		MenuLoader loader = new GameObject("MenuLoader").AddComponent<MenuLoader>();
		loader.loadEndDelegate = delegate(MenuLoader l) { Destroy(l.gameObject); };
		loader.StartLoad();
	}

	/// <summary>
	/// What the mission leaves in the profile, saved: a win moves the progress of its mission type
	/// (a first win to the newest mission, a replay as ResetSelectedIndexAdv steps it), opens the
	/// next area after a first boss win, counts the mission and gives its experience; then the
	/// balances are checked, which may wipe the data.
	/// </summary>
	void KeepProfile(bool isSuccess)
	{
		Constants.IsMissionComplete = isSuccess;
		Constants.missionExpAdd = 0;
		if (isSuccess)
		{
			CMissionName missionName = GameStgLoader.missionName;
			ProfileStgData stgData = ProfileStgData.GetStgData(GameStgLoader.mapIndex);
			bool isFirstSuccess = stgData.GetSelectedIndex(missionName) >= stgData.GetIndex(missionName);
			if (missionName == CMissionName.WeaponLearn)
			{
				// The weapon to learn changes daily: the first win of a day is the new one.
				isFirstSuccess = ProfileStgData.weaponLearnDate.Date != DateTime.Now.Date;
			}
			// The money missions' pick cycles on with their progress, so every win counts there.
			if (isFirstSuccess || missionName == CMissionName.MoneyEasy)
			{
				stgData.AddIndex(missionName, 1);
			}
			if (isFirstSuccess)
			{
				switch (missionName)
				{
				case CMissionName.MainLine:
					if (GameStgLoader.mapIndex == ProfileStgData.currentBlock && stgData.mainMissionIndex == MenuMissionPoint.BOSS_APPEAR_LEVEL)
					{
						MenuBossAppear.isToShow = true;
					}
					break;
				case CMissionName.Boss:
					if (GameStgLoader.mapIndex == ProfileStgData.currentBlock)
					{
						ProfileStgData.currentBlock++;
						ProfileStgData.GetStgData(ProfileStgData.currentBlock).isLocked = false;
						MenuBossDefeat.isToShow = true;
					}
					break;
				case CMissionName.WeaponLearn:
					ProfileStgData.weaponLearnDate = DateTime.Now;
					break;
				}
			}
			stgData.ResetSelectedIndexAdv(missionName, isFirstSuccess);

			switch (missionName)
			{
			case CMissionName.Sniper:
				Profile.sniperMissionCount.Value++;
				break;
			case CMissionName.ACTIVITY:
				Profile.actMissionCount.Value++;
				break;
			case CMissionName.Boss:
				Profile.bossKillCount.Value++;
				break;
			}
			if (!isHurt)
			{
				Profile.noHurtMissionCount.Value++;
			}

			Constants.missionExpAdd = GameStgLoader.stgConfig.exp;
			Profile.Exp += Constants.missionExpAdd;
			Profile.UpdateBase();
			Profile.UpdateStgAll();
		}
		Profile.UpdateAchievement();
		CEncryptTool.Save();
		MenuDataRevert.isToShow = Profile.CheckAppData(isSuccess);
	}
}
