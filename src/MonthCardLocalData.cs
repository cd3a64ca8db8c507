using LitJson;

/// <summary>
/// The month card as this device knows it: when it was bought (milliseconds), its days in all and
/// the days claimed. Kept as JSON through CEncryptTool.
/// </summary>
public class MonthCardLocalData
{
	const string SaveKey = "MonthCardLocalData";

	public long boughtTime;
	public int totalCount;
	public int recievedCount;

	public static MonthCardLocalData Load()
	{
		return JsonMapper.ToObject<MonthCardLocalData>(CEncryptTool.GetString(SaveKey, string.Empty)) ?? new MonthCardLocalData();
	}

	public static void Save(MonthCardLocalData data)
	{
		CEncryptTool.SetString(SaveKey, JsonMapper.ToJson(data));
		CEncryptTool.Save();
	}
}
