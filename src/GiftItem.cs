/*
 * Holds a fixed table of gift bundles keyed by negative type codes, each carrying a reward string
 * that Reward hands unchanged to the reward message box. GenerateItems builds a new dictionary of
 * fourteen bundles on every call, so callers do not share one instance.
 */
using System.Collections.Generic;

public class GiftItem
{
	public int type;
	public string reward;
	
	public GiftItem(int type, string reward)
	{
		this.type = type;
		this.reward = reward;
	}
	
	public void Reward()
	{
		MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD,0,0,0,reward);
	}
	
	/// <summary>
	/// Dictionary.Add throws on a repeated key, so every type passed here must be distinct; the
	/// keys run from -1 down to -14.
	/// </summary>
	public static Dictionary<int,GiftItem> GenerateItems()
	{
		Dictionary<int,GiftItem> res = new Dictionary<int,GiftItem>();
		
		// Reward strings are semicolon-separated "name,count" pairs; for example, item3 lists cash
		// 5000 and boxcopper 3.
		GiftItem item1 = new GiftItem(-1,"bloodbox,1;ammobox,1;boxcopper,1");
		GiftItem item2 = new GiftItem(-2,"energypacks,3;energypackb,1;inject,1;bullet,1");
		GiftItem item3 = new GiftItem(-3,"cash,5000;boxcopper,3");
		GiftItem item4 = new GiftItem(-4,"bloodbox,1;energypacks,3");
		GiftItem item5 = new GiftItem(-5,"gold,50;cash,5000;bullet,1;bloodbox,1");
		GiftItem item6 = new GiftItem(-6,"energypacks,5;energypackb,1");
		GiftItem item7 = new GiftItem(-7,"gold,150;cash,5000;grenade,1;bullet,1;inject,1;bloodbox,1;ammobox,1");
		GiftItem item8 = new GiftItem(-8,"bullet,2;ammobox,2");
		GiftItem item9 = new GiftItem(-9,"gold,200;cash,15000;boxcopper,3");
		GiftItem item10 = new GiftItem(-10,"cash,5000;boxcopper,1");
		GiftItem item11 = new GiftItem(-11,"cash,5000;boxcopper,1;grenade,1");
		GiftItem item12 = new GiftItem(-12,"energypacks,2;cash,6000");
		GiftItem item13 = new GiftItem(-13,"energypackb,3;energypacks,8");
		GiftItem item14 = new GiftItem(-14,"cash,10000;grenade,1;bullet,1;inject,1;bloodbox,1;ammobox,1");

		res.Add(item1.type,item1);
		res.Add(item2.type,item2);
		res.Add(item3.type,item3);
		res.Add(item4.type,item4);
		res.Add(item5.type,item5);
		res.Add(item6.type,item6);
		res.Add(item7.type,item7);
		res.Add(item8.type,item8);
		res.Add(item9.type,item9);
		res.Add(item10.type,item10);
		res.Add(item11.type,item11);
		res.Add(item12.type,item12);
		res.Add(item13.type,item13);
		res.Add(item14.type,item14);
		
		return res;
	}
}
