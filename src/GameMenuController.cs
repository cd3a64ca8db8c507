using UnityEngine;

/// <summary>
/// The item buttons of the mission: the two items the mission was started with.
/// </summary>
public class GameMenuController : MonoBehaviour
{
	public static string item1Name = string.Empty;
	public static string item2Name = string.Empty;

	public GameMenuItemView item1View;
	public GameMenuItemView item2View;

	/// <summary>
	/// Off while an attack stuns the player or once the mission is over.
	/// </summary>
	public bool canControl = true;

	void Start()
	{
		item1View.clickDelegate = ItemClick;
		item2View.clickDelegate = ItemClick;
		item1View.SetItemName(item1Name);
		item2View.SetItemName(item2Name);
	}

	void ItemClick(GameMenuItemView view)
	{
		if (canControl)
		{
			view.Use();
		}
	}
}
