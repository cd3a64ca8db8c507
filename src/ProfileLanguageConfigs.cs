/// <summary>
/// The languages the game offers (the names Profile.Language holds) and how each is shown.
/// </summary>
public class ProfileLanguageConfigs {
	static string[] Languages = new string[] { "Chinese", "English" };
	public static string[] LanguagesAppearance = new string[] { "中文", "English" };

	/// <summary>
	/// 0 (the first language) for a name not offered.
	/// </summary>
	public static int GetIndex(string language)
	{
		return System.Math.Max(0, System.Array.IndexOf(Languages, language));
	}
}
