/*
 * Defines the gold and gem packs offered for purchase and the lookups over them. CurrencyDatas
 * builds both full lists in code on first access through Load, then filters them into available
 * lists with CurrencyData.isAvailable. That filter hides packs priced above 30 when third-party
 * pay is off, as well as any force-hidden pack. Lookups match the pack's index field, not its list
 * position, and GetCurrencyForSomeMoney picks the first available pack large enough for a
 * requested amount.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurrencyData
{
    /// <summary>
    /// Gold and gem constants reuse the values 0 to 4, so an index identifies a pack only within
    /// its own type. GEM_2 is 5 even though that pack sits first in the gem list.
    /// </summary>
    public const int GOLD_6 = 0,
                GOLD_15 = 1,
                GOLD_29 = 2,
                GOLD_50 = 3,
                GOLD_98 = 4,
                GEM_6 = 0,
                GEM_15 = 1,
                GEM_29 = 2,
                GEM_50 = 3,
                GEM_98 = 4,
                GEM_2 = 5;

    public CurrencyType type;
    public int index;
    public int price;
    public int amount;
    public int amountAdd;
    public int firstPurchaseAdd;
    public bool isForceHide;

    /// <summary>
    /// With third-party pay off, the 50 and 98 packs are hidden, while a price of exactly 30 or the
    /// 29 pack stays available.
    /// </summary>
    public bool isAvailable()
    {
        if (!ChinaConfigure.HaveThirdPartPay)
        {
            if (price > 30)
            {
                return false;
            }
        }

        if (isForceHide)
        {
            return false;
        }

        return true;
    }
}

public class CurrencyDatas
{
    /// <summary>
    /// Available lists hold the same CurrencyData objects as the full lists, not copies.
    /// </summary>
    private static List<CurrencyData> _goldList;
    private static List<CurrencyData> _availGoldList;

    private static List<CurrencyData> _gemList;
    private static List<CurrencyData> _availGemList;

    /// <summary>
    /// Linear search on the index field that returns null when no pack matches. For example,
    /// GetGemByIndex(5) returns the price-2 pack, although it is at position 0.
    /// </summary>
    public static CurrencyData GetGemByIndex(int index)
    {
        for (int i = 0, count = gemlist.Count; i < count; i++)
        {
            CurrencyData data = gemlist[i];
            if (index == data.index)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null for a hidden pack, such as GEM_98 when third-party pay is off, even though
    /// GetGemByIndex would find it.
    /// </summary>
    public static CurrencyData GetAvailGemByIndex(int index)
    {
        for (int i = 0, count = availGemList.Count; i < count; i++)
        {
            CurrencyData data = availGemList[i];
            if (index == data.index)
            {
                return data;
            }
        }
        return null;
    }

    public static CurrencyData GetGoldByIndex(int index)
    {
        for (int i = 0, count = goldList.Count; i < count; i++)
        {
            CurrencyData data = goldList[i];
            if (index == data.index)
            {
                return data;
            }
        }
        return null;
    }

    public static CurrencyData GetAvailGoldByIndex(int index)
    {
        for (int i = 0, count = availGoldList.Count; i < count; i++)
        {
            CurrencyData data = availGoldList[i];
            if (index == data.index)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Reloads when the list is null or empty. Load replaces all four lists with new objects, so
    /// lists a caller kept from earlier are not updated.
    /// </summary>
    public static List<CurrencyData> goldList
    {
        get
        {
            if (_goldList == null || _goldList.Count <= 0)
                Load();
            return _goldList;
        }
    }

    public static List<CurrencyData> gemlist
    {
        get
        {
            if (_gemList == null || _gemList.Count <= 0)
                Load();
            return _gemList;
        }
    }

    /// <summary>
    /// The reload check looks at the full gem list, so an empty available list alone does not
    /// trigger Load.
    /// </summary>
    public static List<CurrencyData> availGemList
    {
        get
        {
            if (_gemList == null || _gemList.Count <= 0)
                Load();
            return _availGemList;
        }
    }

    public static List<CurrencyData> availGoldList
    {
        get
        {
            if (_goldList == null || _goldList.Count <= 0)
                Load();
            return _availGoldList;
        }
    }

    /// <summary>
    /// Clears and refills both available lists in place. Lists handed out earlier see the new
    /// contents, and a change to the pay switch or isForceHide takes effect on the next call.
    /// </summary>
    public static void GetAvailList()
    {
        if (_goldList == null || _goldList.Count <= 0)
            Load();

        _availGoldList.Clear();
        int count = _goldList.Count;

        for (int i = 0; i < count; i++)
        {
            CurrencyData goldData = _goldList[i];
            if (goldData.isAvailable())
            {
                _availGoldList.Add(goldData);
            }
        }

        _availGemList.Clear();
        count = _gemList.Count;
        for (int i = 0; i < count; i++)
        {
            CurrencyData gemData = _gemList[i];
            if (gemData.isAvailable())
            {
                _availGemList.Add(gemData);
            }
            else
            {
                // Logs the position within the gem list, not the pack's index field.
                Debug.Log("not exist " + i);
            }
        }

    }

    /// <summary>
    /// The available lists are created first because GetAvailList, run at the end, clears them and
    /// would fail on null.
    /// </summary>
    private static void Load()
    {
        _availGoldList = new List<CurrencyData>();
        _availGemList = new List<CurrencyData>();

        _goldList = new List<CurrencyData>();

        //金币列表加载
        CurrencyData gold_6 = new CurrencyData();
        gold_6.index = CurrencyData.GOLD_6;
        gold_6.type = CurrencyType.Gold;
        gold_6.price = 6;
        gold_6.amount = 60000;
        gold_6.amountAdd = 0;
        gold_6.firstPurchaseAdd = 0;

        CurrencyData gold_15 = new CurrencyData();
        gold_15.index = CurrencyData.GOLD_15;
        gold_15.type = CurrencyType.Gold;
        gold_15.price = 15;
        gold_15.amount = 150000;
        gold_15.amountAdd = 20000;
        gold_15.firstPurchaseAdd = 0;

        CurrencyData gold_29 = new CurrencyData();
        gold_29.index = CurrencyData.GOLD_29;
        gold_29.type = CurrencyType.Gold;
        gold_29.price = 29;
        gold_29.amount = 290000;
        gold_29.amountAdd = 110000;
        gold_29.firstPurchaseAdd = 0;

        CurrencyData gold_50 = new CurrencyData();
        gold_50.index = CurrencyData.GOLD_50;
        gold_50.type = CurrencyType.Gold;
        gold_50.price = 50;
        gold_50.amount = 500000;
        gold_50.amountAdd = 250000;
        gold_50.firstPurchaseAdd = 0;

        CurrencyData gold_98 = new CurrencyData();
        gold_98.index = CurrencyData.GOLD_98;
        gold_98.type = CurrencyType.Gold;
        gold_98.price = 98;
        gold_98.amount = 980000;
        gold_98.amountAdd = 720000;
        gold_98.firstPurchaseAdd = 0;

        _goldList.Add(gold_6);
        _goldList.Add(gold_15);
        _goldList.Add(gold_29);
        _goldList.Add(gold_50);
        _goldList.Add(gold_98);


        _gemList = new List<CurrencyData>();
        //钻石列表加载
        CurrencyData gem_6 = new CurrencyData();
        gem_6.index = CurrencyData.GEM_6;
        gem_6.type = CurrencyType.Gem;
        gem_6.price = 6;
        gem_6.amount = 600;
        gem_6.amountAdd = 0;
        gem_6.firstPurchaseAdd = 0;

        CurrencyData gem_15 = new CurrencyData();
        gem_15.index = CurrencyData.GEM_15;
        gem_15.type = CurrencyType.Gem;
        gem_15.price = 15;
        gem_15.amount = 1500;
        gem_15.amountAdd = 100;
        gem_15.firstPurchaseAdd = 0;

        CurrencyData gem_29 = new CurrencyData();
        gem_29.index = CurrencyData.GEM_29;
        gem_29.type = CurrencyType.Gem;
        gem_29.price = 29;
        gem_29.amount = 2900;
        gem_29.amountAdd = 1000;
        gem_29.firstPurchaseAdd = 0;

        CurrencyData gem_50 = new CurrencyData();
        gem_50.index = CurrencyData.GEM_50;
        gem_50.type = CurrencyType.Gem;
        gem_50.price = 50;
        gem_50.amount = 5000;
        gem_50.amountAdd = 2000;
        gem_50.firstPurchaseAdd = 0;

        CurrencyData gem_98 = new CurrencyData();
        gem_98.index = CurrencyData.GEM_98;
        gem_98.type = CurrencyType.Gem;
        gem_98.price = 98;
        gem_98.amount = 9800;
        gem_98.amountAdd = 6200;
        gem_98.firstPurchaseAdd = 0;

        CurrencyData gem_2 = new CurrencyData();
        gem_2.index = CurrencyData.GEM_2;
        gem_2.type = CurrencyType.Gem;
        gem_2.price = 2;
        gem_2.amount = 200;
        gem_2.amountAdd = 0;
        gem_2.firstPurchaseAdd = 0;

        // Gems are added in ascending price, as the gold packs are, which GetCurrencyForSomeMoney
        // relies on to return the cheapest sufficient pack.
        _gemList.Add(gem_2);
        _gemList.Add(gem_6);
        _gemList.Add(gem_15);
        _gemList.Add(gem_29);
        _gemList.Add(gem_50);
        _gemList.Add(gem_98);

        GetAvailList();
    }

    /// <summary>
    /// Returns the first available pack whose amount plus amountAdd covers buyAmount, else the last
    /// one tried; an empty list gives null. For 200000 gold, the 6 pack gives 60000 and the 15 pack
    /// 170000, both too little, so the 29 pack with 400000 is returned.
    /// </summary>
    public static CurrencyData GetCurrencyForSomeMoney(CurrencyType type, int buyAmount)
    {
        List<CurrencyData> list = (type == CurrencyType.Gem ? availGemList : availGoldList);
        int count = list.Count;
        CurrencyData data = null;
        for (int i = 0; i < count; i++)
        {
            CurrencyData currency = list[i];
            data = currency;
            if (buyAmount <= currency.amount + currency.amountAdd)
            {
                break;
            }
        }

        return data;
    }

    /// <summary>
    /// Searches the full lists, so hidden packs still have a price. An index with no pack makes the
    /// lookup return null and the price access throw.
    /// </summary>
    public static int GetCurrencyPrice(CurrencyType type, int index)
    {
        if (type == CurrencyType.Gem)
            return GetGemByIndex(index).price;

        return GetGoldByIndex(index).price;
    }

}
