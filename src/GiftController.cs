using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gift and activation codes: the game server answers a code with the number of what it gives
/// (a pack of GiftItem, or another index such as the activation's), or refuses it.
/// </summary>
public class GiftController : MonoBehaviour
{
	public static GiftController INSTANCE;

	/// <summary>
	/// Told whether the last request succeeded, and the index the server gave (-1 on a refusal).
	/// </summary>
	public Action<bool, int> EndAct;

	private Dictionary<int, GiftItem> items = GiftItem.GenerateItems();

	void Awake()
	{
		// One for the whole game: it lives across scene loads.
		if (INSTANCE == null)
		{
			INSTANCE = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Asks the player for a code through the device's input box and redeems it.
	/// </summary>
	public void Show()
	{
		EndAct = null;
		AndroidInputNameBox.Show(string.Empty, "礼包兑换", "请输入兑换码", delegate(AndroidInputNameBox inputbox)
		{
			string code = inputbox.text.Trim();
			if (code.Length > 0)
			{
				RequestGift(code);
			}
		});
	}

	public void RequestGift(string code)
	{
		WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "i?k=gift&para=" + Uri.EscapeDataString(code) + "_" + Profile.userID + IabController.URLAddString(), RequestEnd, RequestFailed);
	}

	private void RequestEnd(WebTextRequest request)
	{
		int index;
		if (!int.TryParse(request.text.Trim(), out index))
		{
			RequestFailed(request);
			return;
		}
		GiftItem item;
		if (items.TryGetValue(index, out item))
		{
			item.Reward();
		}
		if (EndAct != null)
		{
			EndAct(true, index);
		}
	}

	private void RequestFailed(WebTextRequest request)
	{
		Toast.Show("兑换码无效", 2);
		if (EndAct != null)
		{
			EndAct(false, -1);
		}
	}
}
