/*
 * Drives one swipeable page of the mission map menu. SetIndex binds the page to a map index,
 * placing its mission points from mapPoints and setting the background and labels. ResetState then
 * rebuilds which points show and which one is checked from ProfileStgData. Point clicks go through
 * MissionPointClick, which stores the choice, marks its tip as seen, saves, and calls ResetState
 * again. Touchpad drags slide the page sideways, and on release it either asks the menu's mission
 * view for the neighbouring page or tweens back.
 */
using UnityEngine;
using System;

public class MenuMissionMap : MonoBehaviour {
	/// <summary>
	/// One row of six positions per map index, each indexed by a point's missionName cast to int.
	/// SetIndex reads row findex only when findex is below ProfileStgData.totalBlock.
	/// </summary>
	public static Vector3[][] mapPoints = new Vector3[][]{new Vector3[]{
		new Vector3(190.8f, 26.4f, -30f),
		new Vector3(386.6f, 73.44f, -61.6f),
		new Vector3(456.5f, -190f, 42.9f),
		new Vector3(301.3f, -72.2f, 17.8f),
		new Vector3(514.9f, 18.6f, -17.2f),
		new Vector3(650f, -120f, 17.6f)
	    },new Vector3[]{
		new Vector3(237.5f, 43.8f, -10f),
		new Vector3(443.5f, 18.2f, -10f),
		new Vector3(599.4f, 34.6f, -10f),
		new Vector3(335f, -125f, -10f),
		new Vector3(546.9f, -180.7f, -10f),
		new Vector3(212.3f, -174.5f, -10f)
	    },new Vector3[]{
		new Vector3(530.5f, 20.8f, -10f),
		new Vector3(377.7f, 53.2f, -10f),
		new Vector3(288.7f, -117.62f, -10f),
		new Vector3(189f, -31f, -10f),
		new Vector3(567.5f, -131.1f, -10f),
		new Vector3(403.8f, -174.5f, -10f)
	    }};	
    /// <summary>
    /// Both arrays are indexed by map index in SetIndex and have four entries, one more than
    /// mapPoints has rows, so an index past the positioned rows still gets a lock text and a title.
    /// </summary>
    public static string[] lockWord = new string[] { "", "击败区域1的首领以解锁区域2", "击败区域2的首领以解锁区域3", "雷达小队正在全力探索中，即将开放 敬请期待" };
	public static string[] missionTitle = new string[] { "僵尸围城", "狂欢之城", "下水道", "9号实验室" };
	public int mapIndex;
	public MenuMissionPoint[] missionPoints;
	public UISprite[] bgSprites;
	public GameCameraTouchPad touchpad;
	public GameObject lockedObj;
    public GameObject moneyEasyTipObj;
    public GameObject activityTipObj;
    public GameObject bossTipObj;
    public GameObject weaponLearnTipObj;
    public GameObject sniperTipObj;
    /// <summary>
    /// Called with each point that CheckMissionPoint marks as checked. It may stay null.
    /// </summary>
    public Action<MenuMissionPoint> pointCheckDelegate;
	public UISprite mainLine;
	public UISprite sniper;
	public UISprite weaponLearn;
	public UISprite boss;
	public UISprite pvp;
	public UISprite money;
	public UILabel lockLabel;
	public UILabel titleLabel;


	/// <summary>
	/// dragSum adds up abs(delta.x) within one burst of drag events and is zeroed once more than
	/// dragResetDuration (0.1 s) of real time passes since lastTimeDrag.
	/// </summary>
	private float lastTimeDrag, dragResetDuration=0.1f, dragSum;
	public TweenPosition posTweener;
	public TweenUIPanel panelTweener;
	public TweenRotation rotTweener;
	public TweenPosition multiPosTweener;
	/// <summary>
	/// Wires the point and touchpad callbacks, so it must run before any click or touch reaches
	/// this page.
	/// </summary>
	private void Awake(){
		for(int i=0;i<missionPoints.Length;i++){
			missionPoints[i].missionClickDelegate=MissionPointClick;
			missionPoints[i].missionDownloadEndDelegate=MissionPointDownloadEnd;
		}
		touchpad.onDown=OnDown;
		touchpad.onUp=OnUp;
		touchpad.onDrag=OnDrag;
	}
	
	/// <summary>
	/// The atlas comes from the mission view's bgAtlas at findex, so that list needs an entry for
	/// every index passed here.
	/// </summary>
	public void SetIndex(int findex, UIAtlas[] atlasList){
		mapIndex=findex;
		foreach(MenuMissionPoint mp in missionPoints){
			mp.mapIndex=findex;
            if (findex < ProfileStgData.totalBlock)
            {
                // The cast missionName must lie in 0..5 to index the six-entry row.
                mp.transform.localPosition = mapPoints[findex][(int)mp.missionName];
            }
		}
		foreach(UISprite bgSprite in bgSprites){
			bgSprite.atlas=Menu.INSTANCE.mMission.bgAtlas[findex];
			bgSprite.spriteName="Mission Bg";
			bgSprite.transform.localScale=new Vector3(1034.498f,673.6842f,1f);
		}
		lockLabel.text = lockWord[findex];
		titleLabel.text = missionTitle[findex];
	}

