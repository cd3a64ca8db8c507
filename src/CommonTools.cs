/*
 * Static helpers shared across the game: reversible integer checkers, vector and angle
 * conversions, time formatting, experience and level math, and handling of reward strings written
 * as name,count pairs joined by semicolons. The reward helpers work together. AddReward merges two
 * such strings and RemoveUnusedRewardString drops zero entries. ConvertRewardString turns names
 * into glyphs through GetFontChar, which also knows the names GetFestivalBoxName returns. Apart
 * from fixed lookup tables, nothing here keeps state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class CommonTools{
	
	
	static int intCheckerAdd = 137;
	/// <summary>
	/// Reversible pairing with ReverseChecker: GetChecker(5) is 172, and ReverseChecker(172) gives
	/// 5 back.
	/// </summary>
	public static int GetChecker(int number){
		return number * 7 + intCheckerAdd;
	}
	
	public static int ReverseChecker(int checker){
		return (checker - intCheckerAdd)/7;
	}
	
	static long longCheckerAdd = 32252144;
	public static long GetChecker(long number){
		return number*7 + longCheckerAdd;
	}
	
	public static long ReverseChecker(long checker){
		return (checker - longCheckerAdd)/7;
	}
	
	public static long Min(long n1, long n2){
		if (n1 > n2){
			return n2;
		}
		return n1;
	}
	
	public static string Vector3ToString(Vector3 vec){
		return vec.x+ "," + vec.y + "," + vec.z;
	}
	
	/// <summary>
	/// Parts are parsed in order; on a bad or missing part the exception is logged and the axes
	/// already parsed are kept, so "1,2" gives (1,2,0).
	/// </summary>
	public static Vector3 StringToVector3(string str){
		string[] parts = str.Split(new char[]{','});
		Vector3 vec = Vector3.zero;
		try{
		vec.x = float.Parse(parts[0]);
		vec.y = float.Parse(parts[1]);
		vec.z = float.Parse(parts[2]);
		}catch(Exception e){
			Debug.LogException(e);
		}
		return vec;
	}
	
	/// <summary>
	/// Brings the angle into -180..180 by whole turns, with both ends kept as they are; 270 becomes
	/// -90.
	/// </summary>
	public static float WrapAngle(float angle)
	{
		while (angle > 180f)
			angle -= 360f;
		while (angle < -180f)
			angle += 360f;

		return angle;
	}
	
	public static Vector3 WrapAngleY(Vector3 eulerAngle)
	{
		while (eulerAngle.y > 180f)
			eulerAngle.y -= 360f;
		while (eulerAngle.y < -180f)
			eulerAngle.y += 360f;

		return eulerAngle;
	}

	
	/// <summary>
	/// Snaps value to the nearest entry of an ascending array, clamping outside its range and
	/// choosing the lower entry on an exact midpoint: with {0,10,20}, 14 gives 10 and 16 gives 20.
	/// An empty array returns value unchanged.
	/// </summary>
	public static float Approximate(float value, float[] array){
		if (array.Length <= 0){
			return value;
		}

		if (array.Length <= 1){
			return array[0];	
		}
		
		if (value <= array[0]){
			return array[0];
		}
		
		if (value >= array[array.Length - 1]) {
			return array[array.Length - 1];	
		}
		
		for (int i = 1 ; i < array.Length ; i++){
			if (value <= array[i]){
				if (value <= (array[i-1] + array[i]) / 2){
					return array[i-1];	
				}else{
					return array[i];	
				}
			}
		}
		
		return value;
	}
	
	
	public static float SlowTimeScale{
		get{
			// Time scale with a floor of 0.5, so 0.2 reads as 0.5.
			return Mathf.Max(Time.timeScale,0.5f);
		}
	}
	
	
	/// <summary>
	/// Null gives an empty string and strings no longer than length come back whole; otherwise only
	/// the first length characters are kept.
	/// </summary>
	public static string SubString(string s, int length=5){

		if (s == null){
			return string.Empty;	
		}
		if (length <= 0){
			Debug.LogError("error length");
		}
		if(s.Length <= length){
			return s;
		}
		return s.Substring(0,length);
	}
	
	
	/// <summary>
	/// 3725 seconds gives hour 1, minute 2 and second 5, so "1:02:05"; without hours the result is
	/// just "mm:ss".
	/// </summary>
	public static string FormatTime(int seconds){
		string s = string.Empty;
		int hour = seconds / 3600;
		seconds -= hour * 3600;
		int minute = seconds / 60;
		seconds -= minute * 60;
		s = minute.ToString("#00") + ":" + seconds.ToString("#00");
		if (hour > 0){
			s = hour + ":" + s;	
		}
		return s;
	}
	
	
	/// <summary>
	/// Days appear only when non-zero and without padding; hours, minutes and seconds are padded to
	/// two digits.
	/// </summary>
	public static string FormatTime(TimeSpan timeSpan){
		string formatTime = string.Empty;
		if (timeSpan.Days > 0){
			formatTime += timeSpan.Days + ":";	
		}
		formatTime += timeSpan.Hours.ToString("#00") + ":";
		formatTime += timeSpan.Minutes.ToString("#00") + ":";
		formatTime += timeSpan.Seconds.ToString("#00");
		return formatTime;
	}
	
	/// <summary>
	/// Milliseconds since the Unix epoch become a UTC DateTime at 10000 ticks per millisecond;
	/// long.Parse throws on text that is not an integer.
	/// </summary>
	public static DateTime FromJavaMillis(string millisecondsStr){
		long milliseconds = long.Parse(millisecondsStr);
		DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		long baseTicks = baseTime.Ticks;
		long targetTicks = baseTicks + (milliseconds * 10000);
        return new DateTime(targetTicks, DateTimeKind.Utc);		
	}
	
	public static DateTime FromJavaMillis(long milliseconds){
		DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		long baseTicks = baseTime.Ticks;
		long targetTicks = baseTicks + (milliseconds * 10000);
        return new DateTime(targetTicks, DateTimeKind.Utc);		
	}
	
	// convert time spent to gold
	public static int GetTimeCostGold (float seconds){
		// Price rises in steps per tier, with each partial step rounded up: 300 seconds gives 10 *
		// ceil(2.5) = 30, and 700 seconds gives 25 + 5 * ceil(100/240) = 30.
		if (seconds <= 0){
			return 0;	
		}
		if (seconds <= 600){
			//seconds / 120 * 10 
			return 10 * Mathf.CeilToInt(seconds / 120);	
		}
		if (seconds <= 1800){
			//25 + (seconds - 600) / 240 * 5
			return 25 + 5 * Mathf.CeilToInt((seconds - 600) / 240);	
		}
		if (seconds <= 3600){
			//50 + (seconds - 1800) / 360 * 5
			return 50 + 5 * Mathf.CeilToInt((seconds - 1800) / 360);	
		}
		if (seconds <= 7200){
			//75 + (seconds - 3600) / 720 * 5
			return 75 +5 * Mathf.CeilToInt((seconds - 3600) / 720);	
		}
		//100 + (seconds - 7200) /1200 * 5
		return 100 + 5 * Mathf.CeilToInt((seconds - 7200) / 1200);
	}
	
	/// <summary>
	/// Experience needed to leave each level, with index 0 for level 1.
	/// </summary>
	static int[] expNeedArray = new int[]{30,30,60, 90,100,105,110,115,120,125,130,135,140,145,150};
	
	/// <summary>
	/// Levels below 1 or beyond the table cost 150.
	/// </summary>
	public static int GetLevelNeedExp(int level){
		level --;
		if (level >= expNeedArray.Length || level < 0){
			return 150;	
		}
		return expNeedArray[level];
	}
	
	/// <summary>
	/// Subtracts each level's need until exp goes negative; 0 gives level 1, and exactly 30 gives
	/// level 2.
	/// </summary>
	public static int GetLevel(int exp){
		int level = 1;
		while (exp >= 0) {
			exp -= GetLevelNeedExp(level);
			level ++;	
		}
		return level-1;
	}
	
	/// <summary>
	/// Same walk as GetLevel, then adds back the last need to get progress within the current
	/// level: 45 exp leaves -15 after level 2, which recovers to 15 of 30, so 0.5.
	/// </summary>
	public static float GetLevelPercent (int exp){
		int level = 1;
		while (exp >= 0) {
			exp -= GetLevelNeedExp(level);
			level++;
		}
		level --;
		int needExp = GetLevelNeedExp(level);
		exp += needExp;//recoverd exp
		return (float)exp/(float)needExp;
	}
	
	//adds two reward
	public static string AddReward(string rewardA,string rewardB){
		// Entries with the same name are summed, so "gold,5" plus "gold,3;cash,1" gives gold 8 and
		// cash 1. A missing or unparsable count counts as 0, and the trailing semicolon is cut
		// from the rebuilt string.
		Dictionary<string,int> rewardMap = new Dictionary<string,int> ();
		// An input that is blank after trimming returns the other input exactly as given.
		if (rewardA.Trim().Equals(string.Empty)){
			return rewardB;	
		}
		if (rewardB.Trim().Equals(string.Empty)){
			return rewardA;	
		}
		string reward = rewardA + ";" + rewardB;
		string[] tmp = reward.Split(';');
		foreach (string s in tmp){
			string[] tmpName = s.Split(',');
			int tmpNum = 0;
			try{
				tmpNum = int.Parse(tmpName[1]);	
			}catch(Exception e){
				tmpNum = 0;
			}
			if(rewardMap.ContainsKey(tmpName[0])){
				rewardMap[tmpName[0]] += tmpNum;
			}else{
				rewardMap.Add(tmpName[0], tmpNum);	
			}
		}
		
		string newReward = string.Empty;
		foreach (string s in rewardMap.Keys){
			newReward += s + "," + rewardMap[s] + ";";
		}
		return newReward.Substring(0,newReward.Length - 1);
	}
	
	/// <summary>
	/// Known names become their glyph followed by the count, so "gold,5" gives "g5". Unknown names
	/// are uppercased without a count, unless they contain "texture" in any case, and then they are
	/// dropped. Lines are joined by newlines.
	/// </summary>
	public static string ConvertRewardString(string reward){
		string s = string.Empty;
		string[] names = reward.Split(';');
		foreach (string name in names){
			string[] tmp = name.Split(',');
			int n = 0;
			try{
				n = int.Parse(tmp[1]);	
			}catch(Exception e){
				n = 0;
			}
			char id = GetFontChar(tmp[0]);
			if (id == '0'){
				string na = tmp[0];
				na = na.ToLower();
				if (!na.Contains("texture")){
					s += tmp[0].ToUpper() + "\n";	
				}
			}else{
				s += id + string.Empty + n + "\n";	
			}
		}
		// The Max keeps this from failing when no line was added.
		s = s.Substring(0, Mathf.Max(0, s.Length - 1));
		return s;
	}
	
	//clear some reward ,not used reward type like ","
	public static string RemoveUnusedRewardString( string reward){
		string s = string.Empty;
		
		string[] names = reward.Split(';');
		int count = names.Length;
		for (int i = 0 ; i < count; i++){
			string str = names[i];
			string[] tmp = str.Split(',');
			int n = 0;
			try{
				n = int.Parse(tmp[1]);	
			}catch(Exception e){
				n = 0;
			}
			// Zero, missing or unparsable counts are dropped, so "gold,0;cash,2" gives "cash,2".
			if (n != 0){
				if (s.Length > 0){
					s +=";";
				}
				s = s + tmp[0] + "," + n;
			}
		}
		return s;
	}
	
	/// <summary>
	/// '0' marks a name with no glyph, and ConvertRewardString checks for it.
	/// </summary>
	public static char GetFontChar(string fullName){
		switch (fullName){
			case "cash": 
				return 'c';	
			case "gold":
				return 'g';
			case "silver":
				return 'v';
			case "energypacks":
				return 'a';
			case "energypackb":
				return 'd';
			case "boxcopper":
				return 't';
			case "boxsilver":
				return 'y';
			case "boxgold":
				return 'e';
			case "grenade":
				return 'f';
			case "bloodbox":
				return 'h';
			case "ammobox":
				return 'i';
			case "inject":
				return 'j';
			case "bullet":
				return 'l';
			case "zongzi":
				return 'z';
			case "yuebing":
				return 'b';
			case "hongbao":
				return 'r';
			case "socks":
				return 'k';
			default:
				return '0';	
		}
		
	}
	
	//get festival box name which are used to concat
	public static List<string> GetFestivalBoxName (){
		// Maps each festival package name from NoticeDatas to a reward name that GetFontChar also
		// knows.
		List<string> boxNameList = new List<string>();
		List<string> fesNameList = NoticeDatas.GetFestivalPackageNames();
		
		foreach (string s in fesNameList){
			
			string n = string.Empty;
			
			switch (s){
				case "zhongqiu":
					n = "yuebing";
					break;
				case "shengdan":
					n = "socks";
					break;
				case "chunjie":
					n = "hongbao";
					break;
				case "duanwu":
					n = "zongzi";
					break;
			}
			
			// Festival names without a case leave n empty and add nothing.
			if (!n.Equals(string.Empty)){
				boxNameList.Add(n);	
			}
			
			
		}
		return boxNameList;
	}
	
	
	public static string GB2312ToUtf8(string gb2312String) {
        Encoding srcEncoding = Encoding.GetEncoding("gb2312");
        Encoding dstEncoding = Encoding.UTF8;

        return EncodingConvert(gb2312String, srcEncoding, dstEncoding);
    }

    public static string Utf8ToGB2312(string utf8String) {
        Encoding srcEncoding = Encoding.UTF8;
        Encoding dstEncoding = Encoding.GetEncoding("gb2312");

        return EncodingConvert(utf8String, srcEncoding, dstEncoding);
    }

    /// <summary>
    /// The text is encoded with the source encoding, converted to the target's bytes, then decoded
    /// with the target, so the returned text matches the input apart from characters either
    /// encoding cannot hold.
    /// </summary>
    public static string EncodingConvert(string fromString, Encoding fromEncoding, Encoding toEncoding) {
        byte[] fromBytes = fromEncoding.GetBytes(fromString);
        byte[] toBytes = Encoding.Convert(fromEncoding, toEncoding, fromBytes);

        return toEncoding.GetString(toBytes);
    }
	
	public static void ResetObjectRender (GameObject obj){
		// Inactive children are included. Each material is rebuilt on a shader looked up by name,
		// with names containing MADFINGER mapped to Unlit/Transparent Colored, and its properties
		// are copied over.
		Renderer[] rs = obj.GetComponentsInChildren<Renderer>(true);
		foreach (Renderer r in rs){
			Material[] ms = r.materials;
			
			for (int i = 0, length = ms.Length; i < length; i++){
				string shaderName = ms[i].shader.name;
				if (shaderName.Contains("MADFINGER")){
					shaderName = "Unlit/Transparent Colored";
				}
				Shader newShader = Shader.Find(shaderName);
				Material newMat = new Material(newShader);
				newMat.CopyPropertiesFromMaterial(ms[i]);
				ms[i] =  newMat;
			}
			// The array must be assigned back, because changes to the array Unity returns do not
			// reach the renderer.
			r.materials = ms;
			
		}
	}
	
	public static string UUID{
		get { 
			return AndroidUtil.UUID; 
		}
	}
}
