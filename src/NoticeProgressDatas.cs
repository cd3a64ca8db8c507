using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's state in each event of the notice list (festival, top-up and spending events):
/// its window and which reward steps are claimed. Kept as JSON through CEncryptTool.
/// </summary>
public class NoticeProgressDatas
{
	const string SaveKey = "NoticeProgressDatas";

	static NoticeProgressDatas _instance;
	public static NoticeProgressDatas INSTANCE {
		get {
			if (_instance == null) {
				_instance = new NoticeProgressDatas();
				_instance.list = JsonMapper.ToObject<List<NoticeProgressData>>(CEncryptTool.GetString(SaveKey, string.Empty)) ?? _instance.list;
			}
			return _instance;
		}
	}

	List<NoticeProgressData> list = new List<NoticeProgressData>();

	/// <summary>
	/// After the notice list is read (success) or kept from the cache: each event gets its state
	/// and its countdown (TickCounter.map by notice id); on success an event no longer listed is
	/// removed (NoticeProgressData.OnNoticeProgressRemove).
	/// </summary>
	public void OnWebNoticeGot(bool success)
	{
		List<NoticeProgressData> events = new List<NoticeProgressData>();
		foreach (NoticeData notice in NoticeDatas.dataList) {
			NoticeData_Steps steps = notice as NoticeData_Steps;
			if (steps == null || !steps.time.Contains("_")) {
				continue;
			}
			NoticeProgressData data = Get(steps.id);
			if (data == null) {
				data = new NoticeProgressData();
				data.noticeID = steps.id;
				data.recieved = new int[steps.value.Length];
			}
			if (data.recieved.Length < steps.value.Length) {
				Array.Resize(ref data.recieved, steps.value.Length);
			}
			data.noticeType = steps.type;
			data.tag = steps.tag;
			data.startTime = steps.StartTime;
			data.endTime = steps.EndTime;
			events.Add(data);
			TickCounter counter;
			if (TickCounter.map.TryGetValue(data.noticeID + string.Empty, out counter) && counter != null) {
				UnityEngine.Object.Destroy(counter.gameObject);
			}
			TickCounter.Create(data.noticeID + string.Empty, data.tag, data.startTime, data.endTime);
		}
		if (success) {
			foreach (NoticeProgressData data in list) {
				if (!events.Contains(data)) {
					data.OnNoticeProgressRemove();
				}
			}
			list = events;
		} else {
			foreach (NoticeProgressData data in events) {
				if (!list.Contains(data)) {
					list.Add(data);
				}
			}
		}
		Save();
	}

	public NoticeProgressData Get(int noticeID)
	{
		foreach (NoticeProgressData data in list) {
			if (data.noticeID == noticeID) {
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// The event of this notice type running now, or null.
	/// </summary>
	public NoticeProgressData GetRunning(int noticeType)
	{
		long now = NoticeDatas.GetApplicationMilliSecond(NoticeDatas.ApplicationNowTime);
		foreach (NoticeProgressData data in list) {
			if (data.noticeType == noticeType && now >= long.Parse(data.startTime) && now <= long.Parse(data.endTime)) {
				return data;
			}
		}
		return null;
	}

	public void Save()
	{
		CEncryptTool.SetString(SaveKey, JsonMapper.ToJson(list));
		CEncryptTool.Save();
	}
}
