/*
 * Holds per-map mission progress and the mission the player has selected, one ProfileStgData per
 * map kept in a static dictionary keyed by map index. Progress fields such as mainMissionIndex
 * advance through AddIndex, while the selected fields are derived from them by ResetSelectedIndex
 * or ResetSelectedIndexAdv and kept inside the mission counts that StgDataMapResource reports for
 * the map. Sniper progress, sniper selection and the current block are static, so every map's
 * record shares them. SetStgData registers a record and then recomputes its selections, which
 * needs map set first because counts are looked up by map.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProfileStgData
{
    #region Vars
    /// <summary>
    /// Number of blocks; the selected block is capped at totalBlock - 1, that is 2.
    /// </summary>
    public const int totalBlock = 3;
    public const int totalMap = 4;
    /// <summary>
    /// Map index of this record; GetStgData and SetStgData set it to the dictionary key, and every
    /// mission-count lookup here uses it, except sniper counts, which read map 0.
    /// </summary>
    public int map;
    //主线索引
    public int mainMissionIndex;
    //金钱赚取(简单)
    public int moneyEasyMissionIndex;
    //金钱赚取(困难)
    public int moneyHardMissionIndex;
    //BOSS索引
    public int bossMissionIndex;
    //武器学习索引
    public int weaponLearnMissionIndex;
    //神枪手索引
    public static int sniperMissionIndex = 0;
    //选择的区块
    public static int currentBlock = 0;

    //选择的主线索引
    public int selectedMainMissionIndex;
    //选择的金钱赚取(简单)
    public int selectedMoneyEasyMissionIndex;
    //选择的金钱赚取(困难)
    public int selectedMoneyHardMissionIndex;
    //选择的BOSS索引
    public int selectedBossMissionIndex;
    //选择的武器学习索引
    public int selectedWeaponLearnMissionIndex;
    //选择的神枪手索引
    public static int selectedSniperMissionIndex = 0;
    //选择的区块
    public static int selectedCurrentBlock = 0;
    //选择的任务类型
    public int selectedMissionType;
    //武器学习的购买时间
    public static DateTime weaponLearnDate = new DateTime(1950,1,1);
    //金钱赚取(简单)是否加载过数据
    public static bool missionMoneyEasyChecked = false;
    //BOSS是否加载过数据
    public static bool missionBossChecked = false;
    //武器学习是否加载过数据
    public static bool missionWeaponLearnChecked = false;
    //活动刷新数据
    public static bool missionActivityChecked = false;
    //神枪手是否加载过数据
    public static bool missionSniperChecked = false;
    //加锁标记
    public bool isLocked = true;

    /// <summary>
    /// Registry of records by map index; GetStgData fills it on demand and SetStgData overwrites
    /// entries.
    /// </summary>
    private static Dictionary<int, ProfileStgData> stgDatas = new Dictionary<int, ProfileStgData>();
    #endregion

    #region Functions
    /// <summary>
    /// Advances the progress index of one mission kind by add; ACTIVITY moves the moneyHard field,
    /// and Sniper changes the static counter shared by all maps. Names without a case are ignored.
    /// </summary>
    public void AddIndex(CMissionName mName, int add)
    {
        switch (mName)
        {
            case CMissionName.MainLine:
                mainMissionIndex += add;
                break;
            case CMissionName.MoneyEasy:
                moneyEasyMissionIndex += add;
                break;
            case CMissionName.ACTIVITY:
                moneyHardMissionIndex += add;
                break;
            case CMissionName.Boss:
                bossMissionIndex += add;
                break;
            case CMissionName.WeaponLearn:
                weaponLearnMissionIndex += add;
                break;
            case CMissionName.Sniper:
                sniperMissionIndex += add;
                break;
        }
    }
    /// <summary>
    /// Returns progress with the same mapping as AddIndex, or 0 for names without a case.
    /// </summary>
    public int GetIndex(CMissionName mName)
    {
        switch (mName)
        {
            case CMissionName.MainLine:
                return mainMissionIndex;
            case CMissionName.MoneyEasy:
                return moneyEasyMissionIndex;
            case CMissionName.ACTIVITY:
                return moneyHardMissionIndex;
            case CMissionName.Boss:
                return bossMissionIndex;
            case CMissionName.WeaponLearn:
                return weaponLearnMissionIndex;
            case CMissionName.Sniper:
                return sniperMissionIndex;
        }
        return 0;
    }
    /// <summary>
    /// Same mapping for the selected indices; the sniper value is the static selection shared
    /// across maps.
    /// </summary>
    public int GetSelectedIndex(CMissionName mName)
    {
        switch (mName)
        {
            case CMissionName.MainLine:
                return selectedMainMissionIndex;
            case CMissionName.MoneyEasy:
                return selectedMoneyEasyMissionIndex;
            case CMissionName.ACTIVITY:
                return selectedMoneyHardMissionIndex;
            case CMissionName.Boss:
                return selectedBossMissionIndex;
            case CMissionName.WeaponLearn:
                return selectedWeaponLearnMissionIndex;
            case CMissionName.Sniper:
                return selectedSniperMissionIndex;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Moves the selections after a mission ends. A first Boss clear resets every selection to
    /// current progress; other first clears point that kind's selection at its progress; a repeat
    /// clear steps the main or sniper selection one forward. The money-easy selection is then
    /// recomputed from progress in every case, and the others are capped to their last mission.
    /// </summary>
    public void ResetSelectedIndexAdv(CMissionName missionName, bool isFirstSuccess )
    {
        int mainCount = StgDataMapResource.INSTANCE().MissionLength(map, CMissionName.MainLine);
        int moneyEastCount = StgDataMapResource.INSTANCE().MissionLength(map, CMissionName.MoneyEasy);
        int moneyHardCount = StgDataMapResource.INSTANCE().MissionLength(map, CMissionName.ACTIVITY);
        int bossCount = StgDataMapResource.INSTANCE().MissionLength(map, CMissionName.Boss);
        int weaponCount = StgDataMapResource.INSTANCE().MissionLength(map, CMissionName.WeaponLearn);
        // Sniper missions are counted on map 0 whatever this record's map is, matching the static
        // sniper fields.
        int sniperCount = StgDataMapResource.INSTANCE().MissionLength(0, CMissionName.Sniper);

        if (missionName == CMissionName.Boss && isFirstSuccess)
        {
            ResetSelectedIndex();
        }
        else
        {
            if (isFirstSuccess)
            {
                switch (missionName)
                {
                    case CMissionName.MainLine:
                        // Mathf.Clamp lets the value equal mainCount, one past the last mission;
                        // the cap after the switch pulls it back to mainCount - 1.
                        selectedMainMissionIndex = Mathf.Clamp(mainMissionIndex, 0, mainCount);
                        break;
                    case CMissionName.MoneyEasy:
                        // Nothing to do here because the money-easy selection is recomputed from
                        // progress after the switch.
                        break;
                    case CMissionName.Sniper:
                        selectedSniperMissionIndex = Mathf.Clamp(sniperMissionIndex, 0, sniperCount);
                        break;
                    case CMissionName.WeaponLearn:
                        selectedWeaponLearnMissionIndex = Mathf.Clamp(weaponLearnMissionIndex, 0, weaponCount);
                        break;
                    case CMissionName.ACTIVITY:
                        selectedMoneyHardMissionIndex = Mathf.Clamp(moneyHardMissionIndex, 0, moneyHardCount);
                        break;
                }
            }
            else {
                switch (missionName) {
                    case CMissionName.MainLine:
                        // This method leaves progress alone; a repeat clear only moves the
                        // selection to the next mission, and the caps below stop it at the last
                        // one.
                        selectedMainMissionIndex++;
                        break;
                    case CMissionName.Sniper:
                        selectedSniperMissionIndex++;
                        break;
                }
            }
        }
            
            
        if (selectedMainMissionIndex >= mainCount)
        {
            selectedMainMissionIndex = mainCount - 1;
        }

            
            
        // While progress is inside the list, the selection equals progress.
        if (moneyEasyMissionIndex < moneyEastCount)
        {
            selectedMoneyEasyMissionIndex = moneyEasyMissionIndex;
        }
        else
        {
            // Past the end, the selection wraps over the missions after the first 10 percent.
            // Example: 20 missions give preIndex 2 and subIndex 18, so progress 25 selects 2 + 25
            // % 18 = 9 and progress 38 selects 2 + 2 = 4.
            int preIndex = Mathf.FloorToInt(moneyEastCount * 0.1f);
            int subIndex = moneyEastCount - preIndex;
            selectedMoneyEasyMissionIndex = preIndex + moneyEasyMissionIndex % subIndex;
        }



        // The remaining selections are only capped from above at count - 1; a Boss selection after
        // a repeat clear changes only through this cap.
        if (selectedMoneyHardMissionIndex >= moneyHardCount)
        {
            selectedMoneyHardMissionIndex = moneyHardCount - 1;
        }
        if (selectedBossMissionIndex >= bossCount)
        {
            selectedBossMissionIndex = bossCount - 1;
        }
        if (selectedWeaponLearnMissionIndex >= weaponCount)
        {
            selectedWeaponLearnMissionIndex = weaponCount - 1;
        }
        if (selectedSniperMissionIndex >= sniperCount)
        {
            selectedSniperMissionIndex = sniperCount - 1;
        }
    }
    /// <summary>
    /// 重置选择到最新
    /// </summary>
    public void ResetSelectedIndex()
    {
        // Leaves the selections as they were when map is not below the resource's dataMap count.
        if (StgDataMapResource.INSTANCE().dataMap.Count <= map)
        {
            return;
        }
        int mainCount = StgDataMapResource.INSTANCE().MissionLength(map, CMissionName.MainLine);
        int moneyEastCount = StgDataMapResource.INSTANCE().MissionLength(map, CMissionName.MoneyEasy);
        int moneyHardCount = StgDataMapResource.INSTANCE().MissionLength(map, CMissionName.ACTIVITY);
        int bossCount = StgDataMapResource.INSTANCE().MissionLength(map, CMissionName.Boss);
        int weaponCount = StgDataMapResource.INSTANCE().MissionLength(map, CMissionName.WeaponLearn);
        int sniperCount = StgDataMapResource.INSTANCE().MissionLength(0, CMissionName.Sniper);

        // Copies the static current block into the static selection, capped at totalBlock - 1, so
        // a block of 5 becomes 2.
        selectedCurrentBlock = currentBlock;
        if (selectedCurrentBlock >= totalBlock)
        {
            selectedCurrentBlock = totalBlock-1;
        }
        selectedMainMissionIndex = mainMissionIndex;

        // Same wrap rule as in ResetSelectedIndexAdv; with 10 missions and progress 12, preIndex 1
        // and subIndex 9 give 1 + 12 % 9 = 4.
        if (moneyEasyMissionIndex < moneyEastCount)
        {
            selectedMoneyEasyMissionIndex = moneyEasyMissionIndex;
        }
        else
        {
            int preIndex = Mathf.FloorToInt(moneyEastCount * 0.1f);
            int subIndex = moneyEastCount - preIndex;
            selectedMoneyEasyMissionIndex = preIndex + moneyEasyMissionIndex % subIndex;
        }


        selectedMoneyHardMissionIndex = moneyHardMissionIndex;
        selectedBossMissionIndex = bossMissionIndex;
        selectedWeaponLearnMissionIndex = weaponLearnMissionIndex;
        // Writes the static sniper selection, so resetting any map's record also moves the sniper
        // selection every record reports.
        selectedSniperMissionIndex = sniperMissionIndex;

        // Progress can run past the last mission once a list is finished, so each selection is
        // capped at its last index.
        if (selectedMainMissionIndex >= mainCount)
        {
            selectedMainMissionIndex = mainCount - 1;
        }
        if (selectedMoneyEasyMissionIndex >= moneyEastCount)
        {
            selectedMoneyEasyMissionIndex = moneyEastCount - 1;
        }
        if (selectedMoneyHardMissionIndex >= moneyHardCount)
        {
            selectedMoneyHardMissionIndex = moneyHardCount - 1;
        }
        if (selectedBossMissionIndex >= bossCount)
        {
            selectedBossMissionIndex = bossCount - 1;
        }
        if (selectedWeaponLearnMissionIndex >= weaponCount)
        {
            selectedWeaponLearnMissionIndex = weaponCount-1;
        }
        if (selectedSniperMissionIndex >= sniperCount)
        {
            selectedSniperMissionIndex = sniperCount - 1;
        }
    }
    /// <summary>
    /// Returns the record for a map, creating and registering one with map set when the key is
    /// absent, so a missing entry does not yield null.
    /// </summary>
    public static ProfileStgData GetStgData(int index)
    {
        if (stgDatas.ContainsKey(index))
        {
            return stgDatas[index];
        }
        else
        {
            ProfileStgData t = new ProfileStgData();
            t.map = index;
            stgDatas.Add(index,t);
            return t;
        }
    }
    /// <summary>
    /// Stores stgData as the record for index, replacing any earlier one, and sets its map before
    /// ResetSelectedIndex because that method looks up mission counts by map. The static block
    /// selection is refreshed from currentBlock along the way.
    /// </summary>
    public static void SetStgData(int index, ProfileStgData stgData)
    {
        selectedCurrentBlock = currentBlock;
        if (selectedCurrentBlock >= totalBlock)
        {
            selectedCurrentBlock = totalBlock-1;
        }
        if (stgDatas.ContainsKey(index))
        {
            stgDatas[index] = stgData;
            stgData.map = index;
        }
        else{
            stgDatas.Add(index,stgData);
            stgData.map = index;
        }
        stgData.ResetSelectedIndex();
    }
    #endregion
}
