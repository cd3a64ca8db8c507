/*
 * Holds one bucket of key entries, each a key name with two index strings, and persists it as a
 * single PlayerPrefs string under prefKey in the form "name,index1,index2" joined by semicolons.
 * LoadFromXML reads and parses that string. AddItem marks the bucket dirty only when it adds or
 * changes an entry, and SaveToXML writes it back only while dirty, then clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 加密資料
/// </summary>
public class CEncryptDictionary
{
    public Dictionary<string, CEncryptKeyItem> dict = new Dictionary<string, CEncryptKeyItem>();
    public string prefKey;
    /// <summary>
    /// Set only by AddItem. Entries changed directly through dict, or through an item returned by
    /// GetItem, leave it false, so SaveToXML does not write them.
    /// </summary>
    public bool isDirty;

    public static void SaveToXML(CEncryptDictionary dic)
    {
        if (dic.isDirty)
        {
            PlayerPrefs.SetString(dic.prefKey, CEncryptDictionary.ToString(dic));
            dic.isDirty = false;
        }
    }

    public static CEncryptDictionary LoadFromXML(string key)
    {
        // A missing key yields an empty string, which parses to an empty dictionary.
        string raw = PlayerPrefs.GetString(key);
        CEncryptDictionary dic = CEncryptDictionary.FromString(raw);
        dic.prefKey = key;
        return dic;
    }

    public void AddItem(string keyName, string index1, string index2)
    {
        if (dict.ContainsKey(keyName))
        {

            CEncryptKeyItem item = dict[keyName];
            // Each index is compared separately, so re-adding identical values leaves isDirty
            // unchanged and avoids a rewrite.
            if (!item.index1.Equals(index1))
            {
                item.index1 = index1;
                isDirty = true;
            }
            if (!item.index2.Equals(index2))
            {
                item.index2 = index2;
                isDirty = true;
            }

        }
        else
        {
            CEncryptKeyItem item = new CEncryptKeyItem();
            item.keyName = keyName;
            item.index1 = index1;
            item.index2 = index2;
            dict.Add(keyName, item);
            isDirty = true;
        }
    }

    public CEncryptKeyItem GetItem(string keyName)
    {
        if (dict.ContainsKey(keyName))
        {
            return dict[keyName];
        }
        else
        {
            return null;
        }
    }

    public static CEncryptDictionary FromString(string data)
    {
        // Names and indexes must not contain ';' or ',' because those are the separators. A piece
        // that does not split into exactly three fields is skipped, and a repeated name makes Add
        // throw.
        string[] datas = data.Split(';');
        CEncryptDictionary dic = new CEncryptDictionary();
        foreach (var item in datas)
        {
            CEncryptKeyItem keyItem = CEncryptKeyItem.FromString(item);
            if (keyItem != null)
            {
                dic.dict.Add(keyItem.keyName, keyItem);
            }
        }
        return dic;
    }

    public static string ToString(CEncryptDictionary data)
    {
        string dataStr = string.Empty;
        // i counts down from the entry count, so only the last entry written gets no trailing ';'.
        // For two entries the result is "a,x,y;b,z,w".
        int i = data.dict.Count;
        foreach (var key in data.dict.Keys)
        {
            CEncryptKeyItem keyItem = data.dict[key];
            if (i == 1)
            {
                dataStr += CEncryptKeyItem.ToString(keyItem);
            }
            else
            {
                dataStr += CEncryptKeyItem.ToString(keyItem) + ";";
            }
            i--;
        }
        return dataStr;
    }


}
