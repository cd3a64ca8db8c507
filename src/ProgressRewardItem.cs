/*
 * Draws one reward-step row for a recharge or gem-spending event and sends its claim to the
 * matching panel. SetData fills the threshold and reward labels and sets the bar and percentage
 * from current over required. It then shows the claim button, the claimed marker or the
 * percentage.
 */
using UnityEngine;
using System;

public class ProgressRewardItem : MonoBehaviour {
  public UILabel amountLabel;
  public UILabel rewardLabel;
  public UISprite percentProgress;
  public UILabel progressWord;
  public GameObject rewardButton;
  public GameObject rewardedObj;

  public const string NeedString = "充值满{0}元送";

  public const string NeedString1 = "花费{0}个宝石送";

  public string RewardString;
  public int index;

  /// <summary>
  /// Selects the threshold wording. In Reward, any type but RECHARGE goes to the gem panel.
  /// </summary>
  public NoticeType type;

  void Start() {
  }

  public void SetData(int findex,float currentAmount, float Amount, string rewardStr,bool isRewarded) {
    index = findex;
    RewardString = rewardStr;
    if (type == NoticeType.RECHARGE) {
      amountLabel.text = string.Format(NeedString, Amount);
    } else if (type == NoticeType.CONSUME) {
      amountLabel.text = string.Format(NeedString1, Amount);
    }
    rewardLabel.text = ConvertReward(RewardString);
    percentProgress.fillAmount = Mathf.Clamp01(currentAmount / Amount);
    // The percentage is truncated and not clamped: 30 of 40 gives 75%, and 50 of 40 gives 125%,
    // though it is hidden once the threshold is met.
    progressWord.text = (int)(100 * currentAmount / Amount) + "%";

    //先都隐藏，然后根据情况显示
    rewardButton.SetActive(false);
    rewardedObj.SetActive(false);
    progressWord.gameObject.SetActive(false);

    if (currentAmount >= Amount) {
      rewardButton.SetActive(!isRewarded);
      rewardedObj.SetActive(isRewarded);
    } else {
      progressWord.gameObject.SetActive(true);
    }

    //奖励的文本需要跟在数目后面
    Vector3 v = amountLabel.transform.localPosition;
    float y = rewardLabel.transform.localPosition.y;
    // Places the reward text to the right of the amount text, at its scaled width plus 10, keeping
    // its own height.
    v.x += amountLabel.relativeSize.x * amountLabel.transform.localScale.x + 10;
    v.y = y;
    rewardLabel.transform.localPosition = v;
  }

  void Reward() {
    if (type == NoticeType.RECHARGE) {
      Menu.INSTANCE.mMenuRecharge.Reward(index);
    } else {
      Menu.INSTANCE.mMenuConsume.Reward(index);
    }
  }
  public string ConvertReward(string s) {
    string[] reward = s.Split(';');
    string text = string.Empty;

    for (int i = 0, count = reward.Length; i < count; i++) {
      string[] rew = reward[i].Split(',');
      char c = CommonTools.GetFontChar(rew[0]);     //转换成对应道具的字体
      // Entries are id,count pairs split by ';' and then ','. Entries whose font char is '0' are
      // skipped.
      if (c != '0') {
        text += c + " " + rew[1];
        text += "  ";
      }
    }
    return text;
  }

  void Update() {

  }
}