	/// <summary>
	/// ResetState calls this before enabling the one marker for the selected type. For ACTIVITY,
	/// every marker stays hidden.
	/// </summary>
	private void Clear(){
		mainLine.enabled=false;
		sniper.enabled=false;
		weaponLearn.enabled=false;
		boss.enabled=false;
		pvp.enabled=false;
		money.enabled=false;
	}

	/// <summary>
	/// Hiding and unchecking all points first gives every branch an empty start. A locked page
	/// (currentBlock below mapIndex) keeps its points hidden but still re-checks the stored
	/// selection, so pointCheckDelegate fires for it too.
	/// </summary>
	public void ResetState(){
		DisableAllPoints();
		DisableAllCheck();
		if(mapIndex >= ProfileStgData.totalBlock)
		{
			Menu.INSTANCE.mMission.missionInfo.SetFinalStgInfo();
			return;
		}
		if(ProfileStgData.currentBlock<mapIndex){
			lockedObj.SetActive(true);
			CheckMissionPoint(missionPoints[ProfileStgData.GetStgData(mapIndex).selectedMissionType]);
		}else{
			lockedObj.SetActive(false);
			for(int i=0;i<missionPoints.Length;i++){
				missionPoints[i].gameObject.SetActive(true);
				// Each point re-reads its own state only after it has been reactivated.
				missionPoints[i].ResetState();
			}
			CheckMissionPoint(missionPoints[ProfileStgData.GetStgData(mapIndex).selectedMissionType]);

			// This reads the type CheckMissionPoint just stored, so an ACTIVITY choice with no
			// activity data shows up here as point 0's type.
			switch((CMissionName)ProfileStgData.GetStgData(mapIndex).selectedMissionType){
			case CMissionName.MainLine:
				Clear();
				mainLine.enabled=true;
				break;
			case CMissionName.MoneyEasy:
				Clear();
				money.enabled=true;
				break;
			case CMissionName.PVP:
				Clear();
				pvp.enabled=true;
				break;
			case CMissionName.Boss:
				Clear();
				boss.enabled=true;
				break;
			case CMissionName.WeaponLearn:
				Clear();
				weaponLearn.enabled=true;
				break;
			case CMissionName.Sniper:
				Clear();
				sniper.enabled=true;
				break;
			case CMissionName.ACTIVITY:
				Clear();
				break;
			}

 			// Tips appear only on the first page while currentBlock is still 0, and at most one
 			// shows, in the priority order money, activity, boss, weapon learn, sniper. Here
 			// mapIndex is 0, so mainLineIndex and mainLineIndex0 both come from map 0, and the
 			// ternary picks LEVEL1_MONEY_APPEAR_LEVEL. For example, with the money flag set and
 			// the activity flag unset, only activityTipObj appears once mainLineIndex0 reaches
 			// ACTIVITY_APPEAR_LEVEL.
 			if(mapIndex == 0){
             
                moneyEasyTipObj.SetActive(false);
                activityTipObj.SetActive(false);
                bossTipObj.SetActive(false);
                weaponLearnTipObj.SetActive(false);
                sniperTipObj.SetActive(false);

                ProfileStgData data0 = ProfileStgData.GetStgData(0);
                int mainLineIndex0 = data0.GetIndex(CMissionName.MainLine);
                ProfileStgData data = ProfileStgData.GetStgData(mapIndex);

                int mainLineIndex = data.GetIndex(CMissionName.MainLine);
                if (ProfileStgData.currentBlock == 0)
                {
                    if (!ProfileStgData.missionMoneyEasyChecked && mainLineIndex >= (mapIndex == 0? MenuMissionPoint.LEVEL1_MONEY_APPEAR_LEVEL:MenuMissionPoint.MONEY_APPEAR_LEVEL))
                    {
                        moneyEasyTipObj.SetActive(true);
                    }
                    else if (!ProfileStgData.missionActivityChecked && mainLineIndex0 >= MenuMissionPoint.ACTIVITY_APPEAR_LEVEL)
                    {
                        activityTipObj.SetActive(true);
                    }
                    else if (!ProfileStgData.missionBossChecked && mainLineIndex >= MenuMissionPoint.BOSS_APPEAR_LEVEL)
                    {
                        bossTipObj.SetActive(true);
                    }
                    else if (!ProfileStgData.missionWeaponLearnChecked && mainLineIndex0 >= MenuMissionPoint.DAILY_CHALLENGE_APPEAR_LEVEL)
                    {
                        weaponLearnTipObj.SetActive(true);
                    }
                    else if (!ProfileStgData.missionSniperChecked && mainLineIndex0 >= MenuMissionPoint.SNIPER_APPEAR_LEVEL)
                    {
                        sniperTipObj.SetActive(true);
                    }
                }
			}
		}
	}

