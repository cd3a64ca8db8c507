/*
 * Builds the notice list from NoticeDatas.dataList, keeping only entries whose type matches the
 * static chooseShow, and shows the first one's text and image, or a blank notice of that kind when
 * none match. Show fades in over 0.2 s and clears the new-notice flag; Hide fades out over 0.15 s
 * and calls Menu.ReverseTag at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The notice screen: the server's notices of the kind chosen (game status or complaints, the
/// latter with the support contacts) as a list of titles; the chosen one shows its text and image.
/// </summary>
public class MenuNotice : MenuAbs
{
	public const int MTag = 1125;
	public override int TAG { get { return MTag; } }

	/// <summary>
	/// Static, so the kind is chosen before Show and carries over between openings.
	/// </summary>
	public static NoticeType chooseShow = NoticeType.GAME_STATUS;

	public UIPanel panel;
	public TweenUIPanel panelTweener;
	public UIGrid grid;
	public NoticeUIItem itemSample;
	public UILabel titleLabel;
	public UILabel contentLabel;
	public UITexture noticeTexture;

	public List<NoticeUIItem> items = new List<NoticeUIItem>();

	public override void Show()
	{
		base.Show();
		Menu.SetTouchable(false);
		gameObject.SetActive(true);
		NoticeDatas.HaveNewNotice = false;

		panelTweener.from = 0f;
		panelTweener.to = 1f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		// Show and Hide both set the duration because they share one tweener.
		panelTweener.duration = 0.2f;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);

		Refresh();
	}

	/// <summary>
	/// Lists the notices of the chosen kind, highest priority first, and shows the first.
	/// </summary>
	public void Refresh()
	{
		// Each Refresh destroys every clone it made before and builds the list anew, so items
		// holds only the current kind's entries.
		foreach (NoticeUIItem item in items) {
			Destroy(item.gameObject);
		}
		items.Clear();
		foreach (NoticeData data in NoticeDatas.dataList) {
			if (data.type != (int)chooseShow) {
				continue;
			}
			NoticeUIItem item = (NoticeUIItem)Instantiate(itemSample);
			item.transform.parent = grid.transform;
			item.transform.localScale = Vector3.one;
			item.gameObject.SetActive(true);
			item.SetData(data);
			item.HideSelect();
			items.Add(item);
		}
		grid.repositionNow = true;

		if (items.Count > 0) {
			items[0].OnChoose();
		} else {
			// With no matching notice, a blank one of the chosen kind still replaces the previous
			// notice's title, text and image, and for complaints still shows the contact block.
			NoticeData empty = new NoticeData();
			empty.type = (int)chooseShow;
			OnContentSelect(empty);
		}
	}

	public void OnContentSelect(NoticeData data)
	{
		foreach (NoticeUIItem item in items) {
			item.HideSelect();
		}
		titleLabel.text = data.noticeTitle;
		string content = data.noticeContent;
		// Complaint notices get the support contact fields from NoticeDatas.contactData appended
		// below their text.
		if (data.type == (int)NoticeType.COMPLAIN) {
			ContactData contact = NoticeDatas.contactData;
			content += "\n客服QQ：" + contact.QQ + "\n客服电话：" + contact.Tel + "\n邮箱：" + contact.Mail
				+ "\nQQ群：" + contact.QQs + "\n微信公众号：" + contact.WeiXinPublic;
		}
		contentLabel.text = content;
		Texture texture = NoticeDatas.GetTexture(data.noticeImage);
		noticeTexture.mainTexture = texture;
		// The image object is hidden when GetTexture finds no texture for the notice.
		noticeTexture.gameObject.SetActive(texture != null);
	}

	public override void Hide()
	{
		panelTweener.from = panel.alpha;
		panelTweener.to = 0f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.15f;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);
		Menu.INSTANCE.ReverseTag();
	}

	public void ShowEnd()
	{
		if (showEndDelegate != null) {
			showEndDelegate(this);
		}
	}

	public void HideEnd()
	{
		// Unlike ShowEnd, no hideEndDelegate is called here.
		gameObject.SetActive(false);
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

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag) {
			if (MessageBox.INSTANCE.rootObj.activeSelf) {
				MessageBox.INSTANCE.BackClick();
			} else {
				BackClick();
			}
		}
	}
}
