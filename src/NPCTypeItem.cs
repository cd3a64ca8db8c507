/// <summary>
/// An NPC type: its id and name.
/// </summary>
public class NPCTypeItem
{
	public int type;
	public string name;
}
