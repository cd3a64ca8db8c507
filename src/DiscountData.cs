using System.Collections.Generic;
using LitJson;

/// <summary>
/// Item discounts from the server's shop_discount text: a JSON object of item name to discount,
/// e.g. {"grenade":0.25}. A discount d divides the price by 1 + d.
/// </summary>
public class DiscountData
{
	private Dictionary<string, float> propsDiscounts = new Dictionary<string, float>();

	public static DiscountData MapJson(string json)
	{
		DiscountData data = new DiscountData();
		JsonData jd = JsonMapper.ToObject(json);
		foreach (string key in jd.Keys)
		{
			data.propsDiscounts[key] = float.Parse(jd[key].ToJson().Trim('"'), System.Globalization.CultureInfo.InvariantCulture);
		}
		return data;
	}

	/// <summary>
	/// Items without an entry have no discount (0).
	/// </summary>
	public float GetPropsDiscount(string itemName)
	{
		float discount;
		if (propsDiscounts.TryGetValue(itemName, out discount))
		{
			return discount;
		}
		return 0f;
	}
}
