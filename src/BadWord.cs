/// <summary>
/// Name filter: a text is rejected when it contains one of the words, in any letter case.
/// </summary>
public class BadWord {
	static string[] words = new string[] { "fuck", "shit", "傻逼", "操你", "妈的" };

	public static bool ContainBad(string text)
	{
		string lower = text.ToLower();
		for (int i = 0; i < words.Length; i++)
		{
			if (lower.Contains(words[i]))
			{
				return true;
			}
		}
		return false;
	}
}
