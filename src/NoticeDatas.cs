using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// The server's clock and notice list: the notices (event notices as NoticeData_Steps, also in
/// msgObjectDict by id), their images, the contact data and the festivals running now.
/// </summary>
public class NoticeDatas
{
	/// <summary>
	/// Notice type of a festival event; its tag names the festival.
	/// </summary>
	public const int FestivalType = 1;

	static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);

	/// <summary>
	/// The server's time at launch (UTC+8, NoticeController.TimeZone); the local clock until the
	/// server answers.
	/// </summary>
	public static DateTime ApplicationLaunchTime = DateTime.Now;
	public static ContactData contactData = new ContactData();
	public static List<NoticeData> dataList = new List<NoticeData>();
	public static Dictionary<int, object> msgObjectDict = new Dictionary<int, object>();
	public static bool HaveNewNotice;
	public static bool isLoaded;
	public static bool isOnload;

	static Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

	public static DateTime ApplicationNowTime {
		get { return ApplicationLaunchTime.AddSeconds(Time.realtimeSinceStartup); }
	}

	public static DateTime GetApplicationDate(long milliSecond)
	{
		return Epoch.AddMilliseconds(milliSecond).AddHours(NoticeController.TimeZone);
	}

	public static long GetApplicationMilliSecond(DateTime date)
	{
		return (long)(date.AddHours(-NoticeController.TimeZone) - Epoch).TotalMilliseconds;
	}

	/// <summary>
	/// The day number of a server date (days since 1970-01-01).
	/// </summary>
	public static int DayCount(DateTime date)
	{
		return (int)(date.Date - Epoch).TotalDays;
	}

	/// <summary>
	/// Reads the notice list: a JSON array of {id,priority,type,noticeTitle,noticeContent,
	/// noticeImage,msg}, msg being an event's own JSON {value:[{Amount,Reward}],text,time,tag}.
	/// Higher priority comes first. Text that is no such list leaves no notices.
	/// </summary>
	public static void MapJson(string json)
	{
		dataList = new List<NoticeData>();
		msgObjectDict = new Dictionary<int, object>();
		try {
			JsonData array = JsonMapper.ToObject(json);
			for (int i = 0; i < array.Count; i++) {
				NoticeData data = JsonMapper.ToObject<NoticeData>(array[i].ToJson());
				if (data.msg != null && data.msg.Trim() != string.Empty) {
					NoticeData_Steps steps = JsonMapper.ToObject<NoticeData_Steps>(data.msg);
					steps.id = data.id;
					steps.priority = data.priority;
					steps.type = data.type;
					steps.noticeTitle = data.noticeTitle;
					steps.noticeContent = data.noticeContent;
					steps.noticeImage = data.noticeImage;
					steps.msg = data.msg;
					data = steps;
				}
				dataList.Add(data);
				msgObjectDict[data.id] = data;
			}
		} catch (JsonException) {
		} catch (InvalidOperationException) {
		}
		dataList = dataList.OrderByDescending(d => d.priority).ToList();
		PackageDatas.SetFestivalTimes();
	}

	public static void SetTexture(string imgName, Texture texture)
	{
		textures[imgName] = texture;
	}

	public static Texture GetTexture(string imgName)
	{
		Texture texture;
		textures.TryGetValue(imgName, out texture);
		return texture;
	}

	/// <summary>
	/// Festival events of the list, running or not.
	/// </summary>
	public static List<NoticeData_Steps> GetFestivals()
	{
		List<NoticeData_Steps> list = new List<NoticeData_Steps>();
		foreach (NoticeData data in dataList) {
			NoticeData_Steps steps = data as NoticeData_Steps;
			if (steps != null && steps.type == FestivalType) {
				list.Add(steps);
			}
		}
		return list;
	}

	/// <summary>
	/// Tags of the festivals running now.
	/// </summary>
	public static List<string> GetFestivalPackageNames()
	{
		List<string> names = new List<string>();
		long now = GetApplicationMilliSecond(ApplicationNowTime);
		foreach (NoticeData_Steps steps in GetFestivals()) {
			if (now >= long.Parse(steps.StartTime) && now <= long.Parse(steps.EndTime)) {
				names.Add(steps.tag);
			}
		}
		return names;
	}

	/// <summary>
	/// The package sold for the festival of this tag, -1 for none.
	/// </summary>
	public static int GetFestivalPackageIndex(string tag)
	{
		foreach (PackageData data in PackageDatas.alllist) {
			if (data.dependOnFestival && data.festival == tag) {
				return data.packageIndex;
			}
		}
		return -1;
	}
}
