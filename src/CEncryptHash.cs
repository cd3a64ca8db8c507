/*
 * Spreads key entries over a fixed number of CEncryptDictionary buckets, each loaded from
 * PlayerPrefs under commonName followed by its bucket number, 0 to count-1. CEncryptKeyItem.ToHash
 * picks a key's bucket, so lookups and additions go straight to one bucket. UpdateAll writes back
 * each bucket that has changed.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 加密資料
/// </summary>
public class CEncryptHash
{
    private int count;
    private List<CEncryptDictionary> list = new List<CEncryptDictionary>();

    private CEncryptHash() { }

    public static CEncryptHash Load(string commonName, int count)
    {
        CEncryptHash hash = new CEncryptHash();
        hash.count = count;
        for (int i = 0; i < count; i++)
        {
            hash.list.Add(CEncryptDictionary.LoadFromXML(commonName + i));
        }
        return hash;
    }

    public CEncryptKeyItem GetItem(string keyName)
    {
        // ToHash returns -1 for names shorter than two characters, which lands in the logged
        // branch here and returns null.
        int n = CEncryptKeyItem.ToHash(keyName, count);
        if (n >= 0 && n < list.Count)
        {
            return list[n].GetItem(keyName);
        }
        else
        {
            Debug.LogError(keyName + ":" + count + ":" + n + ":" + list.Count);
            return null;
        }
    }

    public void AddItem(string keyName, string offset1, string offset2)
    {
        // A name that cannot be hashed is only logged, so no entry is kept for it.
        int n = CEncryptKeyItem.ToHash(keyName, count);
        if (n >= 0 && n < list.Count)
        {
            list[n].AddItem(keyName, offset1, offset2);
        }
        else
        {
            Debug.LogError(keyName + ":" + count + ":" + n + ":" + list.Count);
        }
    }

    public void UpdateAll()
    {
        //update Key Hash
        foreach (var item in list)
        {
            CEncryptDictionary.SaveToXML(item);
        }
    }
}
