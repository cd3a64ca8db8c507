/*
 * Shows one cash or gold offer. Set hides the item when its data is missing or force-hidden, and
 * otherwise shows any bonus amount. Click routes to the shop's cash or gold purchase according to
 * type. For gem packs on sale, Update refreshes a 48-hour countdown once a second.
 */
using System;
using UnityEngine;

[Language]
public class MenuShopItemCommon : MonoBehaviour
{
	private const float refreshInterval = 1.0f;
	private const float warningRemain = 2 * 60 * 60f;
	private const float lastSeconds = 48 * 60 * 60f;

	public int index;
	public int type;
	private int count;

	public GameObject addObj;

	public UISprite des;

	public UILabel addLabel;
	
	public UILabel infoLabel;

	public UISprite recommend;

	public bool isGemPack = false;

	private bool isOnSale;

	public bool IsThirdPartPay = true;

	public void Set(CurrencyData cdata)
	{
		if (cdata == null)
		{
			gameObject.SetActive(false);
			return;
		}
		if (cdata.isForceHide)
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);
		count = cdata.amount;

		// Type 0 marks cash and labels bonuses with c; any other type uses g. For example,
		// amountAdd 50 on a cash item shows +50c.
		string currency  = type == 0 ? "c" : "g";

		addObj.SetActive(false);
		isOnSale = false;

		if (cdata.amountAdd > 0)
		{
			addObj.SetActive(true);
			infoLabel.gameObject.SetActive(true);
			recommend.gameObject.SetActive(false);
			des.gameObject.SetActive(false);
			infoLabel.text = "加送";
			addLabel.text = "+" + cdata.amountAdd + currency;
		}
		else
		{
			addObj.SetActive(false);
			infoLabel.gameObject.SetActive(false);
			recommend.gameObject.SetActive(false);
			des.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Starts at 0.5, so the first refresh comes after half a second rather than after a full
	/// interval.
	/// </summary>
	private float timer = 0.5f;
	private void Update()
	{
		if (!isGemPack)
		{
			return;
		}
		if (!isOnSale)
		{
			return;
		}
		timer += Time.unscaledDeltaTime;
		if (timer >= refreshInterval)
		{
			timer = 0;
			RefreshTimer();
		}
	}

	private void RefreshTimer()
	{
		// Remaining time is 48 h minus the time since Profile.gem_start_time, floored at 0. For
		// example, a sale started 47 h ago leaves 3600 s, which is inside the 2 h warning, so the
		// label turns red.
		float startSeconds = (float)(DateTime.Now - Profile.gem_start_time).TotalSeconds;
		float rSeconds = lastSeconds - startSeconds;
		rSeconds = Mathf.Max(0, rSeconds);
		infoLabel.text = "截止时间" + CommonTools.FormatTime((int)rSeconds);
		if (rSeconds <= warningRemain)
		{
			infoLabel.color = Color.red;
		}
		else
		{
			infoLabel.color = new Color(0.7f, 0.7f, 0.7f);
		}
	}
	
	public void Click()
	{
		if (type == 0)
		{
			Menu.INSTANCE.mShop.CashClick(index);
		}
		else
		{
			Menu.INSTANCE.mShop.GoldClick(index);
		}
		AudioManager.INSTANCE.Play("UI/tab");
	}

	public void Click1()
	{
	}
}
