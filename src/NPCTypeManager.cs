using System.Collections.Generic;

/// <summary>
/// The NPC types and behaviours for the stage editor's menus, read from Resources/GameData/Configs/NPCTypes
/// and NPCBehaviours.
/// </summary>
public class NPCTypeManager
{
	public static List<NPCTypeItem> typeItems = new List<NPCTypeItem>();
	public static List<NPCBehaviourItem> behaviourItems = new List<NPCBehaviourItem>();

	public static void LoadNPCType()
	{
		typeItems = ZombieTypeManager.LoadTable<NPCTypeItem>("NPCTypes");
	}

	public static void LoadNPCBehaviour()
	{
		behaviourItems = ZombieTypeManager.LoadTable<NPCBehaviourItem>("NPCBehaviours");
	}
}
