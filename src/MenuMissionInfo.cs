using UnityEngine;

/// <summary>
/// Info panel of the chosen mission: the recommended power and, through GunInfoUI, whether each
/// equipped gun suits the mission and the handicap it gets. Area 3 and above show the final-stage
/// text instead.
/// </summary>
public class MenuMissionInfo : MonoBehaviour
{
	public static Vector3 leftButtonPos = new Vector3(-60f, -120f, 0f);
	public static Vector3 rightButtonPos = new Vector3(170f, -120f, 0f);

	public GameObject infoObj;
	public GameObject finalObj;
	public UILabel needPowerLabel;
	public UIFont okFont;
	public UIFont badFont;

	public UILabel gun1NameLabel;
	public UILabel gun1PowerLabel;
	public GameObject gun1WarningObj;
	public GameObject gun1UpgradeButtonObj;
	public GameObject gun1LevelMaxObj;
	public UILabel gun2NameLabel;
	public UILabel gun2PowerLabel;
	public GameObject gun2WarningObj;
	public GameObject gun2UpgradeButtonObj;
	public GameObject gun2LevelMaxObj;

	public GunInfoUI gun1Info;
	public GunInfoUI gun2Info;

	private int needPower;

	void Awake()
	{
		gun1Info = new GunInfoUI(0, gun1NameLabel, gun1PowerLabel, okFont, badFont, gun1WarningObj, gun1UpgradeButtonObj, gun1LevelMaxObj);
		gun2Info = new GunInfoUI(1, gun2NameLabel, gun2PowerLabel, okFont, badFont, gun2WarningObj, gun2UpgradeButtonObj, gun2LevelMaxObj);
	}

	public void Set(int mapIndex, CMissionName missionName, StgDataConfigure stgConfig)
	{
		infoObj.SetActive(true);
		finalObj.SetActive(false);
		needPower = stgConfig.needPower;
		needPowerLabel.text = needPower + string.Empty;
		gun1Info.SetGun(Profile.Gun1Name, needPower, mapIndex, missionName);
		gun2Info.SetGun(Profile.Gun2Name, needPower, mapIndex, missionName);
		GunInfoUI.CalculateReduce(gun1Info, gun2Info, missionName);
		GunInfoUI.AdjustPosition(gun1Info, gun2Info);
	}

	public void SetFinalStgInfo()
	{
		infoObj.SetActive(false);
		finalObj.SetActive(true);
	}

	/// <summary>
	/// True when an equipped gun that suits the mission is below the recommended power.
	/// </summary>
	public bool IsPowerLow()
	{
		return (gun1Info.isOk && ProfileGunData.GetScore(Profile.Gun1Name) < needPower)
			|| (gun2Info.isOk && ProfileGunData.GetScore(Profile.Gun2Name) < needPower);
	}

	void Upgrade1Click()
	{
		MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_UPGRADE_GUN_END, 0, 0, 0, Profile.Gun1Name);
		AudioManager.INSTANCE.Play("UI/button1");
	}

	void Upgrade2Click()
	{
		MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_UPGRADE_GUN_END, 0, 0, 1, Profile.Gun2Name);
		AudioManager.INSTANCE.Play("UI/button1");
	}
}
