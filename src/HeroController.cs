using UnityEngine;

public class HeroController : MonoBehaviour
{
	public static HeroController INSTANCE;

	public GameWeaponController weaponController;

	public float hp = 100;

	/// <summary>
	/// False while the mission is still loading; the stage and its targets wait for it.
	/// </summary>
	public bool isLoaded = false;

	bool isEnd = false;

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
		if (hp <= 0)
		{
			hp = 0;
			MissionFailed();
		}
	}

	/// <summary>
	/// Ends the mission once, however often it is called: the reward is credited and the success
	/// screen shows it.
	/// </summary>
	public void MissionCompleted()
	{
		if (isEnd)
		{
			return;
		}
		isEnd = true;
		GameMenu.INSTANCE.gameController.canControl = false;

		int reward = GameStgLoader.baseReward.Value;
		Profile.UpdateCash(reward);

		GameMenuEndSniperSucceed succeed = GameMenu.INSTANCE.sniperSucceed;
		succeed.missionName = GameStgLoader.missionName;
		succeed.gameObject.SetActive(true);
		succeed.SetReward(reward, 0, 0);
	}

	public void MissionFailed()
	{
		if (isEnd)
		{
			return;
		}
		isEnd = true;
		GameMenu.INSTANCE.gameController.canControl = false;
	}
}
