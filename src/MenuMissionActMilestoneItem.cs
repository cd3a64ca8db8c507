/*
 * One milestone row: it shows the target score, a progress bar and a percentage for the player's
 * total against that target, and four rewards. Exactly one of three states is shown: not reached,
 * claimable or claimed. Its claim button passes the row index to the milestone list.
 */
using UnityEngine;

[LanguageAttribute]
public class MenuMissionActMilestoneItem : MonoBehaviour {
    public int index;

    public UILabel scoreLabel;
    public Transform progFillTrans;
    public UILabel progLabel;


    public MenuMissionActRewardItem item1;
    public MenuMissionActRewardItem item2;
    public MenuMissionActRewardItem item3;
    public MenuMissionActRewardItem item4;

    public GameObject rewardObj;
    public GameObject rewardedObj;
    public GameObject torewardObj;

    public void Set(int totalScore,
        MissionActMilestoneRewardData milestoneData, bool isRewarded) {
        int scoreInt = milestoneData.milestoneScoreNumber;
        // The ratio is capped at 1: a total of 150 against 200 gives 0.75, shown as 75.0%, and a
        // total of 300 gives 1.
        float ratio = Mathf.Min(1.0f, totalScore * 1.0f / scoreInt);

        scoreLabel.text = "分数: " + scoreInt;
        // The bar width is 268 times the ratio, floored at 0.001 of that, so a zero score gives a
        // width of 0.268 instead of 0.
        progFillTrans.localScale = new Vector3(Mathf.Max(0.001f, ratio) * 268, 16, 1);
        if (ratio >= 1.0f)
        {
            progLabel.text = "[bbbb00]100%";
        }
        else
        {
            progLabel.text = (ratio * 100).ToString("#0.0") + "%";
        }

        item1.SetReward(milestoneData.rwd1Type, milestoneData.rwd1Info);
        item2.SetReward(milestoneData.rwd2Type, milestoneData.rwd2Info);
        item3.SetReward(milestoneData.rwd3Type, milestoneData.rwd3Info);
        item4.SetReward(milestoneData.rwd4Type, milestoneData.rwd4Info);


        // All three state objects are turned off first, so exactly one is active after Set.
        torewardObj.SetActive(false);
        rewardObj.SetActive(false);
        rewardedObj.SetActive(false);
        if (ratio >= 1.0f) {
            if (isRewarded) {
                rewardedObj.SetActive(true);
            } else {
                rewardObj.SetActive(true);
            }
        } else {
            torewardObj.SetActive(true);
        }
    }

    public void RewardClick() {
        Menu.INSTANCE.mMissionAct.missionMilestone.RewardClick(index);
    }
}
