/// <summary>
/// A notice whose msg describes an event: its reward steps, its window "startMs_endMs" and its tag
/// (the festival of a festival event).
/// </summary>
public class NoticeData_Steps : NoticeData
{
	public class StepValue
	{
		public string Amount = string.Empty;
		public string Reward = string.Empty;
	}

	public StepValue[] value = new StepValue[0];
	public string time = string.Empty;
	public string tag = string.Empty;

	public string StartTime {
		get { return time.Split('_')[0]; }
	}

	public string EndTime {
		get { return time.Split('_')[1]; }
	}
}