	/// <summary>
	/// This does not uncheck other points, so callers run DisableAllCheck first. The choice is
	/// written into the page's stage data, and ResetState later rebuilds from it.
	/// </summary>
	private void CheckMissionPoint(MenuMissionPoint missionPoint){
		//activity				
		if(missionPoint.missionName == CMissionName.ACTIVITY)
		{
			// The activity lookup key is the map index as text, for example "2" for map 2. With no
			// entry, the selection falls back to missionPoints[0].
			MissionActData actData = MissionActDatas.Get(mapIndex+"");
			if(actData == null){
				CheckMissionPoint(missionPoints[0]);
				return;
			}
		}
		ProfileStgData.GetStgData(mapIndex).selectedMissionType=(int)missionPoint.missionName;
		missionPoint.SetChecked(true);
		
        if (pointCheckDelegate != null)
        {
            pointCheckDelegate(missionPoint);
        }
	}

	private void DisableAllPoints(){
		for(int i=0;i<missionPoints.Length;i++){
			missionPoints[i].gameObject.SetActive(false);
		}
	}
	private void DisableAllCheck(){
		for(int i=0;i<missionPoints.Length;i++){
			missionPoints[i].SetChecked(false);
		}
	}
	
	/// <summary>
	/// The follow-up ResetState unchecks everything again and re-checks from the stored type, which
	/// CheckMissionPoint set just above.
	/// </summary>
	private void MissionPointClick(MenuMissionPoint missionPoint){
		DisableAllCheck();
		CheckMissionPoint(missionPoint);
		// A picked point's type has been seen: its tip clears for good and the next one may show.
		switch(missionPoint.missionName){
		case CMissionName.MoneyEasy: ProfileStgData.missionMoneyEasyChecked=true; break;
		case CMissionName.ACTIVITY: ProfileStgData.missionActivityChecked=true; break;
		case CMissionName.Boss: ProfileStgData.missionBossChecked=true; break;
		case CMissionName.WeaponLearn: ProfileStgData.missionWeaponLearnChecked=true; break;
		case CMissionName.Sniper: ProfileStgData.missionSniperChecked=true; break;
		}
		// Saving after the flags are set keeps a seen tip hidden on later runs.
		Profile.UpdateTips();
		CEncryptTool.Save();
		ResetState();
	}

	/// <summary>
	/// Ignored unless this page is the one in ProfileStgData.selectedCurrentBlock. Otherwise all
	/// points refresh and the menu re-applies its current checked point.
	/// </summary>
	private void MissionPointDownloadEnd(MenuMissionPoint missionPoint){
		if(ProfileStgData.selectedCurrentBlock != mapIndex){
			return;
		}
		for(int i=0;i<missionPoints.Length;i++){
			missionPoints[i].ResetState();
		}
		Menu.INSTANCE.mMission.MissionPointCheck(Menu.INSTANCE.mMission.currentChecked);
	}


	/// <summary>
	/// The panel fades 0 to 1 over 0.4 s and slides from x=200 to 0 over 0.3 s. multiPosTweener
	/// starts from x and y each of size 7 to 10 with a random sign, and z 30. Clearing
	/// callWhenFinished keeps a HideEnd set by an earlier hide from deactivating the page after
	/// this show.
	/// </summary>
	public void ShowFromRight(){

		panelTweener.from=0;
		panelTweener.to=1;
		panelTweener.duration=0.4f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.callWhenFinished=string.Empty;
		panelTweener.Play(true);
		
		posTweener.from=new Vector3(200,0,0);
		posTweener.to=Vector3.zero;
		posTweener.ResetStart();
		posTweener.ResetFactor();
		posTweener.method=UITweener.Method.EaseInOut;
		posTweener.duration=0.3f;
		posTweener.Play(true);

		rotTweener.ResetStart();
		rotTweener.ResetFactor();
		rotTweener.Play(true);

		multiPosTweener.from = new Vector3(UnityEngine.Random.Range(7f,10f)*(UnityEngine.Random.Range(0f,1f)>0.5f?-1:1),UnityEngine.Random.Range(7f,10f)*(UnityEngine.Random.Range(0f,1f)>0.5f?-1:1),30);
		multiPosTweener.ResetStart();
		multiPosTweener.ResetFactor();
		multiPosTweener.Play(true);
	}

