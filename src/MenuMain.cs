/*
 * Drives the main menu screen. It fades its panel in and out through a shared tweener whose finish
 * callbacks, ShowEnd and HideEnd, either refresh the side bars or deactivate the object. On each
 * non-tutorial Show it loads daily-reward data and then either auto-opens the reward panel or
 * falls through to the one-time month-card offer. Button handlers open other menus held by
 * Menu.INSTANCE and play a click sound. Each Update polls Escape and the notice badge, and spins
 * the hero model; touch-pad drags push the spin speed, which decays every frame.
 */
using UnityEngine;

public class MenuMain : MenuAbs
{
    public const int MTag = 0;
    public UIPanel panel;
    //title
    public TweenUIPanels panelTweener;

    //left
    public GameObject newNotice;
    public GameObject newSlot;

    public GameObject btnMoreGame;
    public GameObject btnShare;
    public MenuLeftBar leftbar;
    public MenuRightBar rightbar;

    public GameCameraTouchPad rotateTouchPad;
    public Transform rotateHeroRoot;

    public GameObject addQQsIconObject;

    private float horizontalMinRot = -200f;
    private float horizontalMaxRot = 200f;
    private float verticalMinRot = -30f;
    private float verticalMaxRot = 30f;

    /// <summary>
    /// Converts speed into degrees of yaw applied on each Update call in UpdateHumanRotate.
    /// </summary>
    private float sensitiveX = 0.7f;
    private float sensitiveY = 0.35f;

    // delta acceleration rate based on input force.
    private float baseMaxSpeed = 4;
    /// <summary>
    /// Each drag adds delta.x times this value to speed. Together with smoothResistance it also
    /// sets the decay rate: 16 * 0.2 = 3.2 units of speed per second.
    /// </summary>
    private float smoothBaseAcc = 0.2f;
    // linear speed reducing rate.
    private float smoothResistance = 16f;

    private Vector2 downPos = Vector2.zero;
    /// <summary>
    /// Signed spin rate, held between -baseMaxSpeed and baseMaxSpeed by TouchPadOnDrag. Its sign
    /// sets the direction of rotation, and UpdateHumanRotate shrinks it toward zero.
    /// </summary>
    private float speed = 0f;

    /// <summary>
    /// The touch-pad callbacks are hooked here, so drags only move the hero after Start has run.
    /// The more-game and share buttons follow the ChinaConfigure flags.
    /// </summary>
    void Start()
    {
        btnMoreGame.SetActive(ChinaConfigure.HaveMoreGame);
        btnShare.SetActive(ChinaConfigure.HaveShare);

        rotateTouchPad.onDown = TouchPadOnDown;
        rotateTouchPad.onUp = TouchPadOnUp;
        rotateTouchPad.onDrag = TouchPadOnDrag;
    }

    private void CheckDailyReward()
    {
        DailyRewardData.Load(CheckDailyRewardEnd, CheckDailRewardFailed);
    }

    /// <summary>
    /// Runs when DailyRewardData.Load succeeds. The month-card offer is only tried when the reward
    /// panel is not auto-opened, so the two never pop up from the same Show.
    /// </summary>
    private void CheckDailyRewardEnd()
    {
        if (DailyRewardData.IsNextDay && !Menu.INSTANCE.mDailyReward.gameObject.activeSelf)
        {
            MenuDailyReward.isAutoShow = true;
            Menu.INSTANCE.mDailyReward.Show();
        }
        else {
            MenuMain.LauchMainMenuSales();
        }
    }

    private void CheckDailRewardFailed()
    {
        MenuMain.LauchMainMenuSales();
    }

    /// <summary>
    /// Offers the month card at most once. It runs only outside the tutorial, only when the stored
    /// login count is exactly 1, and only if the card can be bought and was not flagged before. The
    /// flag is stored before Profile.isPackageAutoShow is checked, so with auto-show off the offer
    /// is marked as shown without opening.
    /// </summary>
    public static void LauchMainMenuSales() { 
        if (!Constants.isTutorial){
            int userLoginTimes = CEncryptTool.GetInt("userLoginTimes");
            bool isMonthCardShown = CEncryptTool.GetBool("isMonthCardShown");
            if (userLoginTimes == 1){
                bool canBuyMonthCard = MonthCardController.INSTANCE.CanBuyMonthCard();
                if (canBuyMonthCard &&!isMonthCardShown){
                    CEncryptTool.SetObject("isMonthCardShown", true);
                    if (Profile.isPackageAutoShow)
                    {
                        Menu.INSTANCE.mMenuMonthCard.Show();
                    }
                }
            }
        }
    }
		
