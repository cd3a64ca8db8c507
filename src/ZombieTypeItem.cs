/// <summary>
/// A zombie type: its prefab name (Resources "Zombie/" + name) and base stats.
/// </summary>
public class ZombieTypeItem
{
	public int type;
	public string name;
	public float baseHp;
	public float baseDmg;
	public float attackStartInterval;
	public float attackInterval;
}
