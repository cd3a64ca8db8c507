/*
 * Displays one package offer in the shop grid. A regular package is visible only while the shop
 * assigns it data, and shows a countdown when that data has a duration. A gun package is visible
 * only while SaleControl's current sale matches gunIndex and still has time left. Update keeps the
 * countdown current and hides the item when time runs out, and Click opens the sale dialog chosen
 * by the package's name.
 */
using System;
using UnityEngine;

public class MenuShopItemPackage : MonoBehaviour
{
	private const float refreshInterval = 1.0f;
	private const float warningRemain = 2 * 60 * 60f;
	private const float lastSeconds = 48 * 60 * 60f;
	public int index;

	public UILabel titleLabel;
	public UILabel rewardLabel;
	public UILabel timmerLabel;
	public UILabel costLabel;
	public UISprite IconSprite;
	
	public bool isGunPack;
	
	public int gunIndex;

	public string FuckName;
	
	public PackageData data;

	/// <summary>
	/// Finds IconSprite by child name on first use when the field is unassigned, then keeps it.
	/// </summary>
	public UISprite GetIcon() {
		if (IconSprite == null) {
			IconSprite = MeshBakerUtil.GetGameObject(gameObject, "IconSprite").GetComponent<UISprite>();
		}
		return IconSprite;
	}

	public void Set()
	{
		timmerLabel.gameObject.SetActive(false);
		if (!isGunPack)
		{
			gameObject.SetActive(data != null);
			if (data != null)
			{
				if (data.haveDuration)
				{
					timmerLabel.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			// With no current sale, Set leaves visibility unchanged, and Update then hides the
			// item on its next frame.
			if (SaleControl.current != null)
			{
				if (SaleControl.current.saleIndex != gunIndex)
				{
					gameObject.SetActive(false);
				}
				else
				{
					timmerLabel.gameObject.SetActive(true);
					float startSeconds = (float)(NoticeDatas.ApplicationNowTime - SaleControl.packageStartTime).TotalSeconds;
					float rSecondes = SaleControl.current.duration - startSeconds;
					if (rSecondes < 0)
					{
						gameObject.SetActive(false);
					}
					else
					{
						gameObject.SetActive(true);
					}
				}
			}
		}
	}

	private float timer = 0.5f;
	private void Update()
	{
		// Regular timed packages refresh every frame; only gun packs are limited to one refresh
		// per second.
		if (!isGunPack)
		{
			if (data != null)
			{
				if (data.haveDuration)
				{
					RefreshTimer(data.startDateValue, data.duration);
				}
			}
		}
		else
		{
			if (SaleControl.current == null)
			{
				gameObject.SetActive(false);
				Menu.INSTANCE.mShop.packageGrid.repositionNow = true;
				return;
			}
			timer += Time.unscaledDeltaTime;
			if (timer >= refreshInterval)
			{
				timer = 0;
				RefreshTimer(SaleControl.packageStartTime,SaleControl.current.duration);
			}
		}
	}

	private void RefreshTimer(DateTime start, long duration)
	{
		// Remaining time is duration minus the seconds since start, measured on
		// NoticeDatas.ApplicationNowTime. For example, duration 86400 after 80000 s leaves 6400,
		// which is under the 2 h warning, so the label turns red.
		float startSeconds = (float)(NoticeDatas.ApplicationNowTime - start).TotalSeconds;
		float rSecondes = duration - startSeconds;
		if (rSecondes < 0)
		{
			gameObject.SetActive(false);
			Menu.INSTANCE.mShop.packageGrid.Reposition();
		}
		else
		{
			timmerLabel.text = CommonTools.FormatTime((int)rSecondes);
			if (rSecondes <= warningRemain)
			{
				timmerLabel.color = Color.red;
			}
			else
			{
				timmerLabel.color = new Color(0.8f, 0.88f, 0.92f);
			}
		}
	}

	public void Click()
	{
		PackageData data = PackageDatas.GetDataByIndex(index);
		// Names outside these cases open nothing but still play the click sound.
		switch(data.name) {
			case "满级AK47礼包":
			case "精英礼包":
			case "地狱犬礼包":
				if (Constants.haveSaleController)
				{
					// With a sale controller, the dialog takes the package's position in
					// MenuPackageSales rather than its index; a negative position only logs an
					// error.
					int i = MenuPackageSales.GetIndexOfPackage(data.packageIndex);
					if (i >= 0)
					{
						Menu.INSTANCE.mPackageSales.Show(i);
					}
					else
					{
						Debug.LogError("Failed");
					}
				}
				else
				{
					Menu.INSTANCE.mPackageSales._index = data.packageIndex;
					Menu.INSTANCE.mPackageSales.Show();
				}
				break;
			case "端午礼包":
			case "中秋礼包":
			case "圣诞礼包":
			case "春节礼包":
			case "节日礼包":
				Menu.INSTANCE.mNormalPackageSales.currentData = data;
				Menu.INSTANCE.mNormalPackageSales.Show();
				break;
			case "每日限购礼包":
				Menu.INSTANCE.mPackageSales._index = PackageDatas.DayOnceIndex;
				Menu.INSTANCE.mPackageSales.Show();
				break;
			case "新人特惠礼包":
			case "特战礼包":
			case "毁灭礼包":
			case "宝箱礼包":
			case "道具礼包":
			case "星痕礼包":
			case "迅猛礼包":
			case "影袭礼包":
			case "满级影袭礼包":
			case "满级特战礼包":
			case "超神礼包":
				Menu.INSTANCE.mPackageSales._index = data.packageIndex;
				Menu.INSTANCE.mPackageSales.Show();
				break;


		}
		AudioManager.INSTANCE.Play("UI/tab");
	}
}
