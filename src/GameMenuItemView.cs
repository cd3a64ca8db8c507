/*
 * Shows one usable item slot with its icon, name label and remaining count, plus a radial grey
 * overlay while the item cools down. OnClick refuses during cooldown and otherwise hands the click
 * to clickDelegate. Use spends one unit, applies the item's effect, starts the same cooldown on
 * both slots of the game controller, and refreshes the count. Use relies on SetItemName having
 * stored itemName first.
 */
using UnityEngine;

public class GameMenuItemView : MonoBehaviour
{
	public UISprite bottomSprite;
	public UISprite itemSprite;
	public UISprite nameSprite;
	public UILabel numLabel;
	
	private UISprite bottomOverlaySprite;
	private UISprite itemOverlaySprite;
	
	[HideInInspector]
	public string itemName=string.Empty;
	[HideInInspector]
	public float cooldownTime=1f;
	float timer=0;
	bool isCooling=false;
	
	/// <summary>
	/// Static, so the refusal messages from every slot share one throttle of talkInterval seconds.
	/// </summary>
	private static float lastTalkTime=0;
	const float talkInterval=1;
	
	public void SetItemName(string name)
	{
		// A null or empty name hides the slot instead of loading item data.
		if(name==null || name.Equals(string.Empty))
		{
			gameObject.SetActive(false);
			return;
		}
		
		ProfileItemData item=ProfileItemConfigs.GetItemData(name);
		
		itemName=item.name;
		itemSprite.spriteName="gamemenu_"+item.name;
		numLabel.text=item.countSafe.Value+string.Empty;
		
		itemSprite.MakePixelPerfect();
		
		nameSprite.spriteName="gamemenu_label_"+item.name;
		nameSprite.MakePixelPerfect();
	}
	
	void Update()
	{
		if(isCooling)
		{
			// Unscaled time keeps the cooldown running whatever Time.timeScale is. With a cooldown
			// of 20, a timer of 5 leaves the overlay 0.75 full.
			timer+=Time.unscaledDeltaTime;
			if(timer>=cooldownTime)
			{
				isCooling=false;
				bottomOverlaySprite.gameObject.SetActive(false);
				itemOverlaySprite.gameObject.SetActive(false);
			}
			else
			{
				float t=timer/cooldownTime;
				bottomOverlaySprite.fillAmount=1-t;
				itemOverlaySprite.fillAmount=1-t;
			}
		}
	}
	
	public void Use()
	{
		float cd=3;
		
		ProfileItemData item=ProfileItemConfigs.GetItemData(itemName);
		
		if(item.countSafe.Value<=0)
		{
			if(Time.realtimeSinceStartup-lastTalkTime>=talkInterval)
			{
				GameMenu.INSTANCE.talkController.Talk("没有"+WordResources.GetWord(item.desc,"English")+"了.");
				lastTalkTime=Time.realtimeSinceStartup;
			}
			return;
		}
		
		// The count is lowered and saved before the effect runs.
		item.countSafe.Value--;
		
		Profile.UpdateItem(itemName);
		
		// Names not listed here still spend the item and keep the default 3-second cooldown.
		switch(itemName)
		{
		case "inject":
			HeroController.INSTANCE.weaponController.InjectClick();
			cd=20f;
			break;
		case "bullet":
			HeroController.INSTANCE.weaponController.DoubleDmgClick();
			cd=16f;
			break;
		case "grenade":
			Transform gunCamera=GameCameraController.INSTANCE.gunCamera.transform;
			GameGrenadeNormal.Throw(gunCamera.position,gunCamera.forward);
			GameMenu.INSTANCE.talkController.Talk("尝一尝热乎的手榴弹");
			cd=3;
			break;
		case "ammobox":
			HeroController.INSTANCE.weaponController.AddAmmoBox();
			cd=22;
			break;
		case "bloodbox":
			// Heals 50, capped at 100.
			HeroController.INSTANCE.hp+=50;
			if(HeroController.INSTANCE.hp>100)
			{
				HeroController.INSTANCE.hp=100;
			}
			GameItemBloodBoxEffect.Show();
			cd=5;
			break;
		}
		

		// Both slots cool down together, so using one item locks the other as well.
		GameMenu.INSTANCE.gameController.item1View.CoolDown(cd);
		GameMenu.INSTANCE.gameController.item2View.CoolDown(cd);

		Profile.itemUseCount.Value++;
		
		// Reloads the item so the label shows the new count.
		SetItemName(itemName);
		
		ProfileStgData stgData=ProfileStgData.GetStgData(ProfileStgData.selectedCurrentBlock);
		// The value is built by string concatenation, not addition: block 2 and mission 3 give
		// "200" followed by "3", which reads "2003".
		RecordUtil.recordEvent("Use_Item_"+itemName,""+(ProfileStgData.selectedCurrentBlock*100)+stgData.mainMissionIndex);
	}

	
	
	public void CoolDown(float cd)
	{
		timer=0;
		isCooling=true;
		cooldownTime=cd;
		
		// Overlays are cloned from the base sprites only once. Each is tinted grey, set to radial
		// fill and drawn one depth above the sprite it covers.
		if(bottomOverlaySprite==null)
		{
			bottomOverlaySprite=(Instantiate(bottomSprite.transform) as Transform).GetComponent<UISprite>();
			bottomOverlaySprite.transform.parent=bottomSprite.transform.parent;
			bottomOverlaySprite.transform.localPosition=bottomSprite.transform.localPosition;
			bottomOverlaySprite.transform.localScale=bottomSprite.transform.localScale;
			bottomOverlaySprite.color=new Color(0.4f,0.4f,0.4f);
			
			bottomOverlaySprite.type=UISprite.Type.Filled;
			bottomOverlaySprite.fillDirection=UISprite.FillDirection.Radial360;
			bottomOverlaySprite.depth=bottomSprite.depth+1;
		}
		if(itemOverlaySprite==null)
		{
			itemOverlaySprite=(Instantiate(itemSprite.transform) as Transform).GetComponent<UISprite>();
			itemOverlaySprite.transform.parent=itemSprite.transform.parent;
			itemOverlaySprite.transform.localPosition=itemSprite.transform.localPosition;
			itemOverlaySprite.transform.localScale=itemSprite.transform.localScale;
			itemOverlaySprite.color=new Color(0.6f,0.6f,0.6f);
			
			itemOverlaySprite.type=UISprite.Type.Filled;
			itemOverlaySprite.fillDirection=UISprite.FillDirection.Radial360;
			itemOverlaySprite.depth=itemSprite.depth+1;
		}
		
		bottomOverlaySprite.gameObject.SetActive(true);
		bottomOverlaySprite.fillAmount=1;
		
		itemOverlaySprite.gameObject.SetActive(true);
		itemOverlaySprite.fillAmount=1;
	}
	
	public System.Action<GameMenuItemView> clickDelegate;
	
	public void OnClick()
	{
		if(isCooling)
		{
			if(Time.realtimeSinceStartup-lastTalkTime>=talkInterval)
			{
				GameMenu.INSTANCE.talkController.Talk("现在还不能使用");
				lastTalkTime=Time.realtimeSinceStartup;
			}
			return;
		}
		
		// The slot never calls Use itself; the delegate decides what a click does.
		if(clickDelegate!=null)
		{
			clickDelegate(this);
		}
	}
}
