using System;
using UnityEngine;

/// <summary>
/// The store: a purchase goes to the device through ActivityMessage (or the payment method picker
/// when the build takes third-party payments); when the device reports it paid, ConsumeEnd credits
/// what was bought and runs purchaseSuccessAct.
/// </summary>
public class IabController : MonoBehaviour
{
	const float MonthCardPrice = 30f;
	const string SkuHead = "zf3d_buy_";

	public static IabController INSTANCE;
	public static Action purchaseSuccessAct;
	/// <summary>
	/// The price actually charged when a sale changes it; 0 charges the list price.
	/// </summary>
	public static float saleAmount;

	void Awake()
	{
		if (INSTANCE == null) {
			INSTANCE = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// What every request to the game server adds to its query: the version code.
	/// </summary>
	public static string URLAddString()
	{
		return "&v=" + Constants.gameVersionCode;
	}

	/// <summary>
	/// kind: "cash" (coins, CurrencyDatas' gold list), "gold" (gems), "package" or "monthcard".
	/// </summary>
	public static void Purchase(string kind, int index)
	{
		string sku = GetSku(kind, index);
		if (ChinaConfigure.HaveThirdPartPay) {
			Menu.INSTANCE.mSelectBuy.CheckAndShow((decimal)GetPrice(kind, index), sku);
		} else {
			ActivityMessage.INSTANCE.SendPurchaseRequest(sku, index);
		}
	}

	static string GetSku(string kind, int index)
	{
		switch (kind) {
		case "cash":
			return SkuHead + "gold_" + index;
		case "gold":
			return SkuHead + "gems_" + index;
		default:
			return SkuHead + kind + "_" + index;
		}
	}

	static float GetPrice(string kind, int index)
	{
		switch (kind) {
		case "cash":
			return CurrencyDatas.GetCurrencyPrice(CurrencyType.Gold, index);
		case "gold":
			return CurrencyDatas.GetCurrencyPrice(CurrencyType.Gem, index);
		case "package":
			return PackageDatas.GetDataByIndex(index).price;
		default:
			return MonthCardPrice;
		}
	}

	/// <summary>
	/// The device reports sku paid: the goods are credited (the month card through the server),
	/// the buyer and the payment recorded, and purchaseSuccessAct runs once.
	/// </summary>
	public static void ConsumeEnd(string sku)
	{
		string[] parts = sku.Substring(SkuHead.Length).Split('_');
		string kind = parts[0];
		int index = int.Parse(parts[1]);
		float price;
		string reward = null;
		int packageIndex = -1;
		switch (kind) {
		case "gold":
			CurrencyData coins = CurrencyDatas.GetGoldByIndex(index);
			price = coins.price;
			reward = "cash," + (coins.amount + coins.amountAdd);
			break;
		case "gems":
			CurrencyData gems = CurrencyDatas.GetGemByIndex(index);
			price = gems.price;
			reward = "gold," + (gems.amount + gems.amountAdd);
			if (index == CurrencyData.GEM_98) {
				PurchaseTimesData.INSTANCE().goldItem4++;
			}
			// Gem buyers get the larger energy tank.
			Profile.isUserBuyGold = true;
			Profile.EnergyMax = 10;
			break;
		case "package":
			PackageData data = PackageDatas.GetDataByIndex(index);
			price = data.price;
			reward = data.rewardString;
			packageIndex = index;
			break;
		default:
			price = MonthCardPrice;
			MonthCardController.INSTANCE.buyCardFromServer();
			break;
		}
		if (saleAmount > 0) {
			price = saleAmount;
		}
		Profile.isUserBuy = true;
		Profile.UpdateBase();
		PurchaseTimesData.INSTANCE().AddPurchase(price, packageIndex);
		MoneyRecords.Recharge(price);
		if (reward != null) {
			MessageBox.INSTANCE.ShowWithMsg(100, 0, 0, 0, reward);
		}
		if (purchaseSuccessAct != null) {
			Action act = purchaseSuccessAct;
			purchaseSuccessAct = null;
			act();
		}
		CEncryptTool.Save();
	}

	/// <summary>
	/// Reports to the game server: an order (or "-1"), its result, a report kind and a message.
	/// </summary>
	public void LogToServer(string order, int result, int kind, string message)
	{
		GameObject g = WebTextRequestPost.Request(WebURLUtil.MAIN_SERVER + "i?k=paylog&para=" + Profile.userID + URLAddString(),
			order + "," + result + "," + kind + "," + message, LogEnd, LogEnd);
		DontDestroyOnLoad(g);
	}

	void LogEnd(WebTextRequestPost req)
	{
		Destroy(req.gameObject);
	}
}
