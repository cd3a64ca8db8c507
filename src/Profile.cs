/*
 * Keeps the player's profile in static fields and moves it to and from CEncryptTool storage, with
 * one Update/Load pair per group of data: money, base data, pack times, equipment, guns, items,
 * stages, achievements, settings, tips, daily tasks, sales and notices. LoadAll runs once per
 * process. With no stored user id it builds a fresh profile and writes it through UpdateAll;
 * otherwise it calls the Load methods in turn. Gold, Cash, Exp and Energy are held in memory
 * shifted by private constants. CheckAppData flags profiles whose amounts pass fixed limits and,
 * after a count of successful games, clears PlayerPrefs.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using LitJson;

/// <summary>
/// Every member is static, so there is one profile per process. Callers change a field, then call
/// the matching Update method to persist it.
/// </summary>
public class Profile {
	// 随机数初始值
	private const int mGoldNumber = 3507841;
	private const int mCashNumber = 5723048;
	private const int mExpNumber = 1347581;
	private const int mEnergyNumber = 706;
	
	/// <summary>
	/// An empty or whitespace-only value here is what makes LoadAll treat the device as a new
	/// player.
	/// </summary>
	public static string userID = string.Empty;
	public static string userDeviceName = string.Empty;
	public static string userName = string.Empty;
	/// <summary>
	/// Stays -1 until LoadAll sets it from Constants.gameVersionCode on first run, or LoadBase
	/// reads the stored value.
	/// </summary>
	public static int installVersion = -1;
	
	/// <summary>
	/// LoadBase replaces this only when the stored language string is non-empty, so a missing key
	/// keeps "Chinese".
	/// </summary>
	public static string Language = "Chinese"; 

	public static bool isLanguageChanged = false; 
	public static bool isRated = false; 
	public static bool isUserNameChanged = false;
	public static bool isUserBuy = false;
	public static bool isUserTester = false;  
	public static bool isUserLoger = false;
	public static int qqClickCount = 0;
	public static int finishRightNowCount = 0;
	public static bool isWebServerTest = false;
	public static bool isUserBuyGold = false;
	public static int runCount = 0;
	/// <summary>
	/// Tick zero, equal to DateTime.MinValue, until LoadBase parses a stored value.
	/// </summary>
	public static DateTime lastGameDate = new DateTime(0);
	public static int copperOpenTimes = 0;
	public static int goldOpenTimes = 0;
	public static int shareCount = 0;
	public static string lastShareTime = string.Empty;
	public static bool isCountBack = false;
	/// <summary>
	/// Set to 20 when CheckAppData flags the profile, lowered once per successful game, and clamped
	/// to 0–40 on load.
	/// </summary>
	public static int CountBackCount = 0;
	public static bool isValidUID = true;
	
	public static string lastNoRiverCrabTime = string.Empty;
	public static bool isRiverCrab = true;

	/// <summary>
	/// Suffix chosen by the isRiverCrab flag: "_green" when true, an empty string when false.
	/// </summary>
	public static string RiverCrabString {
		get{
			return isRiverCrab ? "_green" : string.Empty;
		}
	}
	/// <summary>
	/// Seconds picked by the same flag: 0.5 when isRiverCrab is true, 2.0 otherwise.
	/// </summary>
	public static float RiverCrabDissolveTime {
		get{
			return isRiverCrab ? 0.5f : 2.0f;
		}
	}
	
	public static bool isPackageAutoShow = false;
	public static bool isAddQQsShow = false;
	public static string qqsKey = String.Empty;
	
	public static bool isAct0Refreshed = false;
	public static bool isAct1Refreshed = false;
	public static bool isAct2Refreshed = false;
	
	/// <summary>
	/// Maps index 0–2 onto the three isActNRefreshed flags. Any other index is ignored without
	/// error.
	/// </summary>
	public static void SetActRefresh(int i, bool tag){
		switch (i) {
		case 0:
			Profile.isAct0Refreshed = tag;
			break;
		case 1:
			Profile.isAct1Refreshed = tag;
			break;
		case 2:
			Profile.isAct2Refreshed = tag;
			break;
		}
	}
	/// <summary>
	/// Mirror of SetActRefresh. An index outside 0–2 returns false instead of throwing.
	/// </summary>
	public static bool GetActRefresh(int i){
		switch (i) {
		case 0:
			return Profile.isAct0Refreshed;			
		case 1:
			return Profile.isAct1Refreshed;			
		case 2:
			return Profile.isAct2Refreshed;			
		}
		return false;
	}

	/// <summary>
	/// The backing field holds the real value plus mGoldNumber, and the property adds or removes
	/// it. The default gold of 100 is held as 3507941, and the getter returns 3507941 − 3507841 =
	/// 100.
	/// </summary>
	private static int _gold = mGoldNumber + 100;
	public static int Gold {
		get {
			return _gold - mGoldNumber;
		} set {
			_gold = value + mGoldNumber;
		}
	}
	/// <summary>
	/// Same offset scheme with mCashNumber. A new profile starts with 10000 cash, held as 5733048.
	/// </summary>
	private static int _cash = mCashNumber + 10000;
	public static int Cash {
		get {
			return _cash - mCashNumber;
		} set {
			_cash = value + mCashNumber;
		}
	}
	/// <summary>
	/// Starts at exactly the offset, so Exp reads as 0 until set.
	/// </summary>
	private static int _exp = mExpNumber;
	public static int Exp {
		get {
			return _exp - mExpNumber;
		} set {
			_exp = value + mExpNumber;
		}
	}
	/// <summary>
	/// Written alongside Energy by UpdateEnergy and UpdateBase, and read back with DateTime.Parse
	/// in LoadBase.
	/// </summary>
	public static DateTime lastUpdateEnergyTime = DateTime.Now;
	/// <summary>
	/// LoadBase raises this to 10 when isUserBuyGold is set, then clamps Energy to it.
	/// </summary>
	public static int EnergyMax = 8;
	
	/// <summary>
	/// The default energy of 8 matches the default EnergyMax.
	/// </summary>
	private static int _energy = mEnergyNumber + 8;
	public static int Energy {
		get {
			return _energy - mEnergyNumber;
		} set {
			_energy = value + mEnergyNumber;
		}
	}

	/// <summary>
	/// 8 × 60 × 60 = 28800 seconds, times 10^7 ticks per second, gives 288,000,000,000 ticks, which
	/// is an eight-hour offset.
	/// </summary>
	public static TimeSpan baseUtcOffset = new TimeSpan(8*60*60 * 10000000L); // Ticks
	
	public static string Gun1Name = "M629";
	public static string Gun2Name = string.Empty;	
	
	/// <summary>
	/// Saved and loaded with Gun1Name in the equipment methods. New profiles keep this default.
	/// </summary>
	public static int Gun1Power = 153;
	public static int Gun2Power = 0;

	public static string Item1Name = string.Empty;
	public static string Item2Name = string.Empty;
	
	public static bool STutorial_Sniper = false;

	/// <summary>
	/// The achievement counters are stored and restored through their Value property in
	/// UpdateAchievement and LoadAchievement.
	/// </summary>
	public static SafeInt killCount = new SafeInt(0); 
	public static SafeInt headshotCount = new SafeInt(0); 
	public static SafeInt trebleKillCount = new SafeInt(0); 
	public static SafeInt quintupleKillCount = new SafeInt(0); 
	public static SafeInt mercilessKillCount = new SafeInt(0);
	public static SafeInt sniperMissionCount = new SafeInt(0);
	public static SafeInt actMissionCount = new SafeInt(0);	
	
	public static SafeInt noHurtMissionCount = new SafeInt(0); 	
	public static SafeInt pistolHeadshotCount = new SafeInt(0);
	public static SafeInt itemUseCount = new SafeInt(0);
	public static SafeInt specialKillCount = new SafeInt(0);
	public static SafeInt bossKillCount = new SafeInt(0);
	
	/// <summary>
	/// Indexed [row, col]. The save and load loops cover rows 0–3 and columns 0–10.
	/// </summary>
	public static int[,] achivRewardState = new int[5,12];
	
	
	public static SafeInt dailyEnergyCount = new SafeInt(0);
	public static SafeInt dailyCount = new SafeInt(0);
	public static SafeInt dailyHeadshot = new SafeInt(0);
	public static SafeInt dailyRewardUnlockNumber = new SafeInt(0);
	/// <summary>
	/// Each of the 9 slots is stored under its own key, the prefix followed by the slot index.
	/// </summary>
	public static int[] dailyRewardState = new int[9];
	/// <summary>
	/// ResetDailyTask sets this to 20, and LoadDailyTask also falls back to 20 when the key is
	/// absent.
	/// </summary>
	public static int dailyCasinoCount = 0;
	
	public static int dailySilverBoxBuyCount = 0;
	public static int dailyCopperBoxBuyCount = 0;
	public static int dailySilverBoxUseCount = 0;
	public static int dailyCopperBoxUseCount = 0;
	public static int dailyGoldBoxUseCount = 0;
	
	public static bool musicEnable = true;
	public static bool soundEnable = true;
	public static bool notificationEnable = true;
	public static float sensitive = 1f;

	public static DateTime package_start_time = DateTime.Now;
	public static DateTime gem_start_time = DateTime.Now;

#region is load?
	/// <summary>
	/// Set before any loading starts, so repeat calls to LoadAll return at once, even ones made
	/// while the first load is still running.
	/// </summary>
	private static bool isLoaded = false;
	
#endregion
	
#region money
	
	/// <summary>
	/// Changes Cash by a signed amount and writes the new total at once. Passing 0 just re-saves
	/// the current value.
	/// </summary>
	public static void UpdateCash(int addNum){
		Profile.Cash += addNum;
		CEncryptTool.SetObject("odVH0Ha4nifRdlOF9gXCaszvHFs972Sv", Profile.Cash);
	}	
	/// <summary>
	/// Falls back to 0 when the key is absent. It runs only for existing profiles, so a new player
	/// keeps the 10000 default.
	/// </summary>
	public static void LoadCash(){
		Profile.Cash = CEncryptTool.GetInt("odVH0Ha4nifRdlOF9gXCaszvHFs972Sv", 0);
	}
	/// <summary>
	/// A negative amount is also reported to MoneyRecords.ConsumeGems as a positive number.
	/// UpdateGold(-30) lowers Gold by 30 and records 30 consumed; UpdateGold(0) records nothing.
	/// </summary>
	public static void UpdateGold(int addNum){
		Profile.Gold += addNum;
		if (addNum < 0) {
			MoneyRecords.ConsumeGems(Mathf.Abs(addNum));
		}

		CEncryptTool.SetObject("UdjIiitb5tF9azZouAsbKNSitXyi3w2B", Profile.Gold);
	}	
	public static void LoadGold(){
		Profile.Gold = CEncryptTool.GetInt("UdjIiitb5tF9azZouAsbKNSitXyi3w2B", 0);
	}
#endregion
	
#region daily task
	
	/// <summary>
	/// Zeroes every daily counter except dailyCasinoCount, which goes back to 20, then persists the
	/// whole set through UpdateDailyTask.
	/// </summary>
	public static void ResetDailyTask(){
		dailyEnergyCount.Value = 0;
		dailyCount.Value = 0;
		dailyHeadshot.Value = 0;
		dailyRewardUnlockNumber.Value = 0;
		
		dailyCopperBoxBuyCount = 0;
		dailySilverBoxBuyCount = 0;
		dailySilverBoxUseCount = 0;
		dailyCopperBoxUseCount = 0;
		dailyGoldBoxUseCount = 0;
		
		dailyCasinoCount = 20;
		
		for(int i = 0; i < dailyRewardState.Length; i++){
			dailyRewardState[i] = 0;
		}
		UpdateDailyTask();
	}
	/// <summary>
	/// Writes every daily field. The 9 reward slots go under keys made of the prefix plus 0 through
	/// 8.
	/// </summary>
	public static void UpdateDailyTask(){
		CEncryptTool.SetObject("f55dd810aeff5dea", dailyEnergyCount.Value);
		CEncryptTool.SetObject("1583b26c23a42e0d", dailyCount.Value);
		CEncryptTool.SetObject("ad3acf812536ceda", dailyHeadshot.Value);
		CEncryptTool.SetObject("dailyRewardUnlockNumber", dailyRewardUnlockNumber.Value);
		
		for(int i = 0; i < dailyRewardState.Length; i++){
			CEncryptTool.SetObject("1133a344728a1621" + i, dailyRewardState[i]);
		}
		
		CEncryptTool.SetObject("f55dd810aeff4dea", dailyCasinoCount);
		
		CEncryptTool.SetObject("f55dd820aeff4dea", dailySilverBoxBuyCount);
		CEncryptTool.SetObject("f55dd830aeff4dea", dailyCopperBoxBuyCount);
		CEncryptTool.SetObject("f55dd840aeff4dea", dailySilverBoxUseCount);
		CEncryptTool.SetObject("f55dd850aeff4dea", dailyCopperBoxUseCount);
		CEncryptTool.SetObject("f55dd860aeff4dea", dailyGoldBoxUseCount);
	}
	/// <summary>
	/// Reads back the same keys as UpdateDailyTask. The casino count is the one value with an
	/// explicit default, 20.
	/// </summary>
	public static void LoadDailyTask(){
		dailyEnergyCount.Value = CEncryptTool.GetInt("f55dd810aeff5dea");
		dailyCount.Value = CEncryptTool.GetInt("1583b26c23a42e0d");
		dailyHeadshot.Value = CEncryptTool.GetInt("ad3acf812536ceda");
		dailyRewardUnlockNumber.Value = CEncryptTool.GetInt("dailyRewardUnlockNumber");
		
		for(int i = 0; i < dailyRewardState.Length; i++){
			dailyRewardState[i] = CEncryptTool.GetInt("1133a344728a1621" + i,0);
		}
		dailyCasinoCount = CEncryptTool.GetInt("f55dd810aeff4dea", 20);
		dailySilverBoxBuyCount = CEncryptTool.GetInt("f55dd820aeff4dea");
		dailyCopperBoxBuyCount = CEncryptTool.GetInt("f55dd830aeff4dea");
		dailySilverBoxUseCount = CEncryptTool.GetInt("f55dd840aeff4dea");
		dailyCopperBoxUseCount = CEncryptTool.GetInt("f55dd850aeff4dea");
		dailyGoldBoxUseCount = CEncryptTool.GetInt("f55dd860aeff4dea");
	}
#endregion
	
#region save load base data
	/// <summary>
	/// Persists the scalar profile fields and flags. DateTime values are handed to SetObject
	/// directly, and LoadBase later parses them back with DateTime.Parse.
	/// </summary>
	public static void UpdateBase(){
		CEncryptTool.SetObject("4bffb61175f674d6", Profile.Exp);
		CEncryptTool.SetObject("113ec7cd7e546b83", Profile.Energy);
		CEncryptTool.SetObject("d634175c46bd40ac", Profile.userName);
		CEncryptTool.SetObject("1b24e9bc191e6835", Profile.isLanguageChanged);
		CEncryptTool.SetObject("2925e51f598d2560", Profile.isUserNameChanged);
		CEncryptTool.SetObject("a24fb8b58e562346", Profile.isUserBuy);
		CEncryptTool.SetObject("0afeb6249525ac96", Profile.isUserBuyGold);
		CEncryptTool.SetObject("0afeb6249525ac97", Profile.isUserTester);
		CEncryptTool.SetObject("500872f42d296bf2", isUserLoger);
		CEncryptTool.SetObject("500872f42d196bf2", qqClickCount);		
		CEncryptTool.SetObject("500872f42d296bz2", finishRightNowCount);		
		CEncryptTool.SetObject("331bde51aea8d080", Profile.lastUpdateEnergyTime);
		CEncryptTool.SetObject("eba4ac3140beb89e", Language);		
		CEncryptTool.SetObject("63e94e6fff0c7a00", lastGameDate);		
		CEncryptTool.SetObject("cd2480b4c51d04fa", copperOpenTimes);		
		CEncryptTool.SetObject("500872f42d296be7", goldOpenTimes);		
		CEncryptTool.SetObject("500872f42d296be8", installVersion);
		CEncryptTool.SetObject("510872f42d296bz2", lastNoRiverCrabTime);
		
		CEncryptTool.SetObject("510872f42d296bz1", Profile.runCount);
		CEncryptTool.SetObject("447e2d015dfd8053", isWebServerTest);
	}
	/// <summary>
	/// Restores what UpdateBase wrote. It is called only from LoadAll's existing-profile branch,
	/// after LoadCash and LoadGold.
	/// </summary>
	public static void LoadBase(){
		Exp = CEncryptTool.GetInt("4bffb61175f674d6");
		Energy = CEncryptTool.GetInt("113ec7cd7e546b83");
		userName = CEncryptTool.GetString("d634175c46bd40ac");
		isLanguageChanged = CEncryptTool.GetBool("1b24e9bc191e6835");
		isUserNameChanged = CEncryptTool.GetBool("2925e51f598d2560");
		isUserBuy = CEncryptTool.GetBool("a24fb8b58e562346");
		isUserBuyGold   = CEncryptTool.GetBool("0afeb6249525ac96");
		isUserTester   = CEncryptTool.GetBool("0afeb6249525ac97");
		isUserLoger = CEncryptTool.GetBool("500872f42d296bf2", false);
		qqClickCount = CEncryptTool.GetInt("500872f42d196bf2");
		finishRightNowCount = CEncryptTool.GetInt("500872f42d296bz2");
		
		// Energy has already been read by this point, so the clamp below uses the raised limit. A
		// buyer with 10 stored energy keeps all 10.
		if (isUserBuyGold) {
			EnergyMax = 10;
		}
		
		// Cuts stored energy down to the cap. With no gold purchase and 9 stored, Energy becomes
		// 8.
		if (Profile.Energy > Profile.EnergyMax) {
			Profile.Energy = Profile.EnergyMax;
		}
		
		string lan = CEncryptTool.GetString("eba4ac3140beb89e");
		if(!lan.Equals(string.Empty)){
			Language = lan;
		}
		// Both parses share one try block. If the first one throws, lastGameDate is not read and
		// keeps its current value.
		try
		{
			lastUpdateEnergyTime = DateTime.Parse(CEncryptTool.GetString("331bde51aea8d080"));
			lastGameDate = DateTime.Parse(CEncryptTool.GetString("63e94e6fff0c7a00"));
		}catch(Exception) {}
		
		copperOpenTimes = CEncryptTool.GetInt("cd2480b4c51d04fa");
		goldOpenTimes = CEncryptTool.GetInt("500872f42d296be7");
		installVersion = CEncryptTool.GetInt("500872f42d296be8");
		
		// 上次是否没有河蟹
		lastNoRiverCrabTime = CEncryptTool.GetString("510872f42d296bz2");
		
		Profile.runCount = CEncryptTool.GetInt("510872f42d296bz1");
		
		isWebServerTest = CEncryptTool.GetBool("447e2d015dfd8053");
	}
	
	/// <summary>
	/// Stores the two start times. LoadPack calls this to save any time it had to replace.
	/// </summary>
	public static void UpdatePack()
	{
		CEncryptTool.SetObject("b4048ab5757dc5ea", package_start_time);
		CEncryptTool.SetObject("4575b316286a3fbd", gem_start_time);
	}
	/// <summary>
	/// Each timestamp that fails to parse is reset to now. A single UpdatePack at the end then
	/// saves both values if either was replaced.
	/// </summary>
	public static void LoadPack()
	{
		bool save = false;
		try
		{
			package_start_time = DateTime.Parse(CEncryptTool.GetString("b4048ab5757dc5ea"));
		}catch(Exception) 
		{
			package_start_time = DateTime.Now; 
			save = true;
		}
		
		try
		{
			gem_start_time = DateTime.Parse(CEncryptTool.GetString("4575b316286a3fbd"));
		}catch(Exception) 
		{
			gem_start_time = DateTime.Now; 
			save = true;
		}
		
		if(save)
		{
			UpdatePack();
		}
	}
	
	/// <summary>
	/// Writes only energy and its timestamp. LoadAll calls it right after LoadBase, so the clamped
	/// energy is saved straight away.
	/// </summary>
	public static void UpdateEnergy(){
		CEncryptTool.SetObject("113ec7cd7e546b83", Profile.Energy);
		CEncryptTool.SetObject("331bde51aea8d080", Profile.lastUpdateEnergyTime);
	}
#endregion
	
#region save load equipment data
	/// <summary>
	/// The names are stored as strings and the two power values as ints, under fixed keys that
	/// LoadEquipment reads back.
	/// </summary>
	public static void UpdateEqiupment(){
		CEncryptTool.SetObject("bca89370b046417d", Gun1Name);
		CEncryptTool.SetObject("c07c63c6257c1ad4", Gun2Name);
		CEncryptTool.SetObject("99fc76fd44fa1e69", Item1Name);
		CEncryptTool.SetObject("5e71971ca58cb433", Item2Name);
		
		CEncryptTool.SetObject("cgun1Power", Gun1Power);
		CEncryptTool.SetObject("cgun2Power", Gun2Power);
	}
	/// <summary>
	/// Called only for existing profiles. First-run defaults such as Gun1Name "M629" reach storage
	/// through UpdateAll instead.
	/// </summary>
	public static void LoadEquipment(){
		Gun1Name = CEncryptTool.GetString("bca89370b046417d");
		Gun2Name = CEncryptTool.GetString("c07c63c6257c1ad4");
		Item1Name = CEncryptTool.GetString("99fc76fd44fa1e69");
		Item2Name = CEncryptTool.GetString("5e71971ca58cb433");
		
		Gun1Power = CEncryptTool.GetInt("cgun1Power");
		Gun2Power = CEncryptTool.GetInt("cgun2Power");
	}
#endregion
	
#region save load gun data
	/// <summary>
	/// Walks every name in ProfileGunConfigs.allArray and writes each one through UpdateGun.
	/// </summary>
	public static void UpdateGunAll(){
		string[] names = ProfileGunConfigs.allArray;
		for(int i = 0; i < names.Length; i++){
			UpdateGun(names[i]);
		}
	}

	/// <summary>
	/// Keys are a fixed prefix plus the gun name, and a slot index 0–5 for the per-slot fields. For
	/// gun "DE", slot 3, the level key ends in "DE3".
	/// </summary>
	public static void UpdateGun(string name){
		ProfileGunData gData = ProfileGunData.GetGunData(name);
		CEncryptTool.SetObject("2BzqXxW4sWFWLofX1lHDhY18yO4z8cQU" + name, gData.isOwned);
		
		// Six slots per gun. Each slot has its own level and upgrade-start string, and LoadGun
		// reads the same six.
		for(int i = 0; i < 6; i++){
			CEncryptTool.SetObject("UGmk9QdaKjqMQe0w3Rg2OFsQyIPlGLWu" + name + i, gData.levels[i]);
			CEncryptTool.SetString("4vkXb2ak73ok1Vc08yua7ac7wgceDnn3" + name + i, gData.upgradeStartTimeStrs[i]);
		}
		
		CEncryptTool.SetObject("qRVkegpvIMX04PnorJ6SkJ8Zdoft5d0F" + name, gData.textureState);
		CEncryptTool.SetObject("CytdLVVxXEGaUCYqZxj4j0npDzKVCH8p" + name, gData.textureLevel);
		
		// Saving one of these three guns while it is owned makes SaleControl refresh its sale
		// state.
		if(name.Equals("AK47") || name.Equals("DE") || name.Equals("PP19")) {
			if(gData.isOwned) {
				SaleControl.RefreshSale();
			}
		}
	}
	public static void LoadGunAll(){
		string[] names = ProfileGunConfigs.allArray;
		for(int i = 0; i < names.Length; i++){
			LoadGun(names[i]);
		}
	}
	/// <summary>
	/// Builds a new ProfileGunData and registers it with SetGunData, replacing whatever was held
	/// for that name.
	/// </summary>
	public static void LoadGun(string name){
		ProfileGunData gData = new ProfileGunData();
		
		// A gun with no ownership key is treated as never saved. Default data is registered and
		// written straight back, so the next load takes the normal path.
		if(!CEncryptTool.HasKey("2BzqXxW4sWFWLofX1lHDhY18yO4z8cQU" + name)){
			ProfileGunData.SetGunData(name, gData);
			UpdateGun(name);
			return;
		}
		
		bool isOwned = CEncryptTool.GetBool("2BzqXxW4sWFWLofX1lHDhY18yO4z8cQU" + name, false);
		gData.isOwned = isOwned;
		
		for(int i = 0; i < 6; i++){
			gData.levels[i] = CEncryptTool.GetInt("UGmk9QdaKjqMQe0w3Rg2OFsQyIPlGLWu" + name + i);
			// Stored levels above 5 are cut to 5, so 7 on disk loads as 5.
			gData.levels[i] = Mathf.Min(gData.levels[i], 5);
			gData.upgradeStartTimeStrs[i] = CEncryptTool.GetString("4vkXb2ak73ok1Vc08yua7ac7wgceDnn3" + name + i, string.Empty);
		}

		// When these keys are absent the texture fields default to 1, not 0.
		gData.textureState = CEncryptTool.GetInt("qRVkegpvIMX04PnorJ6SkJ8Zdoft5d0F" + name, 1);
		gData.textureLevel = CEncryptTool.GetInt("CytdLVVxXEGaUCYqZxj4j0npDzKVCH8p" + name, 1);

		ProfileGunData.SetGunData(name, gData);
	}
#endregion
	
#region save load item data
	/// <summary>
	/// Item names come from ProfileItemConfigs.GetItemNameArray(false). Each count is saved under
	/// the prefix plus the name.
	/// </summary>
	public static void UpdateItemAll(){
		string[] names = ProfileItemConfigs.GetItemNameArray(false);
		for(int i = 0; i < names.Length; i++){
			UpdateItem(names[i]);
		}
	}
	public static void UpdateItem(string name){
		ProfileItemData iData = ProfileItemConfigs.GetItemData(name);
		CEncryptTool.SetObject("0ZP6I6T6kGHPW525I3dYVk4ZA9Ud9Sbm" + name, iData.countSafe.Value);
	}
	public static void LoadItemAll(){
		string[] names = ProfileItemConfigs.GetItemNameArray(false);
		for(int i = 0; i < names.Length; i++){
			LoadItem(names[i]);
		}
	}
	/// <summary>
	/// Writes the stored count into the existing item object from ProfileItemConfigs rather than
	/// creating a new one.
	/// </summary>
	public static void LoadItem(string name){
		ProfileItemData iData = ProfileItemConfigs.GetItemData(name);
		iData.countSafe.Value = CEncryptTool.GetInt("0ZP6I6T6kGHPW525I3dYVk4ZA9Ud9Sbm" + name);
	}
#endregion

#region sale info
	/// <summary>
	/// Restores the three sale-visibility flags and the current sale. Each part has its own try, so
	/// a failure in one leaves the other untouched.
	/// </summary>
	public static void LoadSaleData() {
		try {
			string statusString = CEncryptTool.GetString("TsjmNv1azJLxmLqcH8cHuZ1GT1NXThj2", string.Empty);
			// The format is the one SetSaleData writes, "True,False,False". An empty or short
			// string throws and is caught below.
			string[] arr = statusString.Split(',');
			for(int i = 0; i < 3; i++) {
				SaleControl.saleShowStatus[i] = Boolean.Parse(arr[i]);
			}
		} catch (Exception) {
			// On any parse failure all three flags are replaced with false.
			SaleControl.saleShowStatus = new bool[3];
			for(int i = 0; i < 3; i++) {
				SaleControl.saleShowStatus[i] = false;
			}
		}
		
		// Any exception in the JSON read, mapping or date parse leaves SaleControl.current null.
		try {
			string json = CEncryptTool.GetString("J8IEEjBOAvnCUiFK2H7gFTvEe2rYpWLX", string.Empty);
			SaleControl.current = JsonMapper.ToObject<SaleData>(json);
			if(SaleControl.current != null) {
				// packageStartTime is set only when a sale object was actually produced.
				SaleControl.packageStartTime = DateTime.Parse(SaleControl.current.startTime);
			}
		} catch (Exception) {
			SaleControl.current = null;
		}
	}
	
	/// <summary>
	/// Joins the three flags with commas. Appending a bool to a string uses "True"/"False", so
	/// flags true, false, false become "True,False,False", which Boolean.Parse in LoadSaleData
	/// accepts.
	/// </summary>
	public static void SetSaleData() {
		string json = string.Empty;
		for(int i = 0; i < 3; i++) {
			json += SaleControl.saleShowStatus[i];
			if(i != 2) {
				json += ',';
			}
		}
		CEncryptTool.SetObject("TsjmNv1azJLxmLqcH8cHuZ1GT1NXThj2", json);
		
		// With no current sale an empty string is stored, so the next load finds no sale to
		// restore.
		if(SaleControl.current != null) {
			CEncryptTool.SetObject("J8IEEjBOAvnCUiFK2H7gFTvEe2rYpWLX", JsonMapper.ToJson(SaleControl.current));
		} else {
			CEncryptTool.SetObject("J8IEEjBOAvnCUiFK2H7gFTvEe2rYpWLX", string.Empty);
		}
	}
#endregion

#region notice
	
	/// <summary>
	/// Hands the stored text, or an empty string when absent, to NoticeDatas.MapJson without
	/// checking it first.
	/// </summary>
	public static void LoadNoticeData() {
		string json = CEncryptTool.GetString("n4AWmFETbFhtlFTuaNAubVrTjH9kR3A0", string.Empty);
		NoticeDatas.MapJson(json);
	}

	/// <summary>
	/// Stores the given text as-is. It is parsed only on the next LoadNoticeData.
	/// </summary>
	public static void SetNoticeData(string webString) {
		CEncryptTool.SetObject("n4AWmFETbFhtlFTuaNAubVrTjH9kR3A0", webString);
	}
	
#endregion
	
#region save load stg data
	
	/// <summary>
	/// Iterates indices 0 to ProfileStgData.totalMap − 1.
	/// </summary>
	public static void UpdateStgAll(){
		int stgCount = ProfileStgData.totalMap;
		for(int i = 0; i < stgCount; i++){
			UpdateStg(i);
		}
	}
	
	/// <summary>
	/// Per-stage keys are a prefix plus the index. The last three writes are shared ProfileStgData
	/// values, rewritten with the same data for every stage saved.
	/// </summary>
	public static void UpdateStg(int index){
		ProfileStgData sData = ProfileStgData.GetStgData(index);
		
		CEncryptTool.SetObject("4zcmW71r9i2vNz2WwgCPQbOjwXJKLvmz" + index, sData.isLocked);
		CEncryptTool.SetObject("nI7lngMKk2zVIIQqTj592AFPETqTa36i" + index, sData.mainMissionIndex);
		CEncryptTool.SetObject("SAYjmV7YeS9UmvsAKpafmbVO1h0pNDJO" + index, sData.moneyEasyMissionIndex);
		CEncryptTool.SetObject("jUSP3QSvw4ayVAiqh0Ke1AlEu1nrrFs7" + index, sData.moneyHardMissionIndex);
		CEncryptTool.SetObject("Oam6DhI2x67ekP0zbUv5x00kvCkPuz74" + index, sData.bossMissionIndex);
		CEncryptTool.SetObject("sw7zNCCVUiOLmia7kC4bLVMXaoR5yW9D" + index, sData.weaponLearnMissionIndex);
		
		CEncryptTool.SetObject("QW2q6ckDee2oGXPiKlTRrHiGyfJwXjIp", ProfileStgData.sniperMissionIndex);
		CEncryptTool.SetObject("hhszgBDkGuwtFm5upVWmSjon2wYZ6m4L", ProfileStgData.currentBlock);
		
		CEncryptTool.SetObject("hwIjWjVl59CUbpEX370EMHciOuwjUzEI", ProfileStgData.weaponLearnDate);
	}
	
	/// <summary>
	/// Loads each stage index in order, matching UpdateStgAll.
	/// </summary>
	public static void LoadStgAll(){
		int stgCount = ProfileStgData.totalMap;
		for(int i = 0; i < stgCount; i++){
			LoadStg(i);
		}
	}
	/// <summary>
	/// Same first-run rule as LoadGun. A stage with no lock key gets default data, which is
	/// registered and saved at once.
	/// </summary>
	public static void LoadStg(int index){
		ProfileStgData sData = new ProfileStgData();
		
		if(!CEncryptTool.HasKey("4zcmW71r9i2vNz2WwgCPQbOjwXJKLvmz" + index)){
			ProfileStgData.SetStgData(index, sData);
			UpdateStg(index);
			return;
		}
		
		sData.isLocked = CEncryptTool.GetBool("4zcmW71r9i2vNz2WwgCPQbOjwXJKLvmz" + index);
		sData.mainMissionIndex = CEncryptTool.GetInt("nI7lngMKk2zVIIQqTj592AFPETqTa36i" + index);
		sData.moneyEasyMissionIndex = CEncryptTool.GetInt("SAYjmV7YeS9UmvsAKpafmbVO1h0pNDJO" + index);
		sData.moneyHardMissionIndex = CEncryptTool.GetInt("jUSP3QSvw4ayVAiqh0Ke1AlEu1nrrFs7" + index);
		sData.bossMissionIndex = CEncryptTool.GetInt("Oam6DhI2x67ekP0zbUv5x00kvCkPuz74" + index);
		sData.weaponLearnMissionIndex = CEncryptTool.GetInt("sw7zNCCVUiOLmia7kC4bLVMXaoR5yW9D" + index);
		
		// The shared values are read again for every stored stage, so each pass sets them to the
		// same data.
		ProfileStgData.sniperMissionIndex = CEncryptTool.GetInt("QW2q6ckDee2oGXPiKlTRrHiGyfJwXjIp");
		ProfileStgData.currentBlock = CEncryptTool.GetInt("hhszgBDkGuwtFm5upVWmSjon2wYZ6m4L");
		
		try
		{
			// If the date is missing or does not parse, weaponLearnDate keeps its current value.
			ProfileStgData.weaponLearnDate = DateTime.Parse(CEncryptTool.GetString("hwIjWjVl59CUbpEX370EMHciOuwjUzEI", string.Empty));
		}catch(Exception){}
		
		ProfileStgData.SetStgData(index, sData);
	}
#endregion
	
#region save load achivement data
	
	/// <summary>
	/// Saves each achievement counter under its own fixed key. LoadAchievement reads back the same
	/// set.
	/// </summary>
	public static void UpdateAchievement(){
		CEncryptTool.SetObject("c775f3a4325266cb", Profile.killCount.Value);
		CEncryptTool.SetObject("276fc3aa99600068", Profile.headshotCount.Value);
		CEncryptTool.SetObject("bfcb32143d858702", Profile.trebleKillCount.Value);
		CEncryptTool.SetObject("a6af7c484094eb47", Profile.quintupleKillCount.Value);
		CEncryptTool.SetObject("3d3c5d122f5dc8a7", Profile.mercilessKillCount.Value);
		CEncryptTool.SetObject("9a80df6d370d94ee", Profile.sniperMissionCount.Value);
		
		CEncryptTool.SetObject("a42c3efc3d92b7de", Profile.actMissionCount.Value);
		CEncryptTool.SetObject("82a44d4340ef0760", Profile.noHurtMissionCount.Value);
		CEncryptTool.SetObject("db6ebed6a8545e74", Profile.pistolHeadshotCount.Value);
		CEncryptTool.SetObject("9241e11b798c559d", Profile.itemUseCount.Value);
		
		CEncryptTool.SetObject("09101e77c028ac1a", Profile.specialKillCount.Value);
		CEncryptTool.SetObject("23ab7049e22e4d21", Profile.bossKillCount.Value);
	}
	/// <summary>
	/// This flag is not part of UpdateAll. It is saved only through UpdateSTutorial.
	/// </summary>
	public static void LoadSTutorial(){
		STutorial_Sniper = CEncryptTool.GetBool("WtZG2D5qCwjsN0vNmSoDRG7XDPBiGnPv");
	}
	public static void UpdateSTutorial(){
		CEncryptTool.SetObject("WtZG2D5qCwjsN0vNmSoDRG7XDPBiGnPv", STutorial_Sniper);
	}
	public static void LoadAchievement(){
		Profile.killCount.Value = CEncryptTool.GetInt("c775f3a4325266cb");
		Profile.headshotCount.Value = CEncryptTool.GetInt("276fc3aa99600068");
		Profile.trebleKillCount.Value = CEncryptTool.GetInt("bfcb32143d858702");
		Profile.quintupleKillCount.Value = CEncryptTool.GetInt("a6af7c484094eb47");
		Profile.mercilessKillCount.Value = CEncryptTool.GetInt("3d3c5d122f5dc8a7");
		Profile.sniperMissionCount.Value = CEncryptTool.GetInt("9a80df6d370d94ee");
		Profile.actMissionCount.Value = CEncryptTool.GetInt("a42c3efc3d92b7de");
		Profile.noHurtMissionCount.Value = CEncryptTool.GetInt("82a44d4340ef0760");
		Profile.pistolHeadshotCount.Value = CEncryptTool.GetInt("db6ebed6a8545e74");
		Profile.itemUseCount.Value = CEncryptTool.GetInt("9241e11b798c559d");
		
		Profile.specialKillCount.Value = CEncryptTool.GetInt("09101e77c028ac1a");
		Profile.bossKillCount.Value = CEncryptTool.GetInt("23ab7049e22e4d21");
	}
	
	/// <summary>
	/// Saves the reward states for rows 0–3 and columns 0–10 of achivRewardState.
	/// </summary>
	public static void UpdateAchivStateAll(){
		for(int i = 0 ; i < 4; i++){
			for(int j = 0; j < 11; j++){
				UpdateAchivState(i, j);
			}
		}
	}
	public static void UpdateAchivState(int row, int col){
		// Key is prefix + row + "r" + col + "c", so row 2, column 10 ends in "2r10c".
		CEncryptTool.SetObject("4470f42d3396aa01" + row + "r" + col + "c", achivRewardState[row, col]);
	}
	/// <summary>
	/// Restores the same 4 × 11 cells that UpdateAchivStateAll writes.
	/// </summary>
	public static void LoadAchivStateAll(){
		for(int i = 0 ; i < 4; i++){
			for(int j = 0; j < 11; j++){
				LoadAchivState(i, j);
			}
		}
	}
	public static void LoadAchivState(int row, int col){
		achivRewardState[row, col] = CEncryptTool.GetInt("4470f42d3396aa01" + row + "r" + col + "c");
	}
#endregion
	/// <summary>
	/// Saves CheckAppData's flag and countdown. It is called from CheckAppData itself.
	/// </summary>
	public static void UpdateMyAppData(){
		CEncryptTool.SetObject("df8c71e5e1cc1a41", isCountBack);
		CEncryptTool.SetObject("df8c71e5e1cc1a42", CountBackCount);
	}
	private static void LoadMyAppData(){
		isCountBack = CEncryptTool.GetBool("df8c71e5e1cc1a41");
		CountBackCount = CEncryptTool.GetInt("df8c71e5e1cc1a42");
		
		// A stored count outside 0–40 is pulled back into range. For example, 55 becomes 40 and −3
		// becomes 0.
		CountBackCount = Mathf.Clamp(CountBackCount, 0, 40);
	}
	
	/// <summary>
	/// Returns true only on the call that clears the stored data. Every other path returns false.
	/// </summary>
	public static bool CheckAppData(bool gameSuccess){
		if(!isCountBack){
			bool tag = false;
			// Any one of the checks below is enough to flag the profile. The gold limit here is
			// 20,000,000 Gold and the cash limit 900,000,000 Cash.
			if(Profile.Gold > 20000000){
				tag = true;
			}
			if(Profile.Cash > 900000000){
				tag = true;
			}
			if(ProfileItemConfigs.GetItemData("boxgold").countSafe.Value > 1000){
				tag = true;
			}
			// Flags the profile when goldItem4 reaches 8 or the total purchase price is above
			// 1100.
			float totalPrice = PurchaseTimesData.INSTANCE().GetTotalPurchasePrice();
			DebugUI.Log("Price:" + totalPrice);
			if(PurchaseTimesData.INSTANCE().goldItem4 >= 8 || totalPrice > 1100f){
				tag = true;
			}
			
			// Flagging sets the countdown to 20, saves it, and logs current gems, gold and boxgold
			// to the server. This runs once, since isCountBack is then true.
			if(tag){
				isCountBack = true;
				CountBackCount = 20;
				Profile.UpdateMyAppData();
				IabController.INSTANCE.LogToServer("-1", 0, 10, "gem:" + Profile.Gold + 
					" gold:" + Profile.Cash + 
					" boxgold:" + ProfileItemConfigs.GetItemData("boxgold").countSafe.Value);
			}
		}
		
		// The countdown drops only after successful games. If flagging happens during a successful
		// game, that same call already lowers 20 to 19, so the 20th successful game in total
		// brings it to 0.
		if(isCountBack && gameSuccess){
			CountBackCount--;
			if(CountBackCount <= 0){
				// The profile is serialized before DeleteAll so its data survives in the encoded
				// string written below.
				ProfileAdapter adp = new ProfileAdapter();
				string skillData = adp.ToJsonString();
				
				// Clears all PlayerPrefs, then writes back only the two entries set on the next
				// lines.
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetInt("YnrMl1H0DP7znvXGMGrKtlOlzZQX4bPq", 100000);
				PlayerPrefs.SetString("4bffb61175f674f5", CEncryptTool.SimpleEncode(skillData));
				
				return true;
			} else {
				// Not yet at zero: the lowered count is saved so it carries over to the next run.
				Debug.Log("CheckAppData:" + CountBackCount);
				Profile.UpdateMyAppData();
			}
		}
		
		return false;
	}
	
#region save load settings data
	
	/// <summary>
	/// Writes the audio, notification and sensitivity settings. LoadSettings reads the same four
	/// keys.
	/// </summary>
	public static void UpdateSettings(){
		CEncryptTool.SetObject("f3592a6747b760b7", musicEnable);
		CEncryptTool.SetObject("6d7b02f52d0f35b5", soundEnable);
		CEncryptTool.SetObject("20978c7bf19f62cf", notificationEnable);
		CEncryptTool.SetObject("3ea34af94c5d3660", sensitive);
	}
	/// <summary>
	/// These reads pass no explicit default, unlike the other loaders that supply one.
	/// </summary>
	public static void LoadSettings(){
		musicEnable = CEncryptTool.GetBool("f3592a6747b760b7");
		soundEnable = CEncryptTool.GetBool("6d7b02f52d0f35b5");
		notificationEnable = CEncryptTool.GetBool("20978c7bf19f62cf");
		sensitive = CEncryptTool.GetFloat("3ea34af94c5d3660");
	}
#endregion
	
	// tips
	public static void UpdateTips(){
		// Saves the five mission-checked flags held in ProfileStgData. LoadTips restores them from
		// the same keys.
		CEncryptTool.SetObject("df8c73e5e5cc2a41", ProfileStgData.missionMoneyEasyChecked);
		CEncryptTool.SetObject("d5ed2dffe7357520", ProfileStgData.missionBossChecked);
		CEncryptTool.SetObject("0586c98fed721874", ProfileStgData.missionWeaponLearnChecked);
		CEncryptTool.SetObject("d5a167bef9580fe4", ProfileStgData.missionActivityChecked);
		CEncryptTool.SetObject("447d2d015dfd8053", ProfileStgData.missionSniperChecked);
	}
	public static void LoadTips() {
		ProfileStgData.missionMoneyEasyChecked = CEncryptTool.GetBool("df8c73e5e5cc2a41");
		ProfileStgData.missionBossChecked = CEncryptTool.GetBool("d5ed2dffe7357520");
		ProfileStgData.missionWeaponLearnChecked = CEncryptTool.GetBool("0586c98fed721874");
		ProfileStgData.missionActivityChecked = CEncryptTool.GetBool("d5a167bef9580fe4");
		ProfileStgData.missionSniperChecked = CEncryptTool.GetBool("447d2d015dfd8053");
	}

#region PlayerProfile	
	/// <summary>
	/// Entry point for loading the profile. Without a usable user id it sets up a new player;
	/// otherwise it restores every saved group.
	/// </summary>
	public static void LoadAll(){
		if(isLoaded){
			return;
		}
		isLoaded = true;
		userID = CEncryptTool.GetString("tBGjIPfVxieNwpuToDFEm3vsBgG7kgmj", string.Empty);
		userDeviceName = CEncryptTool.GetString("tBGjIPfVxieNwpuToDFEm3vsBgG9kgmj", string.Empty);
		// Unity's integer Random.Range excludes the upper bound, so this gives "USER" plus 0–9998
		// plus 0–999998, for example "USER42123456". LoadBase overwrites it for stored profiles.
		userName = "USER" + UnityEngine.Random.Range(0,9999) + string.Empty+ UnityEngine.Random.Range(0,999999);
		
		// Sale data is restored before the branch, so it is loaded for both new and existing
		// players.
		LoadSaleData();
		
		// Defaults to true when the key is missing.
		Constants.isTutorial = CEncryptTool.GetBool("4bffx61175f674f5", true);
		
		// Whitespace-only ids count as empty, so they also lead to a fresh profile.
		if(userID.Trim().Equals(string.Empty)){
			// These two entries are read before DeleteAll and written back afterwards, so they
			// survive the wipe.
			string data = PlayerPrefs.GetString("4bffb61175f674f5");
			string backupTutorial = PlayerPrefs.GetString("YnrMl1H0DP7znvXGMGrKtlOlzZQX4bPq");
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("4bffb61175f674f5", data);
			PlayerPrefs.SetString("YnrMl1H0DP7znvXGMGrKtlOlzZQX4bPq", backupTutorial);

			// A new player starts owning M629 and with stage 0 unlocked. These changes go straight
			// into the shared data objects that UpdateAll then saves.
			ProfileGunData gData = ProfileGunData.GetGunData("M629");
			gData.isOwned = true;
			
			ProfileStgData sData = ProfileStgData.GetStgData(0);
			sData.isLocked = false;
			
			// create user id
			userID = CommonTools.UUID;
			userDeviceName = AndroidUtil.MODEL;
			
			// Records the build the profile was created on. UpdateBase saves it through UpdateAll.
			installVersion = Constants.gameVersionCode;
			
			// The id and device model are written here because UpdateAll does not include them.
			CEncryptTool.SetObject("tBGjIPfVxieNwpuToDFEm3vsBgG7kgmj", userID);
			CEncryptTool.SetObject("tBGjIPfVxieNwpuToDFEm3vsBgG9kgmj", userDeviceName);
			UpdateAll();
		} else {
			// base
			LoadCash();
			LoadGold();
			// LoadBase must come before UpdateEnergy so that the energy saved is the clamped one.
			LoadBase();
			UpdateEnergy();
			
			// equipment
			LoadEquipment();
			
			// gun
			LoadGunAll();
			
			// item
			LoadItemAll();
			
			// stg
			LoadStgAll();
			
			// achivement
			LoadAchievement();
			// Loads reward states after the counters. Neither one depends on the other.
			LoadAchivStateAll();
			
			// settings
			LoadSettings();
			// tips
			LoadTips();
			// MyAppData
			LoadMyAppData();
			// daily
			LoadDailyTask();
			// package
			LoadPack();
			
			// The tutorial flag is loaded last, just before the login counter is increased.
			LoadSTutorial();
			// Each start of a stored profile counts one login (MenuMain.LauchMainMenuSales reads it).
			CEncryptTool.SetObject("userLoginTimes", CEncryptTool.GetInt("userLoginTimes") + 1);
		}
	}
	
	/// <summary>
	/// Writes every group this class saves in bulk, then calls CEncryptTool.Save once at the end.
	/// Sale data, app-check state and the tutorial flag are saved only by their own methods.
	/// </summary>
	public static void UpdateAll(){
		// Passing 0 leaves Cash and Gold unchanged and only writes them, and UpdateGold(0) does
		// not report any gems consumed.
		UpdateCash(0);
		UpdateGold(0);
		UpdateBase();
		UpdateEqiupment();
		UpdateGunAll();
		UpdateItemAll();
		UpdateStgAll();
		UpdateAchievement();
		UpdateAchivStateAll();
		UpdateSettings();
		
		UpdateTips();
		UpdateDailyTask();
		UpdatePack();
		
		// Save is called only here, after every write in UpdateAll has been made.
		CEncryptTool.Save();
	}
#endregion
}