	public void PackagesClick()
	{
		Menu.INSTANCE.mShop.ShowPackage ();
		AudioManager.INSTANCE.Play("UI/button1");
	}
	
	public void TrophiesClick()
	{
		Menu.INSTANCE.mAchivement.Show();
		AudioManager.INSTANCE.Play("UI/button1");
	}
	
	public void ClickNotice()
	{
		MenuNotice.chooseShow = NoticeType.GAME_STATUS;
		Menu.INSTANCE.mMenuNotice.Show ();
		AudioManager.INSTANCE.Play("UI/button1");
	}
	
	public void ClickComplain()
	{
		MenuNotice.chooseShow = NoticeType.COMPLAIN;
		Menu.INSTANCE.mMenuNotice.Show ();
		AudioManager.INSTANCE.Play("UI/button1");
	}

    public void ClickMoreGame()
    {
        AudioManager.INSTANCE.Play("UI/button1");
        ActivityMessage.INSTANCE.SendClickRequest("MOREGAME", AndroidUtil.acitivity, null, null, null);
    }

    public void ClickShare()
    {
        AudioManager.INSTANCE.Play("UI/button1");
        ActivityMessage.INSTANCE.SendClickRequest("SHARE", AndroidUtil.acitivity, null, null, null);
    }

    public void ClickSlot()
    {
        AudioManager.INSTANCE.Play("UI/button1");
        Menu.INSTANCE.mSlot.Show();
    }
	
	public void OptionsClick()
	{
		Menu.INSTANCE.mSettings.Show ();
		AudioManager.INSTANCE.Play("UI/button1");
	}
	
	/// <summary>
	/// Swaps the main screen for the first page, and swaps the matching bottom-bar parts the same
	/// way so both stay in step.
	/// </summary>
	public void PlayClick()
	{
		Menu.INSTANCE.mMain.Hide ();
		Menu.INSTANCE.mFirstpage.Show ();
		
		Menu.INSTANCE.mBottomBar.bMain.Hide ();
		Menu.INSTANCE.mBottomBar.bFirstpage.Show ();
		
		AudioManager.INSTANCE.Play("UI/button1");
	}		

	public override void Show ()
	{
		base.Show();
		// Input stays blocked while the panel fades in from alpha 0; the tweener then calls
		// ShowEnd on this object by name.
		Menu.SetTouchable (false);
		gameObject.SetActive (true);		
		
		panelTweener.from = 0f;
		panelTweener.to = 1f;
		panelTweener.ResetFactor ();
		panelTweener.ResetStart ();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play (true);
		
		if (!Constants.isTutorial) {
			// The daily reward check, and through it the month-card offer, runs on every
			// non-tutorial Show.
			CheckDailyReward ();
		}

        Menu.INSTANCE.mCameraController.ShowHumanCamera();
	}
	
	public override void Hide ()
	{
		// Fading out starts from the panel's current alpha, so a Hide during a fade-in carries on
		// without a jump. HideEnd deactivates the object when the fade finishes.
		panelTweener.from = panel.alpha;
		panelTweener.to = 0f;
		panelTweener.ResetFactor ();
		panelTweener.ResetStart ();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.Play (true);

        Menu.INSTANCE.mCameraController.DismissHumanCamera();
	}
	
	public override void BackClick ()
	{
        // The exit dialog only opens from the callback of the EXIT request.
        ActivityMessage.INSTANCE.SendClickRequest("EXIT", AndroidUtil.acitivity, null, null, (s) =>
        {
            AndroidExitBox.Show();
        });
	}
	
	public override int TAG 
	{
		get{return MTag;}
	}
	
	/// <summary>
	/// Tween finish callback named in Show. It refreshes the bars first and then notifies whoever
	/// set showEndDelegate.
	/// </summary>
	public void ShowEnd()
	{
		RefreshAll ();

		if(showEndDelegate != null)
		{
			showEndDelegate(this);
		}
	}
	
	public void HideEnd()
	{
		gameObject.SetActive (false);
		
		if(hideEndDelegate != null)
		{
			hideEndDelegate(this);
		}
	}
	
