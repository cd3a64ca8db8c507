using System;

/// <summary>
/// An int kept XORed with a per-instance key, beside a checker copy. When the two disagree, the
/// value falls back to 0.
/// </summary>
public class SafeInt {
	static int Count = 0;
	int key;
	int encoded;
	int checker;

	public SafeInt(int value)
	{
		if (Count == 0)
		{
			Count = DateTime.Now.Millisecond + 1;
		}
		key = Count * 7919 + 104729;
		Count++;
		Value = value;
	}

	public int Value
	{
		get
		{
			int v = encoded ^ key;
			if (CommonTools.GetChecker(v) != checker)
			{
				Value = 0;
				return 0;
			}
			return v;
		}
		set
		{
			encoded = value ^ key;
			checker = CommonTools.GetChecker(value);
		}
	}
}
