using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A gun's saved state: owned, the levels of its six parts, the start time of a part's running
/// upgrade (empty when none runs) and its skins (textureState bit mask, textureLevel the chosen one).
/// </summary>
public class ProfileGunData {
	public bool isOwned = false;
	public int[] levels = new int[6];
	public string[] upgradeStartTimeStrs = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	public int textureState = 1;
	public int textureLevel = 1;

	static Dictionary<string, ProfileGunData> gunDatas = new Dictionary<string, ProfileGunData>();

	public bool IsUpgrading(int index)
	{
		return !upgradeStartTimeStrs[index].Equals(string.Empty);
	}

	public DateTime UpgradeStartTime(int index)
	{
		return DateTime.Parse(upgradeStartTimeStrs[index]);
	}

	public float UpgradePastSeconds(int index)
	{
		return (float)(DateTime.Now - UpgradeStartTime(index)).TotalSeconds;
	}

	/// <summary>
	/// Never null: a name not seen yet gets new data.
	/// </summary>
	public static ProfileGunData GetGunData(string name)
	{
		ProfileGunData data;
		if (!gunDatas.TryGetValue(name, out data))
		{
			data = new ProfileGunData();
			gunDatas.Add(name, data);
		}
		return data;
	}

	public static void SetGunData(string name, ProfileGunData data)
	{
		gunDatas[name] = data;
	}

	public static int GetScore(string name)
	{
		return GetScore(name, GetGunData(name).levels);
	}

	/// <summary>
	/// The power of the gun with these part levels: damage times fire rate, rounded; 0 for a name
	/// that is no gun.
	/// </summary>
	public static int GetScore(string name, int[] levels)
	{
		GunLevels gun = GunDataResources.GetGun(name);
		if (gun == null)
		{
			return 0;
		}
		GunAccessory acc = gun.GetTotalAccessory(levels);
		return Mathf.RoundToInt(acc.dmg.Value * acc.frate);
	}

	public static string GetGunChineseName(string name)
	{
		return WordResources.GetWord(name.ToUpper(), "Chinese");
	}
}
