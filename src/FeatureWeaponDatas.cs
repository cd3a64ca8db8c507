using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;

/// <summary>
/// The featured weapon sale: START_TIME, END_TIME and currTime in Java milliseconds and the WEAPON
/// list. While currTime lies in the sale window the weapon with the lowest PRIORITY is featured.
/// </summary>
public class FeatureWeaponDatas
{
	public static bool isLoaded = false;

	private static long startTime;
	private static long endTime;
	private static long currTime;
	private static List<FeatureWeaponData> weaponList = new List<FeatureWeaponData>();
	private static Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

	public static void MapJson(string json)
	{
		JsonData jd = JsonMapper.ToObject(json);
		startTime = long.Parse(jd["START_TIME"].ToString());
		endTime = long.Parse(jd["END_TIME"].ToString());
		currTime = long.Parse(jd["currTime"].ToString());
		weaponList.Clear();
		JsonData weapons = jd["WEAPON"];
		for (int i = 0; i < weapons.Count; i++)
		{
			FeatureWeaponData data = new FeatureWeaponData();
			data.WEAPON_ID = weapons[i]["WEAPON_ID"].ToString();
			data.PRIORITY = int.Parse(weapons[i]["PRIORITY"].ToString());
			data.CUTOFF_RATE_FLOAT = float.Parse(weapons[i]["CUTOFF_RATE"].ToString(), CultureInfo.InvariantCulture);
			data.IMG_NAME = weapons[i]["IMG_NAME"].ToString();
			weaponList.Add(data);
		}
		isLoaded = true;
	}

	/// <summary>
	/// Null outside the sale window or with no weapons.
	/// </summary>
	public static FeatureWeaponData GetFeatureWeaponData()
	{
		if (currTime < startTime || currTime > endTime)
		{
			return null;
		}
		FeatureWeaponData featured = null;
		foreach (FeatureWeaponData data in weaponList)
		{
			if (featured == null || data.PRIORITY < featured.PRIORITY)
			{
				featured = data;
			}
		}
		return featured;
	}

	public static Texture GetTexture(string weaponId)
	{
		Texture texture;
		textures.TryGetValue(weaponId, out texture);
		return texture;
	}

	public static void SetTexture(string weaponId, Texture texture)
	{
		textures[weaponId] = texture;
	}
}
