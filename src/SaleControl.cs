using System;

/// <summary>
/// The timed sale of the three gun packs of Constants.packageIndex: each is offered once, for
/// 48 hours, while its gun is not owned yet.
/// </summary>
public class SaleControl
{
	const long SaleSeconds = 48 * 60 * 60;

	public static SaleData current;
	public static DateTime packageStartTime;
	/// <summary>
	/// True for each pack whose sale has already been offered.
	/// </summary>
	public static bool[] saleShowStatus = new bool[3];

	/// <summary>
	/// Keeps the running sale while it has time left and its gun is still missing; otherwise starts
	/// the next pack not offered yet whose gun is missing, or ends the sales. Saved at once.
	/// </summary>
	public static void RefreshSale()
	{
		DateTime now = NoticeDatas.ApplicationNowTime;
		if (current != null && (now - packageStartTime).TotalSeconds < current.duration && !IsGunOwned(current.saleIndex)) {
			return;
		}
		current = null;
		for (int i = 0; i < saleShowStatus.Length; i++) {
			if (!saleShowStatus[i] && !IsGunOwned(i)) {
				saleShowStatus[i] = true;
				packageStartTime = now;
				current = new SaleData();
				current.saleIndex = i;
				current.duration = SaleSeconds;
				current.startTime = now.ToString("yyyy-MM-dd HH:mm:ss");
				break;
			}
		}
		Profile.SetSaleData();
	}

	static bool IsGunOwned(int saleIndex)
	{
		PackageData data = PackageDatas.GetDataByIndex(Constants.packageIndex[saleIndex]);
		ProfileGunData gunData = ProfileGunData.GetGunData(data.gunType.Split(',')[0]);
		return gunData.isOwned;
	}
}
