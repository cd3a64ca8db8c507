/// <summary>
/// The running timed gun-pack sale: its position in Constants.packageIndex, its length in seconds
/// and its start, kept as JSON by Profile.SetSaleData.
/// </summary>
public class SaleData
{
	public int saleIndex;
	public long duration;
	public string startTime = string.Empty;
}
