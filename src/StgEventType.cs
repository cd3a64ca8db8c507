/// <summary>
/// The kinds of stage event; the value is the Type attribute of the event's XML element.
/// </summary>
public enum StgEventType
{
	Conversation = 0,
}
