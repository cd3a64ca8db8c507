using UnityEngine;

/// <summary>
/// The entry button of the top-up (RECHARGE) or spending (CONSUME) event: shown while such an event
/// runs, its badge lit while a reached step is unclaimed; a tap opens the event's screen.
/// </summary>
public class ChinaAct : MonoBehaviour
{
	public NoticeType type;
	public GameObject button;
	public GameObject newSprite;

	NoticeProgressData data;
	float lastCheckTime = -1f;

	void Update()
	{
		if (Mathf.Abs(Time.realtimeSinceStartup - lastCheckTime) >= 1f) {
			lastCheckTime = Time.realtimeSinceStartup;
			data = NoticeProgressDatas.INSTANCE.GetRunning((int)type);
			SetActAvailable(data != null && NoticeDatas.msgObjectDict.ContainsKey(data.noticeID));
			HaveNew();
		}
	}

	public void SetActAvailable(bool available)
	{
		button.SetActive(available);
		if (!available) {
			data = null;
		}
	}

	/// <summary>
	/// Lights the badge while a step the player has reached is not claimed.
	/// </summary>
	public void HaveNew()
	{
		bool haveNew = false;
		if (data != null) {
			NoticeData_Steps steps = (NoticeData_Steps)NoticeDatas.msgObjectDict[data.noticeID];
			float amount = type == NoticeType.RECHARGE ? MoneyRecords.INSTANCE.GetRMBAmount(data.startTime, data.endTime)
				: MoneyRecords.INSTANCE.GetGemAmount(data.startTime, data.endTime);
			for (int i = 0; i < steps.value.Length; i++) {
				if (data.recieved[i] == 0 && amount >= float.Parse(steps.value[i].Amount)) {
					haveNew = true;
				}
			}
		}
		newSprite.SetActive(haveNew);
	}

	void OnClick()
	{
		if (data == null) {
			return;
		}
		if (type == NoticeType.RECHARGE) {
			if (Menu.INSTANCE.mMenuRecharge.SetData(data, this)) {
				Menu.INSTANCE.mMenuRecharge.Show();
			}
		} else if (Menu.INSTANCE.mMenuConsume.SetData(data, this)) {
			Menu.INSTANCE.mMenuConsume.Show();
		}
		AudioManager.INSTANCE.Play("UI/button1");
	}
}
