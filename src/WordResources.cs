using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Texts by word id and language, from Resources/GameData/Configs/WordConfigs
/// ({"id":{"Chinese":"…","English":"…"}}).
/// </summary>
public class WordResources {
	static Dictionary<string, Dictionary<string, string>> words;

	public static void Load()
	{
		TextAsset ta = Resources.Load("GameData/Configs/WordConfigs", typeof(TextAsset)) as TextAsset;
		words = JsonMapper.ToObject<Dictionary<string, Dictionary<string, string>>>(ta.text);
	}

	/// <summary>
	/// The id itself when the table has no text for it in that language.
	/// </summary>
	public static string GetWord(string key, string language)
	{
		if (words == null)
		{
			Load();
		}
		Dictionary<string, string> texts;
		string text;
		if (words.TryGetValue(key, out texts) && texts.TryGetValue(language, out text))
		{
			return text;
		}
		return key;
	}
}
