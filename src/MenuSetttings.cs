/*
 * Drives the settings popup. Show fades the panel in and loads every control's state from Profile
 * through Refresh. Each toggle or slider change writes Profile, saves it and calls Refresh again,
 * so the controls mirror the stored values. Hide fades the panel out, and the object is
 * deactivated when the tween calls HideEnd by name. Name edits are filtered, saved locally and
 * then posted to the server while a loader shows.
 */
using UnityEngine;

public class MenuSetttings : MenuAbs
{
	public const int MTag = 1002;
	public override int TAG { get { return MTag; } } 

	public UIPanel panel;
	public TweenUIPanels panelTweener;
	public TweenScale scaleTweener;

	public MenuSettingsCheckBox musicCheck;
	public MenuSettingsCheckBox soundCheck;
	public MenuSettingsCheckBox notifyCheck;
	public MenuSettingsInputBox nameInputBox;
	public MenuSettingsSlider sensitiveSlider;

	public MenuSettingsLanguageItem currentItem;
	
	public MenuSettingsLanguage mLanguage;

	public GameObject giftButton;
	public GameObject addQQs;

	public static bool isShowGiftCode = true;

	private void Awake()
	{
		// Subscribed once at Awake, so slider releases feed SensitiveChange for the object's whole
		// lifetime.
		sensitiveSlider.sliderChangeDelegate += SensitiveChange;
	}

	public void Refresh()
	{
		musicCheck.SetCheck(Profile.musicEnable);
		soundCheck.SetCheck(Profile.soundEnable);
		notifyCheck.SetCheck(Profile.notificationEnable);
		nameInputBox.SetContent(Profile.userName);
		sensitiveSlider.SetValue(Profile.sensitive);
		currentItem.Set(Profile.Language);

		giftButton.SetActive(isShowGiftCode);
		addQQs.SetActive(Profile.isAddQQsShow);
	}
	public override void Show()
	{
		base.Show();
		Menu.SetTouchable(false);
		gameObject.SetActive(true);

		panelTweener.from = 0;
		panelTweener.to = 1;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.2f;
		// The tweener calls ShowEnd by method name on eventReceiver once the 0.2 s fade ends, so
		// renaming ShowEnd breaks that callback.
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);

		scaleTweener.ResetStart();
		scaleTweener.ResetFactor();
		scaleTweener.dampShakTimes = 1.5f;
		scaleTweener.Play(true);

		Refresh();
	}
	
	public override void Hide()
	{
		// Fading from the current alpha rather than from 1 keeps the fade-out smooth if Hide runs
		// before the fade-in has finished.
		panelTweener.from = panel.alpha;
		panelTweener.to = 0;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.15f;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);

		// ReverseTag runs at once, not after the fade, so the menu's current tag changes while the
		// popup is still visible.
		Menu.INSTANCE.ReverseTag();
	}
	
	public void MusicClick()
	{
		Profile.musicEnable = !Profile.musicEnable;
		Profile.UpdateSettings();
		Refresh();
		// Background music starts or stops straight away to match the new flag.
		if (Profile.musicEnable)
		{
			AudioManager.INSTANCE.PlayBG("Bg/menu");
		}
		else
		{
			AudioManager.INSTANCE.StopBG();
		}
		AudioManager.INSTANCE.Play("UI/tab");
	}
	
	public void SoundClick()
	{
		Profile.soundEnable = !Profile.soundEnable;
		Profile.UpdateSettings();
		Refresh();
		AudioManager.INSTANCE.Play("UI/tab");
	}
	
	public void NotificationClick()
	{
		Profile.notificationEnable = !Profile.notificationEnable;
		Profile.UpdateSettings();
		Refresh();
		AudioManager.INSTANCE.Play("UI/tab");
	}
	
	public void EditNameClick()
	{
		AudioManager.INSTANCE.Play("UI/button2");
		AndroidInputNameBox.Show(Profile.userName, "修改名字", "请修改你的用户名,可用(A-Z,a-z)等字符", delegate(AndroidInputNameBox inputbox)
		{
			// An empty name does nothing. A name the word filter rejects shows a toast and changes
			// nothing either.
			if (inputbox.text.Length > 0)
			{
				if (BadWord.ContainBad(inputbox.text))
				{
					Toast.Show("请输入健康词汇", 3);
					return;
				}
				else
				{
					Profile.userName = inputbox.text;
				}
			}
			else
			{
				return;
			}
			// The name is flagged as changed and the base profile is saved before the post, so the
			// local name stays even if the request fails.
			Profile.isUserNameChanged = true;
			Profile.UpdateBase();
			Refresh();

			// Each AddLoader is matched by a RemoveLoader in both the success callback and the
			// failure callback.
			Menu.INSTANCE.mLoadController.AddLoader();
			WebTextRequestPost.Request(WebURLUtil.MAIN_SERVER + "i?k=addPlayer&para=" + Profile.userID + IabController.URLAddString(), Profile.userName, EditNamePostEnd, EditNamePostFailed);

		}, 10);
	}

	private void EditNamePostEnd(WebTextRequestPost textRequest)
	{
		Menu.INSTANCE.mLoadController.RemoveLoader();
	}

	private void EditNamePostFailed(WebTextRequestPost textRequest)
	{
		Menu.INSTANCE.mLoadController.RemoveLoader();
	}
	
	public void SensitiveChange(float percent)
	{
		// Maps the slider's 0..1 fraction back onto 0..2, the inverse of SetValue. For example,
		// 0.25 stores 0.5.
		Profile.sensitive = Mathf.Lerp(0, 2, percent);
		Profile.UpdateSettings();
		Refresh();
	}
	
	public void CloseClick()
	{
		Hide();
		AudioManager.INSTANCE.Play("UI/button2");
	}
	
	public override void BackClick()
	{
		CloseClick();
	}
	
	public void ShowEnd()
	{
		if(showEndDelegate != null)
		{
			showEndDelegate(this);
		}
	}
	
	public void HideEnd()
	{
		gameObject.SetActive(false);
	}

	public void GiftClick()
	{
		GiftController.INSTANCE.Show();
	}

	public void SyncClick()
	{

	}

	public void ClickQQs()
	{
		MessageBox.INSTANCE.Show(MessageBox.TAG_JOIN_QQs, 0, 0, 0);
	}

	public void LanguageClick()
	{
		mLanguage.Show();
		AudioManager.INSTANCE.Play("UI/button2");
	}

	private void ClearClick()
	{
		MessageBox.INSTANCE.ShowWithAction(MessageBox.TAG_CLEAR_CACHE, 0, 0, 0, delegate
		{
			LocomotionResources.Clear();
			AssetBundleStorer.ReleaseAll();
			Caching.CleanCache();
			Toast.Show("下载资源已清除", 2);
		});
	}
	
	private void Update()
	{
		// Escape is ignored while touch is disabled or during the tutorial. An open message box
		// takes the key before the popup itself closes.
		if ((Input.GetKeyDown(KeyCode.Escape)) && Menu.isTouchable && !Constants.isTutorial)
		{
			if (Menu.INSTANCE.currentMenuTag == TAG)
			{
				if (MessageBox.INSTANCE.rootObj.activeSelf)
				{
					MessageBox.INSTANCE.BackClick();
				}
				else
				{
					BackClick();
				}
			}
		}
	}
}
