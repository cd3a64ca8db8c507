using LitJson;

/// <summary>
/// A gun's table: base data (stats and purchase prices), the gain one level of each of the six
/// parts gives, and the coin, gem and time cost of upgrading a part to level 1..5.
/// </summary>
public class GunLevels {
	public GunAccessory origianlData;
	GunAccessory[] parts;
	float[] levelCash;
	float[] levelGold;
	float[] levelTime;

	public GunLevels(JsonData data)
	{
		origianlData = Read(data["base"]);
		parts = new GunAccessory[data["parts"].Count];
		for (int i = 0; i < parts.Length; i++)
		{
			parts[i] = Read(data["parts"][i]);
		}
		levelCash = ReadArray(data["upgradeCash"]);
		levelGold = ReadArray(data["upgradeGold"]);
		levelTime = ReadArray(data["upgradeTime"]);
	}

	/// <summary>
	/// Part index at level (1..5): the gain of that level, with what upgrading to it costs.
	/// </summary>
	public GunAccessory GetFromMenu(int level, int index)
	{
		GunAccessory part = parts[index];
		GunAccessory acc = new GunAccessory();
		acc.dmg.Value = part.dmg.Value;
		acc.frate = part.frate;
		acc.stable = part.stable;
		acc.zoom = part.zoom;
		acc.clipVolume = part.clipVolume;
		acc.reloadTime = part.reloadTime;
		acc.upgradeCash.Value = levelCash[level - 1];
		acc.upgradeGold.Value = levelGold[level - 1];
		acc.upgradeTime = levelTime[level - 1];
		return acc;
	}

	/// <summary>
	/// Base stats plus each part's gain times its level; the prices stay the purchase prices.
	/// </summary>
	public GunAccessory GetTotalAccessory(int[] levels)
	{
		GunAccessory total = new GunAccessory();
		total.dmg.Value = origianlData.dmg.Value;
		total.frate = origianlData.frate;
		total.stable = origianlData.stable;
		total.zoom = origianlData.zoom;
		total.clipVolume = origianlData.clipVolume;
		total.reloadTime = origianlData.reloadTime;
		total.upgradeCash.Value = origianlData.upgradeCash.Value;
		total.upgradeGold.Value = origianlData.upgradeGold.Value;
		for (int i = 0; i < parts.Length; i++)
		{
			total.dmg.Value += parts[i].dmg.Value * levels[i];
			total.frate += parts[i].frate * levels[i];
			total.stable += parts[i].stable * levels[i];
			total.zoom += parts[i].zoom * levels[i];
			total.clipVolume += parts[i].clipVolume * levels[i];
			total.reloadTime += parts[i].reloadTime * levels[i];
		}
		return total;
	}

	static GunAccessory Read(JsonData d)
	{
		GunAccessory acc = new GunAccessory();
		acc.dmg.Value = Number(d, "dmg");
		acc.frate = Number(d, "frate");
		acc.stable = Number(d, "stable");
		acc.zoom = Number(d, "zoom");
		acc.clipVolume = Number(d, "clipVolume");
		acc.reloadTime = Number(d, "reloadTime");
		acc.upgradeCash.Value = Number(d, "upgradeCash");
		acc.upgradeGold.Value = Number(d, "upgradeGold");
		return acc;
	}

	static float Number(JsonData d, string key)
	{
		return d.ContainsKey(key) ? ToFloat(d[key]) : 0f;
	}

	static float ToFloat(JsonData v)
	{
		return v.IsDouble ? (float)(double)v : (int)v;
	}

	static float[] ReadArray(JsonData d)
	{
		float[] arr = new float[d.Count];
		for (int i = 0; i < arr.Length; i++)
		{
			arr[i] = ToFloat(d[i]);
		}
		return arr;
	}
}
