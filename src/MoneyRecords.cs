using System.Collections.Generic;
using LitJson;

/// <summary>
/// Log of money topped up (yuan) and gems spent, each entry with its time in milliseconds, so the
/// top-up and spending events can sum what fell inside their window. Kept as JSON through
/// CEncryptTool.
/// </summary>
public class MoneyRecords
{
	public class Record
	{
		public long time;
		public double amount;
	}

	const string RMBKey = "MoneyRecordsRMB";
	const string GemKey = "MoneyRecordsGem";

	static MoneyRecords _instance;
	public static MoneyRecords INSTANCE {
		get {
			if (_instance == null) {
				_instance = new MoneyRecords();
				_instance.rmbRecords = Load(RMBKey);
				_instance.gemRecords = Load(GemKey);
			}
			return _instance;
		}
	}

	List<Record> rmbRecords;
	List<Record> gemRecords;

	public static void ConsumeGems(int count)
	{
		Add(INSTANCE.gemRecords, GemKey, count);
	}

	public static void Recharge(float rmb)
	{
		Add(INSTANCE.rmbRecords, RMBKey, rmb);
	}

	/// <summary>
	/// Yuan topped up from startTime to endTime (milliseconds, both included).
	/// </summary>
	public float GetRMBAmount(string startTime, string endTime)
	{
		return Sum(rmbRecords, startTime, endTime);
	}

	public float GetGemAmount(string startTime, string endTime)
	{
		return Sum(gemRecords, startTime, endTime);
	}

	static List<Record> Load(string key)
	{
		return JsonMapper.ToObject<List<Record>>(CEncryptTool.GetString(key, string.Empty)) ?? new List<Record>();
	}

	static void Add(List<Record> records, string key, double amount)
	{
		Record r = new Record();
		r.time = NoticeDatas.GetApplicationMilliSecond(NoticeDatas.ApplicationNowTime);
		r.amount = amount;
		records.Add(r);
		CEncryptTool.SetString(key, JsonMapper.ToJson(records));
	}

	static float Sum(List<Record> records, string startTime, string endTime)
	{
		long start = long.Parse(startTime);
		long end = long.Parse(endTime);
		double sum = 0;
		foreach (Record r in records) {
			if (r.time >= start && r.time <= end) {
				sum += r.amount;
			}
		}
		return (float)sum;
	}
}
