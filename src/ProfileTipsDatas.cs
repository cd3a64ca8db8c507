/*
 * Serves random tips read from the JSON array in the Resources asset GameData/Configs/TipsConfigs;
 * the first GetRandomTip call loads it, and Random.Range with an int upper bound, which is
 * exclusive, picks any entry with equal chance. A missing asset logs an error and leaves isInited
 * false, so the load is tried again on the next call. Loading clears datas first, so a reload
 * replaces the list instead of appending.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class ProfileTipsDatas {
    public static List<string> datas = new List<string>();
    private static string editorDir = Application.dataPath + "/Resources/GameData/Configs/";
    private static string gameDir = "GameData/Configs/";
    private static string configsFileName = "TipsConfigs";
    private static string extension = ".json";
    private static bool isInited = false;
    public static string GetRandomTip()
    {
        if (!isInited)
        {
            LoadFromResources();
        }
        int index = Random.Range(0,datas.Count);
        return datas[index];
    }
    private static void LoadFromResources()
    {
        System.IO.TextReader reader = null;

        string path = gameDir + configsFileName;
        
        TextAsset ta = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        if (ta == null)
        {
            Debug.LogError("Not Exist TextAsset Resource : " + path);
            return;
        }
        reader = new System.IO.StringReader(ta.text);
        datas.Clear();
        JsonData all = JsonMapper.ToObject(reader);
        for (int i = 0; i < all.Count; i++)
        {
            datas.Add((string)all[i]);
        }
        isInited = true;
    }
}
