using UnityEngine;

/// <summary>
/// The menu's top bar: coins, gems, energy and the level with its experience bar.
/// </summary>
public class MenuTopbar : MonoBehaviour
{
	public UILabel cashLabel;
	public UILabel goldLabel;
	public UILabel energyLabel;
	public UILabel levelLabel;
	public UISprite expSprite;

	void Start()
	{
		RefreshMoney();
		ResetEnergy();
		ResetExp();
	}

	public void RefreshMoney()
	{
		cashLabel.text = Profile.Cash.ToString();
		goldLabel.text = Profile.Gold.ToString();
	}

	public void ResetEnergy()
	{
		energyLabel.text = Profile.Energy + "/" + Profile.EnergyMax;
	}

	public void ResetExp()
	{
		levelLabel.text = CommonTools.GetLevel(Profile.Exp).ToString();
		expSprite.fillAmount = CommonTools.GetLevelPercent(Profile.Exp);
	}
}
