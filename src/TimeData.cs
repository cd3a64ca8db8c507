using System;

public class TimeData {
	public static DateTime ApplicationNowTime;
	public static bool isTimeSet = false;
}
