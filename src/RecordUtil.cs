/// <summary>
/// Game events go to the Java side's recorder as "RECORD,event,label".
/// </summary>
public class RecordUtil {
	public static void recordEvent(string eventId, string label)
	{
		ActivityMessage.INSTANCE.SendRecordRequest(eventId + "," + label, null, null, null, null);
	}
}
