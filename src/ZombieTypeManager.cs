using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The zombie types and behaviours, read from Resources/GameData/Configs/ZombieTypes and ZombieBehaviours
/// (JSON lists) the first time one is asked for.
/// </summary>
public class ZombieTypeManager
{
	public static List<ZombieTypeItem> typeItems = new List<ZombieTypeItem>();
	public static List<ZombieBehaviourItem> behaviourItems = new List<ZombieBehaviourItem>();

	public static void LoadZombieType()
	{
		typeItems = LoadTable<ZombieTypeItem>("ZombieTypes");
	}

	public static void LoadZombieBehaviour()
	{
		behaviourItems = LoadTable<ZombieBehaviourItem>("ZombieBehaviours");
	}

	/// <summary>
	/// The type with this id, or null.
	/// </summary>
	public static ZombieTypeItem GetZombieType(int type)
	{
		if (typeItems.Count <= 0) LoadZombieType();
		return typeItems.Find(item => item.type == type);
	}

	/// <summary>
	/// The behaviour with this id, or null.
	/// </summary>
	public static ZombieBehaviourItem GetZombieBehaviour(int behaviour)
	{
		if (behaviourItems.Count <= 0) LoadZombieBehaviour();
		return behaviourItems.Find(item => item.behaviour == behaviour);
	}

	internal static List<T> LoadTable<T>(string name)
	{
		TextAsset ta = Resources.Load("GameData/Configs/" + name, typeof(TextAsset)) as TextAsset;
		return JsonMapper.ToObject<List<T>>(ta.text);
	}
}
