/// <summary>
/// A zombie behaviour: the name ZombieBornPool adds its component by, and how it scales the type's hp and damage.
/// </summary>
public class ZombieBehaviourItem
{
	public int behaviour;
	public string name;
	public string describe;
	public float hpAdd;
	public float dmgAdd;
}
