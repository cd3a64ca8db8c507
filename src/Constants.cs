/*
 * Game-wide constants and a few writable static flags, plus FormatFloat for turning a float into
 * short text. Several arrays are parallel and must keep matching lengths and order.
 */
using UnityEngine;
public class Constants{
	public const int MAP_NUMBER = 3;
	public const int specialKillReward = 5;
	public const int killReward = 1;
	public const int specialHeadShotReward = 10;
	public const int headShotReward = 1;
	public const float killRewardDivideNumber = 500f;
	public const float headShotRewardDivideNumber = 300f;
	public const int levelUpGold = 50;
	public const int secondsPerEnergy = 600;
	/// <summary>
	/// Bundle names joined by commas into one string.
	/// </summary>
	public const string sniperBunldeString = "_SceneCity01Night,_SceneCity01Day,_SceneCity02Night,_SceneCity03Fog,_ScenePrisonOutside01Day,_ScenePrisonOutside01Night,_StgDatas_Sniper";

    public const int UILayer = 11;
	public const int WeaponLayer = 10;
	public const int SceneLayer = 8;
	
	/// <summary>
	/// Static and writable, unlike the consts above, so any code can change these at run time.
	/// </summary>
	public static bool IsMissionComplete = true;
	public static int missionExpAdd = 0;
	public static bool IsWeaponFit = true;
	
	public static bool isTutorial = false;
	public static int tutorialStep = 0;
	
	public static bool haveSaleController = true;
	public static string[] basicBundle
	= new string[]{"Resources","_StgDatas_0","AniControl","MP5","M629","_SceneBiochemistryLab","_SceneSiegeOutside","_SceneTitanlab"};
	
	/// <summary>
	/// Matches basicBundle entry by entry; both hold eight items.
	/// </summary>
	public static int[] basicBundleSize = new int[]{15598,14,6228,389,516,2894,2446,4502};
	
	
	public static string[] learnWeapons = new string[]{"AK47","XM1014","DE","M4A1","EM","CZ75","SCAR"};
	/// <summary>
	/// Matches learnWeapons by index; both hold seven items.
	/// </summary>
	public static string[] learnWeaponsArea = new string[]{"1","1","1","2","2","2","3"};
	
	/// <summary>
	/// Indexes 0 to 4, with PayCount giving how many there are.
	/// </summary>
	public const int HuaFeiIndex = 0;
	public const int ZhiFuBaoIndex = 1;
	public const int WeiXinIndex = 2;
	public const int YinHanKaIndex = 3;
	public const int QQIndex = 4;
	public const int PayCount = 5;
	public static string packageName
	= "FENVIMEX_SHENGSIJUJI";
	
	public static int  PayData{
		get{
			return 22;
		}
	}
	
	
	public const string qqurl = "mqqopensdkapi://bizAgent/qm/qr?url=http%3A%2F%2Fqm.qq.com%2Fcgi-bin%2Fqm%2Fqr%3Ffrom%3Dapp%26p%3Dandroid%26k%3D";

    public static string gameVersion{
		get{
			return ChinaConfigure.VersionName;
		}
	}
	
	public static int gameVersionCode {
		get{
			return ChinaConfigure.VersionCode;
		}
	}
	
	public static int[] packageIndex = new int[]{PackageDatas.AK47Index,PackageDatas.JingYinIndex,PackageDatas.DiYuQuanIndex};
	
	
	/// <summary>
	/// Truncates to count decimals and drops trailing zeros: 1.5 gives "1.5", 1.239 gives "1.23"
	/// and 3.0 gives "3". A minus sign, or a plus sign when haveAdd is set, goes in front.
	/// </summary>
	public static string FormatFloat(float fvalue, bool haveAdd = false, int count = 2) 
	{  
		string prefix = fvalue<0 ? "-" : haveAdd ? "+" : string.Empty;

		decimal val = (decimal)Mathf.Abs(fvalue);
	    count = Mathf.Max(0, count);
	    int c = (int)Mathf.Pow(10, count);
	    int v1 = (int)(val * c);
		
		int v2 = v1;
		int zeroDigit = 0;
		// Counts how many trailing decimal digits are zero so they can be divided away below.
		for (int i=0; i<count; i++) {
			int a = v2%10;
			if (a>0) {
				zeroDigit = i;
				break;
			}
			v2 /= 10;
		}
		
	 	int r1 = v1/c;
	    int r2 = v1%c;
		r2 /= (int)Mathf.Pow(10, zeroDigit);
	    if(r2 > 0) {
			string s = r2.ToString();
			// Puts back the zeros lost right after the point; 2.05 leaves r2 as 5, which becomes
			// "05".
			int diff = (count-zeroDigit) - s.Length;
			for (int i=0; i<diff; i++) {
				s = "0"+s;
			}
	        return prefix + r1 + "." + s;  
	    }
	    else  
	    {  
	        return prefix + r1.ToString();  
	    }  
	}
}
