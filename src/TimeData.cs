using System;

/// <summary>
/// The server's clock as NoticeDatas keeps it; isTimeSet once the server has answered the time.
/// </summary>
public class TimeData {
	public static DateTime ApplicationNowTime {
		get { return NoticeDatas.ApplicationNowTime; }
	}
	public static bool isTimeSet = false;
}
