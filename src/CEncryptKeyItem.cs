/*
 * One stored key entry, a name plus two index strings, with static helpers that pick its bucket
 * and convert it to and from comma-separated text.
 */
using UnityEngine;
using Random = UnityEngine.Random;


/// <summary>
/// 加密資料
/// </summary>
public class CEncryptKeyItem
{
    public string keyName;
    public string index1;
    public string index2;

    /// <summary>
    /// Bucket = (first char + last char) % sum. For "ab" with 30 buckets: (97 + 98) % 30 = 15. A
    /// non-positive sum is logged and replaced by 10.
    /// </summary>
    public static int ToHash(string keyName, int sum)
    {
        if (sum <= 0)
        {
            Debug.LogError("sum error");
            sum = 10;
        }
        if (keyName == null || keyName.Length < 2)
        {
            Debug.LogError("Error");
            return -1;
        }

        char c1 = keyName[0];
        char c2 = keyName[keyName.Length - 1];
        return (c1 + c2) % sum;
    }

    public static CEncryptKeyItem FromString(string data)
    {
        // Anything other than exactly three fields, including an empty string, gives null.
        string[] datas = data.Split(',');
        if (datas.Length == 3)
        {
            return new CEncryptKeyItem()
            {
                keyName = datas[0],
                index1 = datas[1],
                index2 = datas[2],
            };
        }
        else
        {
            return null;
        }
    }

    public static string ToString(CEncryptKeyItem item)
    {
        return item.keyName + "," + item.index1 + "," + item.index2;
    }

}