	/// <summary>
	/// Mirrors ShowFromRight, with the slide starting at x=-200.
	/// </summary>
	public void ShowFromLeft(){

		panelTweener.from=0;
		panelTweener.to=1;
		panelTweener.duration=0.4f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.callWhenFinished=string.Empty;
		panelTweener.Play(true);
		
		posTweener.from=new Vector3(-200,0,0);
		posTweener.to=Vector3.zero;
		posTweener.ResetStart();
		posTweener.ResetFactor();
		posTweener.method=UITweener.Method.EaseInOut;
		posTweener.duration=0.3f;
		posTweener.Play(true);
		rotTweener.ResetStart();
		rotTweener.ResetFactor();
		rotTweener.Play(true);

		multiPosTweener.from = new Vector3(UnityEngine.Random.Range(7f,10f)*(UnityEngine.Random.Range(0f,1f)>0.5f?-1:1),UnityEngine.Random.Range(7f,10f)*(UnityEngine.Random.Range(0f,1f)>0.5f?-1:1),30);
		multiPosTweener.ResetStart();
		multiPosTweener.ResetFactor();
		multiPosTweener.Play(true);
	}
	
	/// <summary>
	/// Fades out in 0.1 s and slides from the current position to x=200. HideEnd on this object
	/// runs when the fade ends.
	/// </summary>
	public void HideToRight(){
		panelTweener.from=1;
		panelTweener.to=0;
		panelTweener.duration=0.1f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.callWhenFinished="HideEnd";
		panelTweener.eventReceiver=gameObject;
		panelTweener.Play(true);
		
		posTweener.from=transform.localPosition;
		posTweener.to=new Vector3(200,0,0);
		posTweener.ResetStart();
		posTweener.ResetFactor();
		posTweener.method=UITweener.Method.EaseInOut;
		posTweener.duration=0.1f;
		posTweener.Play(true);
	}
	
	/// <summary>
	/// Mirrors HideToRight toward x=-200.
	/// </summary>
	public void HideToLeft(){
		panelTweener.from=1;
		panelTweener.to=0;
		panelTweener.duration=0.1f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.callWhenFinished="HideEnd";
		panelTweener.eventReceiver=gameObject;
		panelTweener.Play(true);
		
		posTweener.from=transform.localPosition;
		posTweener.to=new Vector3(-200,0,0);
		posTweener.ResetStart();
		posTweener.ResetFactor();
		posTweener.method=UITweener.Method.EaseInOut;
		posTweener.duration=0.1f;
		posTweener.Play(true);
	}

	/// <summary>
	/// Returns the page from wherever the drag left it to x=0 over 0.35 s.
	/// </summary>
	public void TweenBack(){
		posTweener.from=transform.localPosition;
		posTweener.to=Vector3.zero;
		posTweener.method=UITweener.Method.DampOut;
		posTweener.duration=0.35f;
		posTweener.ResetStart();
		posTweener.ResetFactor();
		posTweener.Play(true);
	}

	/// <summary>
	/// Stops a running slide so it does not fight the finger.
	/// </summary>
	private void OnDown(Vector2 pos){
		posTweener.enabled=false;
	}

	/// <summary>
	/// A page switch needs a fast drag (dragSum over 150 within the burst) or a position beyond 200
	/// either way. A positive x shows the previous page, and any other x shows the next. For
	/// example, a release at x=-230 calls ShowNext, while a release at x=80 after a slow drag has
	/// dragSum zeroed and tweens back.
	/// </summary>
	private void OnUp(Vector2 pos){
		if(Time.realtimeSinceStartup-lastTimeDrag>dragResetDuration){
			dragSum=0;
		}
		if(dragSum>150||Mathf.Abs(transform.localPosition.x)>200){
			if(transform.localPosition.x>0){
				Menu.INSTANCE.mMission.ShowPrevious();
			}else{
				Menu.INSTANCE.mMission.ShowNext();
			}
		}else{
			TweenBack();
		}
	}

	private void OnDrag(Vector2 delta){
		if(Time.realtimeSinceStartup-lastTimeDrag>dragResetDuration){
			dragSum=0;
		}
		lastTimeDrag=Time.realtimeSinceStartup;
		dragSum+=Mathf.Abs(delta.x);
		Vector3 pos=transform.localPosition;
		// Each step shrinks as the page moves off centre. For example, a delta of 10 moves it 10
		// at x=0 but only 2 at x=100, so reaching 200 takes ever longer finger travel.
		pos.x+=delta.x*25f/(25+Mathf.Abs(pos.x));
		transform.localPosition=pos;
	}

	/// <summary>
	/// Named as the panel tweener's finish callback in the hide methods.
	/// </summary>
	public void HideEnd(){
		gameObject.SetActive(false);
	}
}
