/*
 * Builds and caches parallel name/value arrays for NPC and zombie types and behaviours, taken from
 * the item lists of NPCTypeManager and ZombieTypeManager, for menus to display. Each public getter
 * checks its isSame flag, runs the matching Set method when the flag is false, and returns the
 * array that method just filled. The string array and int array of a pair are filled in the same
 * loop, so position i in both describes the same item. Reset clears the flags, so the next read of
 * each getter rebuilds its arrays from the managers' current lists.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DisplayString
{
    private static string[] _npcTypeStrings;
    /// <summary>
    /// Holds the type values; _npcTypeIndexs[i] is the value behind the name at _npcTypeStrings[i].
    /// </summary>
    private static int[] _npcTypeIndexs;
    private static string[] _npcBehaviourStrings;
    private static int[] _npcBehaviourIndexs;
    private static string[] _zombieTypeStrings;
    private static int[] _zombieTypeIndexs;
    private static string[] _zombieBehaviourStrings;
    private static int[] _zombieBehaviourIndexs;
    /// <summary>
    /// While true, the NPC type getters return the arrays as they are; they rebuild only while it
    /// is false.
    /// </summary>
    public static bool isSameNPCType = false;
    public static bool isSameNPCBeHaviour = false;
    public static bool isSameZombieType = false;
    public static bool isSameZombieBehaviour = false;

    /// <summary>
    /// 每次进入菜单重新计算菜单的项
    /// </summary>
    public static void Reset()
    {
        // Only the flags are cleared here; the arrays stay until the next getter call replaces
        // them.
        isSameNPCType = false;
        isSameNPCBeHaviour = false;
        isSameZombieType = false;
        isSameZombieBehaviour = false;
    }

    private static void SetNPCType()
    {
        // Loads the NPC types only when the manager's list is empty; a list that is already filled
        // is used as is, so later changes to it reach these arrays only after a Reset. If the load
        // leaves the list empty, both arrays are zero length.
        if (NPCTypeManager.typeItems.Count <= 0)
        {
            NPCTypeManager.LoadNPCType();
        }
        List<NPCTypeItem> items = NPCTypeManager.typeItems;
        int tempCount = items.Count;
        // Each rebuild allocates new arrays, so arrays handed out earlier keep their old contents.
        // Example: items A with type 3 and B with type 7 give strings [A, B] and indexs [3, 7], so
        // a menu choice at position 1 maps to value 7.
        _npcTypeStrings = new string[tempCount];
        _npcTypeIndexs = new int[tempCount];
        for (int i = 0; i < tempCount; i++)
        {
            _npcTypeStrings[i] = items[i].name;
            _npcTypeIndexs[i] = items[i].type;
        }
        // Set only after both arrays are complete, so the next read of either getter skips the
        // rebuild.
        isSameNPCType = true;
    }
    public static string[] npcTypeStrings
    {
        get
        {
            // Whichever getter of the pair runs first builds both arrays, so reading the names and
            // then the values costs one rebuild.
            if (isSameNPCType)
            {
                return _npcTypeStrings;
            }
            SetNPCType();
            return _npcTypeStrings;
        }
    }
    public static int[] npcTypeIndexs
    {
        get
        {
            if (isSameNPCType)
            {
                return _npcTypeIndexs;
            }
            SetNPCType();
            return _npcTypeIndexs;
        }
    }

    private static void SetNPCBehaviour()
    {
        // Same scheme as SetNPCType, copying each item's behaviour value instead of its type.
        if (NPCTypeManager.behaviourItems.Count <= 0)
        {
            NPCTypeManager.LoadNPCBehaviour();
        }
        List<NPCBehaviourItem> items = NPCTypeManager.behaviourItems;
        int tempCount = items.Count;
        _npcBehaviourStrings = new string[tempCount];
        _npcBehaviourIndexs = new int[tempCount];
        for (int i = 0; i < tempCount; i++)
        {
            _npcBehaviourStrings[i] = items[i].name;
            _npcBehaviourIndexs[i] = items[i].behaviour;
        }
        isSameNPCBeHaviour = true;
    }
    public static string[] npcBehaviourStrings
    {
        get
        {
            if (isSameNPCBeHaviour)
            {
                return _npcBehaviourStrings;
            }
            SetNPCBehaviour();
            return _npcBehaviourStrings;
        }
    }
    public static int[] npcBehaviourIndexs
    {
        get
        {
            if (isSameNPCBeHaviour)
            {
                return _npcBehaviourIndexs;
            }
            SetNPCBehaviour();
            return _npcBehaviourIndexs;
        }
    }
    
    private static void SetZombieType()
    {
        // Zombie types follow the same load-if-empty and parallel-array pattern, reading from
        // ZombieTypeManager.
        if (ZombieTypeManager.typeItems.Count <= 0)
        {
            ZombieTypeManager.LoadZombieType();
        }
        List<ZombieTypeItem> items = ZombieTypeManager.typeItems;
        int tempCount = items.Count;
        _zombieTypeStrings = new string[tempCount];
        _zombieTypeIndexs = new int[tempCount];
        for (int i = 0; i < tempCount; i++)
        {
            _zombieTypeStrings[i] = items[i].name;
            _zombieTypeIndexs[i] = items[i].type;
        }
        isSameZombieType = true;
    }
    public static string[] zombieTypeStrings
    {
        get
        {
            if (isSameZombieType)
            {
                return _zombieTypeStrings;
            }
            SetZombieType();
            return _zombieTypeStrings;
        }
    }
    public static int[] zombieTypeIndexs
    {
        get
        {
            if (isSameZombieType)
            {
                return _zombieTypeIndexs;
            }
            SetZombieType();
            return _zombieTypeIndexs;
        }
    }

    private static void SetZombieBehaviour()
    {
        // Zombie behaviours are read the same way, with each item's behaviour value copied into
        // _zombieBehaviourIndexs.
        if (ZombieTypeManager.behaviourItems.Count <= 0)
        {
            ZombieTypeManager.LoadZombieBehaviour();
        }
        List<ZombieBehaviourItem> items = ZombieTypeManager.behaviourItems;
        int tempCount = items.Count;
        _zombieBehaviourStrings = new string[tempCount];
        _zombieBehaviourIndexs = new int[tempCount];
        for (int i = 0; i < tempCount; i++)
        {
            _zombieBehaviourStrings[i] = items[i].name;
            _zombieBehaviourIndexs[i] = items[i].behaviour;
        }
    }
    public static string[] zombieBehaviourStrings
    {
        get
        {
            if (isSameZombieBehaviour)
            {
                return _zombieBehaviourStrings;
            }
            SetZombieBehaviour();
            return _zombieBehaviourStrings;
        }
    }
    public static int[] zombieBehaviourIndexs
    {
        get
        {
            if (isSameZombieBehaviour)
            {
                return _zombieBehaviourIndexs;
            }
            SetZombieBehaviour();
            return _zombieBehaviourIndexs;
        }
    }
}
