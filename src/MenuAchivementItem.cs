using System;
using UnityEngine;

/// <summary>
/// One achievement kind (achiveType, 0..10) on the achievements screen. It climbs four tiers
/// (achiveIndex, 0..3): it shows the first tier whose reward is unclaimed and the player's progress
/// toward that tier's count.
/// </summary>
public class MenuAchivementItem : MonoBehaviour
{
	/// <summary>
	/// The count to reach, by tier and kind; kind 10 counts the other kinds reached in its tier.
	/// </summary>
	static readonly int[,] counts = new int[,] {
		{100, 50, 10, 5, 1, 5, 5, 5, 20, 10, 10},
		{500, 200, 50, 20, 10, 20, 20, 20, 100, 50, 10},
		{2000, 1000, 200, 100, 50, 50, 50, 50, 500, 200, 10},
		{10000, 5000, 1000, 500, 200, 100, 100, 100, 2000, 1000, 10},
	};
	const int TierCount = 4;

	public int achiveType;
	public int achiveIndex;
	public int achiveCount;
	public float percent;
	public bool isReached;

	public UISprite fillSprite;
	public GameObject checkedObj;

	public Action<MenuAchivementItem> checkItemDelegate;

	public void Refresh()
	{
		achiveIndex = TierCount - 1;
		for (int i = 0; i < TierCount; i++) {
			if (Profile.achivRewardState[i, achiveType] != 1) {
				achiveIndex = i;
				break;
			}
		}
		achiveCount = counts[achiveIndex, achiveType];
		int count = GetCount(achiveIndex, achiveType);
		percent = Mathf.Clamp01((float)count / achiveCount);
		isReached = count >= achiveCount;
		fillSprite.fillAmount = percent;
	}

	static int GetCount(int tier, int type)
	{
		switch (type) {
		case 0: return Profile.killCount.Value;
		case 1: return Profile.headshotCount.Value;
		case 2: return Profile.trebleKillCount.Value;
		case 3: return Profile.quintupleKillCount.Value;
		case 4: return Profile.mercilessKillCount.Value;
		case 5: return Profile.sniperMissionCount.Value;
		case 6: return Profile.actMissionCount.Value;
		case 7: return Profile.noHurtMissionCount.Value;
		case 8: return Profile.pistolHeadshotCount.Value;
		case 9: return Profile.itemUseCount.Value;
		default:
			int reached = 0;
			for (int i = 0; i < type; i++) {
				if (GetCount(tier, i) >= counts[tier, i]) {
					reached++;
				}
			}
			return reached;
		}
	}

	public void SetChecked(bool isChecked)
	{
		checkedObj.SetActive(isChecked);
	}

	void OnClick()
	{
		if (checkItemDelegate != null) {
			checkItemDelegate(this);
		}
		AudioManager.INSTANCE.Play("UI/tab");
	}
}
