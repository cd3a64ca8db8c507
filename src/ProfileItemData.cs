/// <summary>
/// An item: its name, place in the item table, gem cost, owned count, daily buy and use limits (0 =
/// none) and the word ids of its title and description.
/// </summary>
public class ProfileItemData {
	public string name;
	public int index;
	public SafeInt costInt = new SafeInt(0);
	public SafeInt countSafe = new SafeInt(0);
	public int dailyBuyCount;
	public int dailyUseCount;
	public string desc;
	public string intro;
}
