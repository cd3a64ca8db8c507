/*
 * Builds the store's fixed catalogue of fifteen packs the first time alllist is read, one pack per
 * index from 0 to 14, matching the array size PurchaseTimesData uses. Festival packs have no sale
 * window of their own: SetFestivalTimes copies one in from the notice list, both at load and again
 * each time NoticeDatas.MapJson reads a new list. isPackageAvailable combines the server hide
 * flag, purchase counts from PurchaseTimesData, the festival window and the daily limit.
 * GetAvailablePackages applies that check to every pack.
 */
using System.Collections.Generic;

/// <summary>
/// The store's packs, by package index (the index of the store item zf3d_buy_package_n).
/// </summary>
public class PackageDatas
{
	public const int PackageCount = 15;
	public const int XinRenIndex = 0;
	public const int YijiaoIndex = 1;
	public const int AK47Index = 2;
	public const int JingYinIndex = 3;
	public const int DiYuQuanIndex = 4;
	public const int BaoXiangIndex = 5;
	public const int DaoJuIndex = 6;
	public const int HuiMieIndex = 7;
	public const int XingHenIndex = 8;
	public const int XunMengIndex = 9;
	public const int DayOnceIndex = 14;

	static List<PackageData> _alllist;
	public static List<PackageData> alllist {
		get {
			// The list is built on first use, so every lookup below can rely on it existing.
			if (_alllist == null) {
				LoadDatas();
			}
			return _alllist;
		}
	}
	public static bool isNowBlack;

	public static void LoadDatas()
	{
		_alllist = new List<PackageData>();
		Add(XinRenIndex, "新人特惠礼包", 6f, 30f, "gold,300;cash,30000;bloodbox,3;grenade,3", false);
		Add(YijiaoIndex, "一角礼包", 0.1f, 6f, "cash,10000;bloodbox,1", false).isForceHide = true;
		AddGun(AK47Index, "满级AK47礼包", 30f, 98f, "ak47,1;gold,300", "AK47", 0).isAllMax = true;
		AddGun(JingYinIndex, "精英礼包", 30f, 98f, "de,1;gold,300;bloodbox,5", "DE", 1);
		AddGun(DiYuQuanIndex, "地狱犬礼包", 30f, 98f, "pp19,1;gold,300;ammobox,5", "PP19", 2);
		Add(BaoXiangIndex, "宝箱礼包", 10f, 20f, "boxgold,1;boxsilver,2", true).DayBuyCount = 0;
		Add(DaoJuIndex, "道具礼包", 6f, 12f, "grenade,5;bloodbox,5;inject,5;ammobox,5", true);
		Add(HuiMieIndex, "毁灭礼包", 30f, 60f, "m4a1,1;gold,200", false).gunType = "M4A1";
		Add(XingHenIndex, "星痕礼包", 30f, 60f, "scar,1;gold,200", false).gunType = "SCAR";
		Add(XunMengIndex, "迅猛礼包", 20f, 40f, "em,1;gold,100", false).gunType = "EM";
		AddFestival(10, "端午礼包", "duanwu", "zongzi,10;cash,20000");
		AddFestival(11, "中秋礼包", "zhongqiu", "yuebing,10;cash,20000");
		AddFestival(12, "圣诞礼包", "shengdan", "socks,10;cash,20000");
		AddFestival(13, "春节礼包", "chunjie", "hongbao,10;cash,20000");
		Add(DayOnceIndex, "每日限购礼包", 2f, 6f, "gold,60;energypackb,1", true).DayBuyCount = 1;
		// _alllist is already set at this point, so reading alllist inside SetFestivalTimes does
		// not start LoadDatas again.
		SetFestivalTimes();
	}

	static PackageData Add(int index, string name, float price, float originPrice, string reward, bool multiBuy)
	{
		PackageData data = new PackageData();
		data.packageIndex = index;
		data.name = name;
		data.price = price;
		data.originPrice = originPrice;
		// For example, the new-player pack at 6 of 30 gives 0.2.
		data.cutOff = price / originPrice;
		data.rewardString = reward;
		data.multiBuy = multiBuy;
		_alllist.Add(data);
		return data;
	}

	static PackageData AddGun(int index, string name, float price, float originPrice, string reward, string gun, int saleIndex)
	{
		// Gun packs are always single-buy.
		PackageData data = Add(index, name, price, originPrice, reward, false);
		data.gunType = gun;
		data.isAreaGun = true;
		data.gunIndex = saleIndex;
		return data;
	}

	static void AddFestival(int index, string name, string festival, string reward)
	{
		// Every festival pack costs 6 against an original price of 12 and can be bought only once.
		PackageData data = Add(index, name, 6f, 12f, reward, false);
		data.dependOnFestival = true;
		data.festival = festival;
	}

	/// <summary>
	/// Gives each festival pack the window of its festival's event in the notice list, or none.
	/// </summary>
	public static void SetFestivalTimes()
	{
		foreach (PackageData data in alllist) {
			if (data.dependOnFestival) {
				// This reset leaves a pack with no window when its festival has dropped out of the
				// notice list.
				data.haveDuration = false;
				foreach (NoticeData_Steps steps in NoticeDatas.GetFestivals()) {
					// If several events carry the same tag, the last one in the list, which has
					// the lowest priority, wins.
					if (steps.tag == data.festival) {
						long start = long.Parse(steps.StartTime);
						data.startDateValue = NoticeDatas.GetApplicationDate(start);
						// Notice times are in milliseconds, so for example a one-day event,
						// 86,400,000 ms long, gives 86400 seconds.
						data.duration = (long.Parse(steps.EndTime) - start) / 1000;
						data.haveDuration = true;
					}
				}
			}
		}
	}

	public static PackageData GetDataByIndex(int index)
	{
		foreach (PackageData data in alllist) {
			if (data.packageIndex == index) {
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// On sale now: not hidden by the server, not a once-only pack already bought, its festival
	/// running, today's purchases within its daily limit.
	/// </summary>
	public static bool isPackageAvailable(int index)
	{
		PackageData data = GetDataByIndex(index);
		if (data == null || data.isForceHide) {
			return false;
		}
		// A single-buy pack disappears after its first recorded purchase.
		if (!data.multiBuy && PurchaseTimesData.INSTANCE().GetPackagePurchaseTimes(index) > 0) {
			return false;
		}
		if (data.dependOnFestival) {
			if (!data.haveDuration) {
				return false;
			}
			// This is the number of seconds since the festival window opened; both ends of the
			// window still count as on sale.
			double pass = (NoticeDatas.ApplicationNowTime - data.startDateValue).TotalSeconds;
			if (pass < 0 || pass > data.duration) {
				return false;
			}
		}
		// A DayBuyCount of -1 skips this check. For the daily pack, with a limit of 1, one
		// purchase today hides it until the day number changes.
		if (data.DayBuyCount >= 0 && PurchaseTimesData.INSTANCE().GetPackageDayPurchaseTimes(index) >= data.DayBuyCount) {
			return false;
		}
		return true;
	}

	public static List<PackageData> GetAvailablePackages()
	{
		List<PackageData> list = new List<PackageData>();
		foreach (PackageData data in alllist) {
			if (isPackageAvailable(data.packageIndex)) {
				list.Add(data);
			}
		}
		return list;
	}

	public static bool GetPackageMultipay(int index)
	{
		// The index must exist, because GetDataByIndex returns null for an unknown one.
		return GetDataByIndex(index).multiBuy;
	}
}