	public void DailyRewardClick()
	{
		// Adds one loader. The success and failure callbacks each remove exactly one, which keeps
		// the loader count balanced.
		Menu.INSTANCE.mLoadController.AddLoader();
		DailyRewardData.Load (LoadDailyRewardEnd, LoadDailyRewardFailed);
	}
	
	private void LoadDailyRewardEnd()
	{
		// Skips Show if the reward panel is already open, for example after CheckDailyRewardEnd
		// auto-opened it.
		if (!Menu.INSTANCE.mDailyReward.gameObject.activeSelf)
		{
			Menu.INSTANCE.mDailyReward.Show ();
		}
		Menu.INSTANCE.mLoadController.RemoveLoader ();
	}
	
	private void LoadDailyRewardFailed()
	{
		Menu.INSTANCE.mLoadController.RemoveLoader ();
		Toast.Show("无法获得每日奖励数据",5);
	}
	
	public void MailClick()
	{
		MailController.SendMail();
	}

    public void ClickQQs()
    {
        MessageBox.INSTANCE.Show(MessageBox.TAG_JOIN_QQs, 0, 0, 0);
    }
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is handled only when input is enabled, outside the tutorial and while this
			// menu is current. An open MessageBox takes the key first through its BackClick, which
			// acts as Cancel instead of asking to exit.
			if (Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MenuMain.MTag)
			{
				if (MessageBox.INSTANCE.rootObj.activeSelf)
				{
                    MessageBox.INSTANCE.BackClick();
				}
				else
				{
					BackClick();
					AudioManager.INSTANCE.Play("UI/back");
				}
			}
		}

        newNotice.SetActive(NoticeDatas.HaveNewNotice);
		
        UpdateHumanRotate();
    }

    private void TouchPadOnDown(Vector2 v)
    {
        downPos = v;
    }

    private void TouchPadOnUp(Vector2 v)
    {
    }

    private void TouchPadOnDrag(Vector2 delta)
    {
        // Worked example: a drag of delta.x = 40 is negated to -40, scaled to -10, and adds -10 *
        // 0.2 = -2 to speed. Negating x decides which way a rightward drag spins the model.
        delta.x = -delta.x;
        delta *= 0.25f;
        speed += delta.x * smoothBaseAcc;
        // Clamps the magnitude while keeping the sign: a speed of -5 is multiplied by 4 / 5 and
        // becomes -4.
        if (Mathf.Abs(speed) > this.baseMaxSpeed)
        {
            speed *= baseMaxSpeed / Mathf.Abs(speed);
        }
    }

    private void UpdateHumanRotate()
    {
        if (rotateHeroRoot != null)
        {
            // Rotates about the Y axis by speed * 0.7 degrees per call, so a speed of 4 gives 2.8
            // degrees per frame.
            rotateHeroRoot.Rotate(new Vector3(0f, speed * sensitiveX, 0f));
            float absSpeed = Mathf.Abs(speed);
            if (absSpeed > 0f)
            {
                float newAbSpeed = 0f;
                // Below 1 the loss is proportional to speed, which gives a smooth tail; at or
                // above 1 speed drops by a fixed 3.2 per second. With deltaTime 0.02, a speed of 2
                // falls to 1.936 and a speed of 0.5 falls to 0.468.
                if (absSpeed < 1f)
                {
                    newAbSpeed = Mathf.Max(absSpeed - smoothResistance * smoothBaseAcc * absSpeed * Time.deltaTime, 0f);
                }
                else
                {
                    newAbSpeed = Mathf.Max(absSpeed - smoothResistance * smoothBaseAcc * Time.deltaTime, 0f);
                }
                // Scales speed by the ratio of new to old magnitude, so the sign survives and
                // reaching zero stops the rotation.
                speed *= newAbSpeed / absSpeed;
            }
        }
    }
	
	public void RefreshAll(){
        // Does nothing while the menu is inactive; ShowEnd calls this again after the next
        // fade-in.
        if (gameObject.activeInHierarchy)
        {
            leftbar.Refresh();
            rightbar.Refresh();
            // The icon stays hidden once qqClickCount reaches 1. MessageBox.OKClick raises the
            // count for the TAG_JOIN_QQs dialog before calling this method.
            if (Profile.qqClickCount < 1)
            {
                addQQsIconObject.SetActive(Profile.isAddQQsShow);
            }
            else
            {
                addQQsIconObject.SetActive(false);
            }
        }
	}
}
