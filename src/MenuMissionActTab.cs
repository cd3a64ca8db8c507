/*
 * Switches a tab between its selected and unselected backgrounds by swapping sprite alphas.
 * Selecting a tab also writes its name into the mission panel's title label.
 */
using UnityEngine;

public class MenuMissionActTab : MonoBehaviour {

	public UISprite bgSprite;		// 选中图片
	public UISprite bgSprite2;		// 未选中图片
	public string tabName;			// tab的名称
	private bool isChecked;			// 标识是否选中
	
	// 设置标签是否选中
	// isChecked: true,表示选中显示当前标签，否则为未选中
	public void SetChecked(bool isChecked){
		this.isChecked = isChecked;
		if(isChecked){
			bgSprite.alpha = 1;
			bgSprite2.alpha = 0;
			// title赋值成当前标签, 这个是更新label的值
			Menu.INSTANCE.mMissionAct.tabTitle.text = tabName;
		}
		else{
			bgSprite.alpha = 0;
			bgSprite2.alpha = 1;
		}
	}
}
