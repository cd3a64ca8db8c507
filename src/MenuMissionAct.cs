/*
 * Opens an event's four-tab screen by handing the MissionActData to each tab's content, then
 * fading the panel in with the leaderboard selected; a tab click swaps which single content object
 * is active. Hide fades out and calls Menu.ReverseTag at once, and Escape in Update closes an open
 * message box before the screen itself.
 */
using UnityEngine;

/// <summary>
/// The event screen over the mission map, with four tabs: the leaderboard with the player's own
/// record, the milestone rewards, the rank reward tiers and the previous event's result.
/// </summary>
public class MenuMissionAct : MenuAbs
{
	public const int MTag = 1013;

	public UIPanel panel;
	public TweenUIPanel panelTweener;
	public UILabel tabTitle;
	public MenuMissionActTab[] tabs;
	public MenuMissionActLeaderBoard leaderBoard;
	public MenuMissionActMilestone missionMilestone;
	public MenuMissionActRank rank;
	public MenuMissionActLeaderBoardPrev leaderBoardPrev;

	public override int TAG
	{
		get
		{
			return MTag;
		}
	}

	/// <summary>
	/// The tabs get the event while hidden, as their OnEnable requests need it; the leaderboard
	/// opens first.
	/// </summary>
	public void Show(MissionActData actData)
	{
		base.Show();
		// Index -1 matches no tab, so all four contents go inactive and unchecked before Set runs;
		// SelectTab(0), after the screen is active, then enables only the leaderboard.
		SelectTab(-1);
		leaderBoard.Set(actData);
		missionMilestone.Set(actData);
		rank.Set(actData);
		leaderBoardPrev.Set(actData);

		Menu.SetTouchable(false);
		gameObject.SetActive(true);
		panelTweener.from = 0;
		panelTweener.to = 1;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play(true);
		SelectTab(0);
	}

	private void SelectTab(int index)
	{
		// The content order here fixes the indices the click handlers use (0 leaderboard up to 3
		// previous event), and tabs needs at least four entries.
		GameObject[] contents = new GameObject[] { leaderBoard.gameObject, missionMilestone.gameObject, rank.gameObject, leaderBoardPrev.gameObject };
		for (int i = 0; i < contents.Length; i++)
		{
			contents[i].SetActive(i == index);
			tabs[i].SetChecked(i == index);
		}
	}

	public void LeaderBoardClick()
	{
		SelectTab(0);
		AudioManager.INSTANCE.Play("UI/button1");
	}

	public void MilestoneClick()
	{
		SelectTab(1);
		AudioManager.INSTANCE.Play("UI/button1");
	}

	public void RankClick()
	{
		SelectTab(2);
		AudioManager.INSTANCE.Play("UI/button1");
	}

	public void PrevClick()
	{
		SelectTab(3);
		AudioManager.INSTANCE.Play("UI/button1");
	}

	public override void Hide()
	{
		panelTweener.from = panel.alpha;
		panelTweener.to = 0;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.Play(true);
		// ReverseTag runs as the fade starts, not in HideEnd.
		Menu.INSTANCE.ReverseTag();
	}

	public void CloseClick()
	{
		Hide();
		AudioManager.INSTANCE.Play("UI/back");
	}

	public void ShowEnd()
	{
		if (showEndDelegate != null)
		{
			showEndDelegate(this);
		}
	}

	public void HideEnd()
	{
		gameObject.SetActive(false);
		if (hideEndDelegate != null)
		{
			hideEndDelegate(this);
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
		{
			if (MessageBox.INSTANCE.rootObj.activeSelf)
			{
				MessageBox.INSTANCE.BackClick();
			}
			else
			{
				// CloseClick plays the back sound, so this branch adds none.
				CloseClick();
			}
		}
	}
}
