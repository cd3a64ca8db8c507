using LitJson;

/// <summary>
/// What the store has sold to this player: times each pack was bought (in all and today), how often
/// the 98 yuan gem item was bought, and the money paid in all. Kept as JSON through CEncryptTool.
/// </summary>
public class PurchaseTimesData
{
	const string SaveKey = "PurchaseTimesData";

	static PurchaseTimesData _instance;

	public int[] packageTimes = new int[PackageDatas.PackageCount];
	public int[] packageDayTimes = new int[PackageDatas.PackageCount];
	public int dayOfPurchase;
	public int goldItem4;
	public double totalPrice;

	public static PurchaseTimesData INSTANCE()
	{
		if (_instance == null) {
			_instance = JsonMapper.ToObject<PurchaseTimesData>(CEncryptTool.GetString(SaveKey, string.Empty)) ?? new PurchaseTimesData();
		}
		return _instance;
	}

	public int GetPackagePurchaseTimes(int packageIndex)
	{
		return packageTimes[packageIndex];
	}

	/// <summary>
	/// Purchases of the pack today; the count starts again on a new day.
	/// </summary>
	public int GetPackageDayPurchaseTimes(int packageIndex)
	{
		return dayOfPurchase == NoticeDatas.DayCount(NoticeDatas.ApplicationNowTime) ? packageDayTimes[packageIndex] : 0;
	}

	public void ResetPackagePurchaseTimes(int packageIndex)
	{
		packageTimes[packageIndex] = 0;
		Save();
	}

	public float GetTotalPurchasePrice()
	{
		return (float)totalPrice;
	}

	/// <summary>
	/// Records one paid purchase: price is what was paid, packageIndex -1 for anything but a pack.
	/// </summary>
	public void AddPurchase(float price, int packageIndex)
	{
		totalPrice += price;
		if (packageIndex >= 0) {
			int today = NoticeDatas.DayCount(NoticeDatas.ApplicationNowTime);
			if (dayOfPurchase != today) {
				dayOfPurchase = today;
				packageDayTimes = new int[PackageDatas.PackageCount];
			}
			packageTimes[packageIndex]++;
			packageDayTimes[packageIndex]++;
		}
		Save();
	}

	void Save()
	{
		CEncryptTool.SetString(SaveKey, JsonMapper.ToJson(this));
		CEncryptTool.Save();
	}
}
