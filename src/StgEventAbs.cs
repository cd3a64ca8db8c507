using System.Collections.Generic;
using System.Xml;

/// <summary>
/// A stage event: its kind, whether the stage waits for it, its delay, and its XML form. The conversation
/// members let the stage editor edit an event's lines.
/// </summary>
public abstract class StgEventAbs
{
	public StgEventType type;
	public bool isBlock;
	public float delay;

	public abstract XmlElement ToXmlElement(XmlDocument xmlDoc);

	public abstract List<string> ConversationContents { get; set; }

	public abstract string ConversationContent(int index);

	public abstract int ConversationCount { get; }

	public abstract void ConversationAdd(string content);

	public abstract void ConversationAdd(string content, int index);

	public abstract void ConversationRemove(int index);
}
