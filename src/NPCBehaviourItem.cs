/// <summary>
/// An NPC behaviour: its id and name.
/// </summary>
public class NPCBehaviourItem
{
	public int behaviour;
	public string name;
}
