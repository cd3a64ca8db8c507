using System;

/// <summary>
/// One pack of the store: its price in yuan, what it gives (a reward string) and how it is sold.
/// </summary>
public class PackageData
{
	public int packageIndex;
	public string name;
	public float price;
	public float originPrice;
	/// <summary>
	/// price / originPrice; 0.3 is shown as "3 折".
	/// </summary>
	public float cutOff;
	public string rewardString;
	/// <summary>
	/// False for a pack that can be bought only once.
	/// </summary>
	public bool multiBuy;
	public bool isForceHide;
	/// <summary>
	/// Purchases allowed a day; -1 for no daily limit.
	/// </summary>
	public int DayBuyCount = -1;
	/// <summary>
	/// The guns the pack gives, the first one equipped on purchase.
	/// </summary>
	public string gunType = string.Empty;
	/// <summary>
	/// A timed gun-pack sale (SaleControl); gunIndex is its position in Constants.packageIndex.
	/// </summary>
	public bool isAreaGun;
	public int gunIndex = -1;
	public bool isAllMax;
	public bool isBlack;
	public bool isWhiteBlackPack;
	/// <summary>
	/// Sold only while the festival event tagged `festival` runs, from startDateValue for duration
	/// seconds.
	/// </summary>
	public bool dependOnFestival;
	public string festival = string.Empty;
	public bool haveDuration;
	public DateTime startDateValue;
	public long duration;
}
