/*
 * Finds the localization text asset under Resources and opens a line reader on its contents.
 * Resources.Load takes a path relative to a Resources folder and without an extension. If the
 * asset is missing, an error is logged and Load returns early. GetSystemLanguage returns the
 * device language as the name of the enum value.
 */
using UnityEngine;

public class LocalizationResources {

	static string editorDir = Application.dataPath + "/Resources/GameData/Localization/";
	static string gameDir = "GameData/Localization/";
	static string fileName = "Localization";
	static string extension = ".json";
	
	static System.Collections.Generic.Dictionary<string ,LocalizationPair> dict = new System.Collections.Generic.Dictionary<string ,LocalizationPair>();
	
	public static void Load(string language){

		System.IO.TextReader reader = null;
		
		string resourcePath = gameDir + fileName;
		TextAsset text = Resources.Load(resourcePath , typeof(TextAsset)) as TextAsset;
		if(text == null)
		{
			Debug.LogError("Not Exist TextAsset Resource : " + resourcePath);
			return;
		}
		reader = new System.IO.StringReader( text.text );
		string line = reader.ReadLine();				
	}

	public static string GetSystemLanguage(){
		return Application.systemLanguage.ToString();
	}
}

/// <summary>
/// Holds one string for each listed language, and each string starts empty.
/// </summary>
class LocalizationPair{
	
	string English = string.Empty;
	string French = string.Empty;
	string Russian = string.Empty;
	string Portuguese = string.Empty;
	string Spanish = string.Empty;
	string Italian = string.Empty;
	string Turkish = string.Empty;
	
}
