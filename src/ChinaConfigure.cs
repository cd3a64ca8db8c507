/*
 * Serves channel feature switches loaded lazily from a JSON text asset. Every static property
 * except CommonChannel calls CheckLoad first. On first use, CheckLoad parses zf4config.txt into
 * RawConfigData with LitJson, falling back to RawConfigData defaults when the file is missing,
 * blank or malformed. It then copies the fields into the shared ConfigData and fills the package
 * name and version data from the Android side, and later calls return that cached object.
 */
using UnityEngine;
using LitJson;
using System;
using System.Xml.Serialization;

/// <summary>
/// Runtime copy of the configuration. PackageName and MusicOn have no counterpart in RawConfigData,
/// so CopyFrom leaves them untouched.
/// </summary>
public class ConfigData
{
    public bool haveAd;
    public bool haveQQ;
    public bool haveWeiXin;
    public bool haveThirdPay;
    public bool haveCoward;
    public string Channel;

    public bool haveMoreGame;
    public bool haveShare;
    public bool have1Jiao = true;

    public string LogCode = "xyz";
    public string PackageName = string.Empty;
    public string MusicOn = string.Empty;

    /// <summary>
    /// If d were null, the first field access would throw, the catch would log it, and every field
    /// would keep its initializer value.
    /// </summary>
    public void CopyFrom(RawConfigData d)
    {
        try
        {
            haveAd = d.haveAd;
            haveQQ = d.haveQQ;
            haveWeiXin = d.haveWeiXin;
            haveThirdPay = d.haveThirdPay;
            haveCoward = d.haveCoward;
            Channel = d.Channel;
            haveMoreGame = d.haveMoreGame;
            haveShare = d.haveShare;
            have1Jiao = d.have1Jiao;
            LogCode = d.LogCode;
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }
}

/// <summary>
/// Its initializers are the values used for keys absent from the JSON and for the fallback object:
/// third-party pay on, Channel "China", have1Jiao on and LogCode "xyz".
/// </summary>
public class RawConfigData
{
    public bool haveAd;
    public bool haveQQ;
    public bool haveWeiXin;
    public bool haveThirdPay = true;
    public bool haveCoward;
    public String Channel = "China";

    public bool haveShare;
    public bool haveMoreGame;
    public bool have1Jiao = true;

    public string LogCode = "xyz";
}


public class ChinaConfigure
{
    public enum FourNetChannel
    {
        MM,
        MIGU,
        CTE,
        UNICOM
    }

    /// <summary>
    /// Null until the first CheckLoad. After that it is never replaced, so editing the asset at
    /// runtime has no effect.
    /// </summary>
    public static ConfigData data;

    /// <summary>
    /// Defaults that CheckLoad overwrites from AndroidUtil.GetInfos when that text parses.
    /// </summary>
    public static string GameName = "生死狙击之僵尸前线";
    public static string VersionName = "1.0";
    public static int VersionCode = 100;

    public static void CheckLoad()
    {
        if (data == null)
        {
            RawConfigData raw = null;

            String strFile = AndroidUtil.LoadTextAssets("zf4config.txt");

            if (strFile != null && !strFile.Trim().Equals(string.Empty))
            {
                try
                {
                    raw = JsonMapper.ToObject<RawConfigData>(strFile);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                    Debug.Log(e.StackTrace);
                    raw = new RawConfigData();
                }
            }
            else
            {
                raw = new RawConfigData();
            }

            // Covers a parser result of null, so data is always built from a non-null object.
            if (raw == null)
            {
                raw = new RawConfigData();
            }

            data = new ConfigData();
            data.CopyFrom(raw);
            data.PackageName = AndroidUtil.PackageName;

            // Expected as "code,name,game". Parsing stops at the first failure, so "101,1.1" sets
            // VersionCode 101 and VersionName "1.1", then the missing third part throws and
            // GameName keeps its value.
            string info = AndroidUtil.GetInfos();

            try
            {
                string[] strs = info.Split(',');
                VersionCode = int.Parse(strs[0]);
                VersionName = strs[1];
                GameName = strs[2];
            }
            catch (Exception e)
            {
                Debug.Log(info + "," + e.ToString());
            }
        }
    }

    public static bool HaveAd
    {
        get
        {
            CheckLoad();
            return data.haveAd;
        }
    }

    public static bool HaveQQ
    {
        get
        {
            CheckLoad();
            return data.haveQQ;
        }
    }

    public static bool HaveThirdPartPay
    {
        get
        {
            CheckLoad();
            return data.haveThirdPay;
        }
    }

    public static bool HaveWeiXin
    {
        get
        {
            CheckLoad();
            return data.haveWeiXin;
        }
    }

    /// <summary>
    /// Tests bit index of Constants.PayData without loading the config. With PayData 5 (binary
    /// 101), index 2 gives 5 &amp; 4 = 4, which is true, and index 1 gives false. C# masks the
    /// shift count to five bits, so index 32 tests bit 0.
    /// </summary>
    public static bool HavePayMent(int index)
    {
        int config = Constants.PayData;
        int val = config & (1 << index);
        return val != 0;
    }

    /// <summary>
    /// Passes the stored LogCode through CEncryptTool.DecodeString with an empty second argument.
    /// LogcatCodeRaw returns the stored text as is.
    /// </summary>
    public static string LogcatCode
    {
        get
        {
            CheckLoad();
            return CEncryptTool.DecodeString(data.LogCode, string.Empty);
        }
    }

    public static string LogcatCodeRaw
    {
        get
        {
            CheckLoad();
            return data.LogCode;
        }
    }

    public static bool Have1Jiao
    {
        get
        {
            CheckLoad();
            return data.have1Jiao;
        }

    }

    public static bool HaveCoward
    {
        get
        {
            CheckLoad();
            return data.haveCoward;
        }
    }

    public static string PackageName
    {
        get
        {
            CheckLoad();
            return data.PackageName;
        }
    }

    public static string Channel
    {
        get
        {
            CheckLoad();
            return data.Channel;
        }
    }

    /// <summary>
    /// Constant that needs no config load.
    /// </summary>
    public static string CommonChannel
    {
        get
        {
            return "zf3dCH";
        }
    }

    public static bool HaveMoreGame
    {
        get
        {
            CheckLoad();
            return data.haveMoreGame;
        }
    }


    public static bool HaveShare
    {
        get
        {
            CheckLoad();
            return data.haveShare;
        }
    }
}
