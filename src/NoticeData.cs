/// <summary>
/// One notice of the server's notice list; msg holds the event's own JSON for event notices.
/// </summary>
public class NoticeData
{
	public int id;
	public int priority;
	public int type;
	public string noticeTitle = string.Empty;
	public string noticeContent = string.Empty;
	public string noticeImage = string.Empty;
	public string msg = string.Empty;
}
