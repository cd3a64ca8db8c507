/*
 * Shows a reward popup built from a text message and credits each reward to the player profile as
 * it is displayed. SetReward splits the message into type and value pairs, fills a pool of item
 * widgets, and calls Reward for each item whose own SetReward accepts its pair. Reward updates the
 * profile, plays feedback and saves. OKClick closes the popup through MessageBox.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxReward : MonoBehaviour
{
	public UIPanel panel;
    public TweenUIPanel panelTweener;
	public UIGrid grid;
	public Transform itemSampleTrans;
	/// <summary>
	/// Pool of item widgets cloned from itemSampleTrans; it only grows, and surplus items are
	/// hidden on later calls.
	/// </summary>
	private List<MenuMissionActRewardItem> itemList = new List<MenuMissionActRewardItem>();
	
	public void SetReward(string msg)
	{
		this.gameObject.SetActive(true);

        panelTweener.Play( true );

        // Sets the panel's x and its clip range's x back to 0, so the list starts from its left
        // edge each time the popup opens.
        Vector3 v = panel.transform.localPosition;
        Vector4 v4 = panel.clipRange;
        v.x = 0;
        v4.x = 0;
        panel.transform.localPosition = v;
        panel.clipRange = v4;
		
		int index = 0;
		
		// The message holds "type,value" pairs separated by semicolons: "cash,500;gold,20" gives
		// types cash and gold with values 500 and 20. An entry with no comma makes itemInfo[1]
		// throw, and both strings for that entry become empty.
		string[] entries = msg.Split(';');
		int len = entries.Length;
		
		string[] type = new string[entries.Length];
        string[] info = new string[entries.Length];
        for( int i=0; i<len; i++)
		{
			string[] itemInfo = entries[i].Split(',');
			try
			{
                type[i] = itemInfo[0];
                info[i] = itemInfo[1];
			}
			catch(Exception)
			{
				type[i] = string.Empty;
                info[i] = string.Empty;
			}
		}
		
		
		if(itemList.Count < len)
		{
			int gap = len - itemList.Count;
			for(int i=0; i<gap; i++)
			{
				Transform newItem = Instantiate(itemSampleTrans) as Transform;
				
				newItem.parent = grid.transform;
				newItem.localPosition = new Vector3(0, 0, 0);
				newItem.localEulerAngles = new Vector3(0, 0, 0);
				newItem.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				
				itemList.Add(newItem.GetComponent<MenuMissionActRewardItem>());
			}
		}
		
		// With 2 entries and 3 pooled items, items 0 and 1 are shown and named 10000 and 10001,
		// and item 2 is hidden.
		for(int i=0; i<itemList.Count; i++)
		{
			if(i<type.Length && i<info.Length)
			{
				itemList[i].gameObject.SetActive(true);
				
				itemList[i].name = (10000+index).ToString();
                // The reward is credited only when the widget accepts the pair, so every SetReward
                // call credits its accepted entries again.
                if (itemList[i].SetReward(type[i], info[i])) { Reward(type[i], info[i]); }
				++index;
			}
			else
			{
				itemList[i].gameObject.SetActive(false);
			}
		}
		
		grid.repositionNow = true;
	}


    #region Reward

    /// <summary>
    /// The type is lower-cased for the switch, its upper-cased form serves as the gun name, and
    /// info is the count. A count that does not parse as an integer becomes 0. An unknown type
    /// changes nothing but still saves and refreshes.
    /// </summary>
    private void Reward(string type, string info)
    {
        type = type.ToLower();
        string gunName = type.ToUpper();

        int count = 0;
        try
        {
            count = int.Parse(info);
        }
        catch (Exception)
        {

        }

        switch (type)
        {
            case "cash":
                Profile.UpdateCash(count);
                Menu.INSTANCE.mTopbar.RefreshMoney();
                // Integer division gives one coin per 300 cash plus one, capped at 25: 500 gives
                // 2, 0 gives 1, 10000 gives 25.
                int coinCount = Mathf.Min(25, ((count + 300) / 300));
                Menu.INSTANCE.goldEffect.ShowGoldFall(coinCount);
                break;
            case "gold":
                Profile.UpdateGold(count);
                Menu.INSTANCE.mTopbar.RefreshMoney();
                // Same scheme in steps of 10: 20 gold gives 3 jewels, and 0 gives 1.
                int jewelCount = Mathf.Min(25, ((count + 10) / 10));
                Menu.INSTANCE.goldEffect.ShowJewelFall(jewelCount);
                break;
            case "grenade":
            case "bloodbox":
            case "ammobox":
            case "inject":
            case "bullet":
                ProfileItemConfigs.GetItemData(type).countSafe.Value += count;
                Profile.UpdateItem(type);
                AudioManager.INSTANCE.Play("UI/equip");
                break;
            case "boxcopper":
            case "boxsilver":
            case "boxgold":
            case "energypacks":
            case "energypackb":
            case "socks":
            case "yuebing":
            case "zongzi":
            case "hongbao":
                ProfileItemConfigs.GetItemData(type).countSafe.Value += count;
                Profile.UpdateItem(type);
                AudioManager.INSTANCE.Play("UI/boxget");
                break;
            case "texture":
                // Here info is a gun name, used exactly as given, and 4 is ORed into its
                // textureState, leaving the other bits as they were.
                ProfileGunData textureGunData = ProfileGunData.GetGunData(info);
                textureGunData.textureState |= 4;
                Profile.UpdateGun(info);
                AudioManager.INSTANCE.Play("UI/equip");
                break;
            case "de":
            case "cz75":
            case "mp5":
            case "ak47":
            case "ump45":
            case "m4a1":
            case "pp19":
            case "scar":
            case "m3":
            case "xm1014":
            case "em":
            case "awm":
            case "m200":
            case "msr":
                ProfileGunData gunData = ProfileGunData.GetGunData(gunName);
                gunData.isOwned = true;
                Profile.UpdateGun(gunName);
                AudioManager.INSTANCE.Play("UI/equip");
                break;
        }

        CEncryptTool.Save();
        Menu.INSTANCE.mTopbar.RefreshMoney();
    }

    /// <summary>
    /// Stores gunName in Gun1Name or Gun2Name. If a slot is empty (type Error), slot 1 is filled
    /// when it is empty, otherwise slot 2. If both are filled, a gun matching both slot types
    /// replaces the lower-scoring one, with ties or missing data going to slot 2. A gun matching
    /// only slot 1 replaces slot 1, and any other gun replaces slot 2.
    /// </summary>
    private void EquipWeapon(string gunName)
    {
        GunType gunType = (GunType)ProfileGunConfigs.GetGunType(gunName);
        GunType gun1Type = (GunType)ProfileGunConfigs.GetGunType(Profile.Gun1Name);
        GunType gun2Type = (GunType)ProfileGunConfigs.GetGunType(Profile.Gun2Name);

        bool equipLeft = true;

        if (gun1Type == GunType.Error || gun2Type == GunType.Error) //有武器为空
        {
            Debug.Log("0");
            equipLeft = gun1Type == GunType.Error;//若装备栏1为空，则装备左枪
        }
        else //两把枪都有
        {
            bool isSameAs1 = isSameType(gunType, gun1Type);
            bool isSameAs2 = isSameType(gunType, gun2Type);

            if (isSameAs1 && isSameAs2) //新枪和装备栏重复
            {
                Debug.Log("1");
                ProfileGunData gun1Data = ProfileGunData.GetGunData(Profile.Gun1Name);
                ProfileGunData gun2Data = ProfileGunData.GetGunData(Profile.Gun2Name);
                if (gun1Data != null && gun2Data != null)
                {
                    equipLeft = ProfileGunData.GetScore(Profile.Gun1Name) < ProfileGunData.GetScore(Profile.Gun2Name); //战斗力弱的枪被装备栏强的枪能力覆盖
                    Debug.Log("2");
                }
                else //数据错误，默认装备右枪
                {
                    Debug.Log("3");
                    equipLeft = false;
                }
            }
            else if (isSameAs1) //新枪和装备栏1重复，覆盖装备栏1
            {
                Debug.Log("4");
                equipLeft = true;
            }
            else //新枪和装备栏2重复，覆盖装备栏2
            {
                Debug.Log("5");
                equipLeft = false;
            }
        }

        if (equipLeft)
        {
            Debug.Log("Equip1:" + gunName);
            Profile.Gun1Name = gunName;
        }
        else
        {
            Debug.Log("Equip2:" + gunName);
            Profile.Gun2Name = gunName;
        }

        Profile.UpdateEqiupment();
    }

    private bool isSameType(GunType t1, GunType t2)
    {
        bool isSniper1 = t1 == GunType.Sniper;
        bool isSniper2 = t2 == GunType.Sniper;
        return t1 == t2;
    }


    #endregion

	/// <summary>
	/// Closes through MessageBox, then plays the panel tween backwards.
	/// </summary>
	public void OKClick()
	{
		MessageBox.INSTANCE.OKClick();
		
        panelTweener.Play(false);

		AudioManager.INSTANCE.Play("UI/button2");
	}
}
