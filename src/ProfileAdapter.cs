using System.Collections.Generic;
using LitJson;

/// <summary>
/// A snapshot of the profile's main values (who, balances, progress, guns, items), taken when it is
/// made, as JSON.
/// </summary>
public class ProfileAdapter {
	public string userID = Profile.userID;
	public string userDeviceName = Profile.userDeviceName;
	public string userName = Profile.userName;
	public int gold = Profile.Gold;
	public int cash = Profile.Cash;
	public int exp = Profile.Exp;
	public int currentBlock = ProfileStgData.currentBlock;
	public string[] ownedGuns = ProfileGunConfigs.OwnedArray;
	public Dictionary<string, int> items = new Dictionary<string, int>();

	public ProfileAdapter()
	{
		foreach (string name in ProfileItemConfigs.GetItemNameArray(false))
		{
			items[name] = ProfileItemConfigs.GetItemData(name).countSafe.Value;
		}
	}

	public string ToJsonString()
	{
		return JsonMapper.ToJson(this);
	}
}
