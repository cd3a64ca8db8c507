/*
 * Stores strings in PlayerPrefs in scrambled form through one persistent instance reached by
 * static methods. Key names are shifted by 1024 per character. Values are padded to 32 characters,
 * prefixed with a checksum and length, XORed with one secretArray entry and pair-swapped by one
 * 32-entry block of operationsArray. The chosen block and entry are recorded per key in a
 * CEncryptHash, left out of the stored value and re-attached when reading. A checksum or length
 * mismatch returns the caller's default, and the hash is flushed on Save or on pause.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CEncryptTool : MonoBehaviour
{
    private const bool KEY_SETTING = true;

    /// <summary>
    /// Added to ModelInt to form STANDARD_OFFSET, and also added to the CalculateMD4 sum.
    /// </summary>
    [HideInInspector]
    public int BASE_OFFSET = 250;                    //加密的offset
    /// <summary>
    /// With the defaults this is 250 + 151 = 401. It lifts the XOR output and the stored index
    /// characters, so changing BASE_OFFSET stops previously saved values and indexes from decoding.
    /// </summary>
    public int STANDARD_OFFSET
    {
        get
        {
            return BASE_OFFSET + this.ModelInt;
        }
    }

    public int ModelInt
    {
        get
        {
            return 151;
        }
    }
    /// <summary>
    /// Prefix of the PlayerPrefs keys that hold the key hash buckets; with keyHashCount 30 these
    /// are the prefix followed by 0 to 29. Changing either value moves stored index entries to
    /// other keys.
    /// </summary>
    public string keyHashBaseName = "ThisMustBeRandom";
    public int keyHashCount = 30;
    //===============================密碼存在的地方============================================
    //====== secretArray = 用來加密的密碼表, operationArray= 用來做交換的operation表------------
    //========== operationsCount +　secretCount = 做操作密碼切換----------------------------------
    //大家可以自己做一個加密工具來設定這三個東西


    // 加密密碼管理, 選的內容跟密碼越多，這個會越安全但會耗費cpu資源 
    public static CEncryptTool INSTANCE;
    /// <summary>
    /// XORString reads positions 0 to 31 of the chosen entry, so each entry is expected to hold at
    /// least 32 characters.
    /// </summary>
    public string[] secretArray;        //密碼

    //交換amount 選來被交換的東西, 選越多 越耗費CPU運作的資源
    public List<int> operationsArray;        //operation 兩個一組做交換

    //string 補零用的
    public string[] fillAmount;

    /// <summary>
    /// The value Verify compares with the CalculateMD4 result.
    /// </summary>
    [HideInInspector]
    public int simpleMD4 = 124;
    /// <summary>
    /// Adds each character minus 30 over secretArray and fillAmount, and each operationsArray value
    /// plus 20, reducing modulo 100000000 along the way, then adds BASE_OFFSET. For a single secret
    /// "AB" and nothing else: (65-30) + (66-30) = 71, plus 250 = 321.
    /// </summary>
    public int CalculateMD4()
    {
        int sum = 0;
        if (secretArray != null)
        {
            foreach (var item in secretArray)
            {
                if (item != null)
                {
                    foreach (var c in item.ToCharArray())
                    {
                        sum += c - 30;
                    }
                }
                sum %= 100000000;
            }
        }

        if (operationsArray != null)
        {
            foreach (var item in operationsArray)
            {
                sum += item + 20;
            }
            sum %= 100000000;
        }

        if (fillAmount != null)
        {
            foreach (var item in fillAmount)
            {
                if (item != null)
                {
                    foreach (var c in item.ToCharArray())
                    {
                        sum += c - 30;
                    }
                    sum %= 100000000;
                }
            }
        }

        sum += BASE_OFFSET;

        return sum;
    }

    public bool Verify()
    {

        long sum = CalculateMD4();

        return this.simpleMD4 == sum;
    }

    /// <summary>
    /// The first instance becomes INSTANCE, survives scene loads and loads the key hash. Any later
    /// instance destroys its own object, so its settings are ignored.
    /// </summary>
    void Awake()
    {
        if (INSTANCE == null)
        {
            INSTANCE = this;
            UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
            keyhash = CEncryptHash.Load(keyHashBaseName, keyHashCount);
        }
        else
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Builds the static cache on the first call. The index is reduced modulo the number of
    /// secrets, so 7 with 5 secrets picks entry 2, and a negative result falls to 0.
    /// </summary>
    private List<char> secretList(int index = 0)
    {
        if (secretsList == null)
        {
            secretsList = new List<List<char>>();
            for (int i = 0, total = secretArray.Length; i < total; i++)
            {
                secretsList.Add(new List<char>(secretArray[i].ToCharArray()));
            }
        }
        index = Mathf.Max(0, index % secretsList.Count);
        return secretsList[index];
    }

    /// <summary>
    /// Returns block index of operationsArray, entries index*32 to index*32+31, which SwapDatas
    /// reads as 16 swap pairs. Index 2 reads entries 64 to 95.
    /// </summary>
    private int[] operations(int index = 0)
    {
        return operationsArray.GetRange(index * 32, 32).ToArray();
    }

    /// <summary>
    /// Advances the shared round-robin counter and returns that fillAmount entry; with 4 entries
    /// and the counter at 3, the next read returns entry 0. RealEncodeString takes the first 32 -
    /// length characters, so each entry must be at least that long.
    /// </summary>
    private string fillAmountString
    {
        get
        {
            int i = fillAmount.Length;
            fillAmountStringCount++;
            fillAmountStringCount = Mathf.Max(fillAmountStringCount % i);
            return fillAmount[fillAmountStringCount];
        }
    }

    /// <summary>
    /// Round-robin counters for the secret entry and the operation block. New keys and encodes
    /// without a delegate advance them, and RealSetString overwrites them with a key's stored
    /// values, which then stay set.
    /// </summary>
    public static int secretCount = 5;
    public static int operationsCount = 6;
    /// <summary>
    /// Scratch buffer shared by all encode and decode calls, which lock the instance while they use
    /// it.
    /// </summary>
    private List<char> processList = new List<char>();
    /// <summary>
    /// Built once from secretArray by secretList and shared across instances. Edits to secretArray
    /// after that are not seen.
    /// </summary>
    public static List<List<char>> secretsList;
    public static int fillAmountStringCount = 3;

    /// <summary>
    /// Input is a stored value with its four index characters appended. Null, blank or
    /// shorter-than-32 input returns defaultV.
    /// </summary>
    private string RealDecodeString(string str, string defaultV = "")
    {
        lock (this)
        {
            if (str == null)
            {

                return defaultV;
            }
            string trimStr = str.Trim();
            if (trimStr.Equals(string.Empty))
            {


                return defaultV;
            }

            if (str.Length < 32)
            {


                return defaultV;
            }

            processList.Clear();
            processList.AddRange(str.ToCharArray());

            // The last four characters hold the operation block index g and the secret index j,
            // each as two characters lifted by STANDARD_OFFSET. They are read before being
            // removed.
            int g = StringToInt(processList, processList.Count - 4, -STANDARD_OFFSET);
            int j = StringToInt(processList, processList.Count - 2, -STANDARD_OFFSET);

            processList.RemoveAt(processList.Count - 1);
            processList.RemoveAt(processList.Count - 1);
            processList.RemoveAt(processList.Count - 1);
            processList.RemoveAt(processList.Count - 1);


            // Steps run in reverse of encoding: encoding XORed and then swapped, so the swaps are
            // undone first.
            SwapDatas(ref processList, operations(g), true);
            // Subtracting STANDARD_OFFSET before the XOR inverts encoding's XOR followed by adding
            // it: a character encoded as (65 ^ s) + 401 returns to 65.
            XORString(ref processList, secretList(j), -STANDARD_OFFSET);


            // The first four characters are the checksum and original length that RealEncodeString
            // wrote.
            int oriSum = StringToInt(processList, 0);
            int oriLength = StringToInt(processList, 2);

            processList.RemoveAt(0);
            processList.RemoveAt(0);
            processList.RemoveAt(0);
            processList.RemoveAt(0);

            // check sum!!
            if (GetStringSum(processList) == oriSum && oriLength <= processList.Count)
            {
                // Reached only when the recomputed sum of the remaining characters matches and the
                // length fits. The padding after oriLength is dropped.
                return new string(processList.GetRange(0, oriLength).ToArray());
            }
            else
            {

                return defaultV;
            }
        }
    }

    /// <summary>
    /// Values shorter than 32 are padded from fillAmount, so every result has at least 36
    /// characters before the 4 index characters are appended. setCountAct, when given, replaces the
    /// counter advance and must leave both counters on valid indexes.
    /// </summary>
    private string RealEncodeString(string str, Action setCountAct = null)
    {
        lock (this)
        {
            if (str == null)
            {
                str = string.Empty;
            }
            int oriLength = str.Length;

            if (oriLength < 32)
            {
                string afterStr = fillAmountString.Substring(0, 32 - oriLength);
                str += afterStr;
            }

            processList.Clear();
            processList.AddRange(str.ToCharArray());
            //===========================================================================
            //如果，更改這一段，那麼字串的key值，便會被更改..... 
            if (setCountAct == null)
            {
                operationsCount++;
                // Count >> 5 is the number of complete 32-entry blocks; with 96 entries the block
                // index cycles 0, 1, 2.
                int sizeOfgArray = operationsArray.Count >> 5;
                operationsCount = operationsCount % sizeOfgArray;

                secretCount++;
                secretCount = secretCount % secretArray.Length;

            }
            else
            {
                setCountAct();
            }
            //===========================================================================
            int oriSum = GetStringSum(processList);
            // Four placeholders at the front receive the checksum at positions 0-1 and the
            // original length at 2-3, low part first. The sum covers only the padded text,
            // matching decoding, which sums after removing these four.
            processList.Insert(0, ' ');
            processList.Insert(0, ' ');
            processList.Insert(0, ' ');
            processList.Insert(0, ' ');

            IntToString(ref processList, oriSum);
            IntToString(ref processList, oriLength, 2);

            // The XOR also covers the header and lifts each result by STANDARD_OFFSET; then the
            // swaps run. Swap indexes must stay below the list length, which is at least 36 here.
            XORString(ref processList, secretList(secretCount), 0, STANDARD_OFFSET);
            SwapDatas(ref processList, operations(operationsCount));

            // The indexes are appended after scrambling so decoding can read them first.
            // RealSetString cuts these four off before storing.
            processList.Add(' ');
            processList.Add(' ');
            processList.Add(' ');
            processList.Add(' ');


            IntToString(ref processList, operationsCount, processList.Count - 4, STANDARD_OFFSET);
            IntToString(ref processList, secretCount, processList.Count - 2, STANDARD_OFFSET);

            return new string(processList.ToArray());
        }
    }

    /// <summary>
    /// Shifts every character up by 1024, and RealSimpleDecode subtracts the same amount, so 'a'
    /// (97) becomes 1121 and back.
    /// </summary>
    private string RealSimpleEncode(string data)
    {
        lock (this)
        {
            processList.Clear();
            processList.AddRange(data.ToCharArray());
            int size = processList.Count;
            for (int i = 0; i < size; i++)
            {

                processList[i] = (char)(processList[i] + 1024);
            }
            return new string(processList.ToArray());
        }
    }

    private string RealSimpleDecode(string data)
    {
        lock (this)
        {
            processList.Clear();
            processList.AddRange(data.ToCharArray());
            int size = processList.Count;
            for (int i = 0; i < size; i++)
            {
                processList[i] = (char)(processList[i] - 1024);
            }
            return new string(processList.ToArray());
        }
    }

    public static void UpdateKeyHash()
    {
        if (INSTANCE != null)
        {
            INSTANCE.keyhash.UpdateAll();
        }
        else
        {
            Debug.LogError("Can't save!!");
        }
    }

    /// <summary>
    /// Checks the key in its shifted form, matching what SetString stores by default. Keys stored
    /// with encryptKey false are not found this way.
    /// </summary>
    public static bool HasKey(string key)
    {
        string encKey = CEncryptTool.SimpleEncode(key);
        bool r = PlayerPrefs.HasKey(encKey);
        return r;
    }

    /// <summary>
    /// With encryptKey false the raw key is used, so later reads of that key must also pass false.
    /// </summary>
    public static void SetString(string key, string value, bool encryptKey = true)
    {
        if (INSTANCE != null)
        {
            if (encryptKey)
            {
                key = CEncryptTool.SimpleEncode(key);
            }
            INSTANCE.RealSetString(key, value);
        }
        else
        {
            Debug.LogError("Cant find CEncryptTool");
        }
    }

    public static void SetObject(string key, object value, bool encryptKey = true)
    {
        if (INSTANCE != null)
        {
            if (encryptKey)
            {
                key = CEncryptTool.SimpleEncode(key);
            }
            // The value is stored as its ToString text, which GetInt, GetFloat and GetBool parse
            // back.
            INSTANCE.RealSetString(key, value.ToString());
        }
        else
        {
            Debug.LogError("Cant find CEncryptTool");
        }
    }

    public static string GetString(string key, string defaultV = "", bool encryptKey = true)
    {
        if (INSTANCE != null)
        {
            if (encryptKey)
            {
                key = CEncryptTool.SimpleEncode(key);
            }
            string result = INSTANCE.RealGetString(key, defaultV);

            return result;
        }
        else
        {
            Debug.LogError("Cant find CEncryptTool");
            return defaultV;
        }
    }

    /// <summary>
    /// A missing or undecodable value arrives as an empty string, which makes int.Parse throw, so
    /// defaultV is returned.
    /// </summary>
    public static int GetInt(string key, int defaultV = 0, bool encryptKey = true)
    {
        string str = CEncryptTool.GetString(key, string.Empty, encryptKey);
        int value = defaultV;
        try
        {
            value = int.Parse(str);
        }
        catch (Exception e)
        {

        }
        return value;
    }

    public static float GetFloat(string key, float defaultV = 0.0f, bool encryptKey = true)
    {
        string str = CEncryptTool.GetString(key, string.Empty, encryptKey);
        float value = defaultV;
        try
        {
            value = float.Parse(str);
        }
        catch (Exception e)
        {

        }
        return value;
    }

    public static bool GetBool(string key, bool defaultV = false, bool encryptKey = true)
    {
        string str = CEncryptTool.GetString(key, string.Empty, encryptKey);
        bool value = defaultV;
        try
        {
            value = bool.Parse(str);
        }
        catch (Exception e)
        {

        }
        return value;
    }

    public static int DecodeInt(string str, int defaultInt = 0)
    {
        string intStr = CEncryptTool.DecodeString(str, string.Empty);
        int result = defaultInt;
        try
        {
            result = int.Parse(intStr);
        }
        catch (Exception e)
        {

        }
        return result;
    }

    public static float DecodeFloat(string str, float defaultFloat = 0)
    {
        string floatStr = CEncryptTool.DecodeString(str, string.Empty);
        float result = defaultFloat;
        try
        {
            result = float.Parse(floatStr);
        }
        catch (Exception e)
        {

        }

        return result;
    }

    /// <summary>
    /// ToLower makes the match ignore case. Any text other than true or false keeps defaultV.
    /// </summary>
    public static bool DecodeBool(string str, bool defaultV = false)
    {
        string boolStr = CEncryptTool.DecodeString(str, string.Empty).ToLower();
        bool result = defaultV;
        try
        {
            if (boolStr.Equals("true"))
            {
                result = true;
            }
            else if (boolStr.Equals("false"))
            {
                result = false;
            }
        }
        catch (Exception e)
        {

        }

        return result;
    }

    public static string DecodeString(string str, string defaultV = "")
    {
        if (CEncryptTool.INSTANCE == null)
        {
            Debug.LogError("Cant find CEncryptTool");
            return defaultV;
        }
        return CEncryptTool.INSTANCE.RealDecodeString(str, defaultV);
    }

    public static string EncodeObject(object obj)
    {
        return EncodeString(obj.ToString());
    }

    public static string EncodeString(string str)
    {
        if (CEncryptTool.INSTANCE == null)
        {
            Debug.LogError("Cant find CEncryptTool");
            return string.Empty;
        }
        return CEncryptTool.INSTANCE.RealEncodeString(str);
    }

    /// <summary>
    /// If the key has no entry yet, new indexes are taken from the advancing counters and
    /// registered, so even a read creates an entry that the next save writes. The stored text lacks
    /// its four index characters, so they are appended before decoding. A missing value leaves only
    /// those four, fewer than 32, and yields defaulV.
    /// </summary>
    public string RealGetString(string key, string defaulV = "")
    {
        string hindex1 = string.Empty;
        string hindex2 = string.Empty;

        CEncryptKeyItem item = keyhash.GetItem(key);
        if (item == null)
        {
            operationsCount++;
            int sizeOfgArray = operationsArray.Count >> 5;
            operationsCount = operationsCount % sizeOfgArray;

            secretCount++;
            secretCount = secretCount % secretArray.Length;


            hindex1 = IntToString(operationsCount, STANDARD_OFFSET);
            hindex2 = IntToString(secretCount, STANDARD_OFFSET);

            keyhash.AddItem(key, hindex1, hindex2);
        }
        else
        {
            hindex1 = item.index1;
            hindex2 = item.index2;
        }

        string ref1 = PlayerPrefs.GetString(key);
        ref1 = ref1 + hindex1 + hindex2;

        return RealDecodeString(ref1, defaulV);
    }

    public void RealSetString(string key, string value)
    {
        string hindex1 = string.Empty;
        string hindex2 = string.Empty;

        CEncryptKeyItem item = keyhash.GetItem(key);
        if (item == null)
        {
            operationsCount++;
            int sizeOfgArray = operationsArray.Count >> 5;
            operationsCount = operationsCount % sizeOfgArray;

            secretCount++;
            secretCount = secretCount % secretArray.Length;


            hindex1 = IntToString(operationsCount, STANDARD_OFFSET);
            hindex2 = IntToString(secretCount, STANDARD_OFFSET);

            keyhash.AddItem(key, hindex1, hindex2);
        }
        else
        {
            hindex1 = item.index1;
            hindex2 = item.index2;
        }


        //使用舊資料去做加密，加密後才把即存的資料寫回來
        int oriOpCount = StringToInt(hindex1, -STANDARD_OFFSET);
        // The index strings are turned back into numbers by removing STANDARD_OFFSET. The delegate
        // makes RealEncodeString use this key's block and secret instead of advancing the
        // counters, so a key keeps the same ones across writes.
        int oriSecCount = StringToInt(hindex2, -STANDARD_OFFSET);
        string result = RealEncodeString(value, delegate()
        {
            operationsCount = oriOpCount;
            secretCount = oriSecCount;
        });
        // The last four characters repeat indexes already kept in the key hash, so only the rest
        // is stored.
        PlayerPrefs.SetString(key, result.Substring(0, result.Length - 4));
    }

    /// <summary>
    /// Characters at or above 2048 are left as they are and do not advance the secret position.
    /// Each other character gets offsetBefore added, is XORed with the low byte of the current
    /// secret character, then gets offsetAfter added. The secret position cycles through 32.
    /// </summary>
    public static void XORString(ref List<char> chs, List<char> secrets, int offsetBefore = 0, int offsetAfter = 0)
    {

        int size = chs.Count;
        int ns = 0;
        for (int i = 0; i < size; i++)
        {
            int code = chs[i];
            if (code >= 2048)
            {
                //如果字串是大於unicode偏移的東西者，就跳過不在做XOR的動作
                continue;
            }
            char ch = chs[i];
            if (offsetBefore != 0)
            {
                ch += (char)(offsetBefore);
            }
            int b = ch ^ (byte)secrets[ns];
            b += offsetAfter;
            chs[i] = (char)b;
            ns++;
            ns = ns % 32;
        }
    }

    /// <summary>
    /// Pairs are applied first to last. With isRevert they run from the last pair back to the
    /// first, which undoes the forward pass. A length other than 32 is only logged.
    /// </summary>
    public static void SwapDatas(ref List<char> chs, int[] operation, bool isRevert = false)
    {

        if (operation.Length != 32)
        {
            Debug.Log("Error SwapData");
        }

        if (!isRevert)
        {
            for (int i = 0; i < 32; i += 2)
            {
                int n1 = operation[i];
                int n2 = operation[i + 1];
                char ch = chs[n1];
                chs[n1] = chs[n2];
                chs[n2] = ch;
            }
        }
        else
        {
            for (int i = 30; i >= 0; i -= 2)
            {
                int n1 = operation[i];
                int n2 = operation[i + 1];
                char ch = chs[n1];
                chs[n1] = chs[n2];
                chs[n2] = ch;
            }
        }
    }

    /// <summary>
    /// Only characters below 300 count. Modulo 65000 keeps the high part at most 253, so the sum
    /// fits the two-character form of IntToString.
    /// </summary>
    public static int GetStringSum(List<char> strs, int startIndex = 0)
    {
        int sum = 0;
        for (int i = startIndex, total = strs.Count; i < total; i++)
        {
            int c = strs[i];
            if (c < 300)
            {
                //如果是大於偏移的東西者，就跳過不算
                sum += c;
            }
        }
        return sum % 65000;
    }


    /// <summary>
    /// Writes l as l % 256 and then l / 256, each plus offset; 300 with offset 0 becomes characters
    /// 44 and 1.
    /// </summary>
    public static void IntToString(ref List<char> refList, int l, int startIndex = 0, int offset = 0)
    {
        if (startIndex > refList.Count)
        {
            Debug.LogError("error location:" + startIndex);
            return;
        }
        refList[startIndex] = (char)(l % 256 + offset);
        refList[startIndex + 1] = (char)(l / 256 + offset);
    }

    public static string IntToString(int l, int offset = 0)
    {
        char[] cs = new char[2];
        cs[0] = (char)(l % 256 + offset);
        cs[1] = (char)(l / 256 + offset);
        return new string(cs);
    }

    /// <summary>
    /// Inverse of IntToString: with offset -401, characters 404 and 401 give 3 + 0 * 256 = 3.
    /// Positions out of range return 0.
    /// </summary>
    public static int StringToInt(List<char> str, int startIndex = 0, int offset = 0)
    {
        if (startIndex + 1 < str.Count && startIndex >= 0)
        {
            return str[startIndex] + offset + (str[startIndex + 1] + offset) * 256;
        }
        return 0;
    }
    /// <summary>
    /// The same decoding for a two-character string; any other length returns 0.
    /// </summary>
    public static int StringToInt(string str, int offset = 0)
    {
        if (str.Length == 2)
        {
            return str[0] + offset + (str[1] + offset) * 256;
        }
        return 0;
    }

    /// <summary>
    /// Assigned only in Awake, on the instance that becomes INSTANCE.
    /// </summary>
    private CEncryptHash keyhash;

    public static string SimpleEncode(string data)
    {
        if (INSTANCE == null)
        {
            Debug.LogError("INSTANCE not found");
            return string.Empty;
        }
        else
        {
            return INSTANCE.RealSimpleEncode(data);
        }
    }

    public static string SimpleDecode(string data)
    {
        if (INSTANCE == null)
        {
            Debug.LogError("INSTANCE not found");
            return string.Empty;
        }
        else
        {
            return INSTANCE.RealSimpleDecode(data);
        }
    }

    /// <summary>
    /// Debug helper that logs the character codes of a list as one comma-separated line after the
    /// label, and logs an error for each zero code.
    /// </summary>
    private static void Tag(List<char> d, string a = "")
    {
        int l = d.Count;
        string tag = a + ":";
        for (int i = 0; i < l; i++)
        {
            if (d[i] <= (char)0)
            {
                Debug.LogError((int)d[i]);
            }
            if (i != l - 1)
            {
                tag += (int)d[i] + ",";
            }
            else
            {
                tag += (int)d[i];
            }
        }
        Debug.Log(tag);
    }

    /// <summary>
    /// Writes changed key hash buckets when the app is paused, without calling PlayerPrefs.Save.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            UpdateKeyHash();
        }
    }

    /// <summary>
    /// Writes changed key hash buckets, then flushes PlayerPrefs. The flush runs even when there is
    /// no instance.
    /// </summary>
    public static void Save()
    {
        if (INSTANCE != null)
        {
            UpdateKeyHash();
        }
        else
        {
            Debug.LogError("Can't save!!");
        }

        PlayerPrefs.Save();
    }

    [HideInInspector]
    public string setOperationsString = string.Empty;

}
