/*
 * Holds a float as two separately encoded copies, each stored as the value times a multiplier plus
 * an offset, and treats any disagreement between them as invalid. Every read, write, Add and
 * Delete first runs CheckEqual. CheckEqual decodes both copies and, if they differ, resets both to
 * the stored default. Keys come from a static counter seeded from the current millisecond and
 * stepped once per instance, so instances get different keys.
 */
using UnityEngine;
using System;
public class SafeFloat {

    public float Value
    {
        get
        {
            if (CheckEqual())
            {
                // Decodes copy 0; on a mismatch CheckEqual has already reset both copies, and the
                // default is decoded instead.
                return (float)(_scaledValue0 - k2_0) / k1_0;
            }
            return (float)(_defaultValue - k2_0) / k1_1;
        }
        set
        {
            // A write is dropped when the copies disagree, leaving the value at the default.
            if (CheckEqual())
            {
                _scaledValue0 = (decimal)k1_0 * (decimal)value + k2_0;
                _scaledValue1 = (decimal)k1_1 * (decimal)value + k2_1;
            }
        }
    }

    static int Count = 0;
    int k1_0 = -9;
    int k1_1 = -9;
    int k2_0 = -199;
    int k2_1 = -199;
    decimal _scaledValue0;
    private decimal _scaledValue1;
    private decimal _defaultValue;
    public SafeFloat(float value, float defaultValue = 0)
    {
        if (Count == 0)
        {
            Count = DateTime.Now.Millisecond % 1000;
        }
        // Multipliers fall in -6..6 in steps of 2, never 0 and never equal to each other: Count 10
        // gives 0 for both, which become 2 and -4.
        k1_0 = (Count % 7 - 3) * 2;
        k1_1 = (((int)(Count * 1.7f)) % 7 - 3) * 2;
        if (k1_0 == 0)
        {
            k1_0 = 2;
        }
        if (k1_1 == 0)
        {
            k1_1 = 2;
        }
        if (k1_0 == k1_1)
        {
            k1_1 = k1_0 == 2 ? -4 : 2;
        }

        // With Count 10 the offsets are 721617 and 721475, so value 3 is stored as 721623 and
        // 721463.
        k2_0 = (Count * 3) % 1976 + 721587;
        k2_1 = (Count * 5) % 2345 + 721425;
        _scaledValue0 = (decimal)k1_0 * (decimal)value + k2_0;
        _scaledValue1 = (decimal)k1_1 * (decimal)value + k2_1;
        // The default is encoded with k1_1 and k2_0, which matches how Value and CheckEqual decode
        // it.
        _defaultValue = (decimal)k1_1 * (decimal)defaultValue + k2_0;
        Count++;
    }

    public void Add(float amount)
    {
        this.CheckEqual();
        _scaledValue0 += (decimal)k1_0 * (decimal)amount;
        _scaledValue1 += (decimal)k1_1 * (decimal)amount;

    }

    public void Delete(float amount)
    {
        this.CheckEqual();
        _scaledValue0 -= (decimal)k1_0 * (decimal)amount;
        _scaledValue1 -= (decimal)k1_1 * (decimal)amount;
    }

    bool CheckEqual()
    {
        float a = (float)((_scaledValue0 - k2_0) / k1_0);
        float b = (float)((_scaledValue1 - k2_1) / k1_1);
        if (a != b)
        {
            decimal defaultAb = (_defaultValue - k2_0) / (decimal)k1_1;
            _scaledValue0 = (decimal)k1_0 * defaultAb + k2_0;
            _scaledValue1 = (decimal)k1_1 * defaultAb + k2_1;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Overwrites one copy directly so that Test can show the reset on a mismatch.
    /// </summary>
    public void ValueAError()
    {
        _scaledValue0 = 858;
    }

    public void ValueBError()
    {
        _scaledValue1 = 445;
    }

    public static void Test()
    {
        SafeFloat f1 = new SafeFloat(1023, 0);
        f1.Add(100);
        Debug.Log(f1.Value);
        f1.Delete(100);
        Debug.Log(f1.Value);
        f1.Value = -123;
        Debug.Log(f1.Value);
        f1.Value = -1234;
        Debug.Log(f1.Value);

        SafeFloat f2 = new SafeFloat(88888, 0);
        var result = f1 + f2;
        Debug.Log(result.Value);


        Debug.Log("--------------test mock------------");
        SafeFloat f3 = new SafeFloat(9999, 0);
        Debug.Log(f3.Value);
        f3.ValueAError();
        f3.Add(9999);
        Debug.Log(f3.Value);
        f3.ValueBError();
        Debug.Log(f3.Value);
        f3.Add(-9999);
        Debug.Log(f3.Value);

    }

    public static SafeFloat operator +(SafeFloat a, SafeFloat b)
    {
        return new SafeFloat(a.Value + b.Value);
    }

}
