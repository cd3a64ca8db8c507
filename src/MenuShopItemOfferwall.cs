/*
 * Holds a shop entry index; its click handler takes no action.
 */
using UnityEngine;

public class MenuShopItemOfferwall : MonoBehaviour
{
	public int index;
	
	public void Click()
	{
	}
}
