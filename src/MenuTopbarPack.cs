/*
 * Plays the tab sound on a pack click, then opens the current sale's package view, or the shop
 * packages when no sale exists.
 */
using UnityEngine;

[LanguageAttribute]
public class MenuTopbarPack : MonoBehaviour
{
	private float refreshInterval = 1f;

	private float lastTime = -1f;

	public void PackClick()
	{
		AudioManager.INSTANCE.Play("UI/tab");
		if (SaleControl.current != null)
		{
			Menu.INSTANCE.mPackageSales.Show(SaleControl.current.saleIndex);
		}
		else
		{
			Menu.INSTANCE.mShop.ShowPackage();
		}
	}
}
