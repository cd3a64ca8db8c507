/*
 * One rank-reward tier row: it chooses a label from the tier's rank type and value, compared with
 * the previous tier, and fills four reward slots.
 */
using UnityEngine;

public class MenuMissionActRankItem : MonoBehaviour {
    public int index;

    public UILabel rankLabel;
    public UISprite rankLabel1;//1，2，3

    public MenuMissionActRewardItem item1;
    public MenuMissionActRewardItem item2;
    public MenuMissionActRewardItem item3;
    public MenuMissionActRewardItem item4;

    public void Set(int rank, MissionActRankRewardData preRankReward,
        MissionActRankRewardData rankReward) {

        if (rankLabel != null) {
            rankLabel.transform.localPosition = new Vector3(-420, 5, -20);
        }

        // A single-value label is used when the tier is the first, has a different rank type from
        // the previous one, or is at most one away from it. Type 0 means an absolute rank: values
        // 1 to 3 set the sprite act_1 to act_3, and other values leave it unchanged. Any other
        // type shows a top-percent text.
        if (preRankReward == null ||
            rankReward.rankTypeNumber != preRankReward.rankTypeNumber ||
            Mathf.Abs(rankReward.rankValueNumber - preRankReward.rankValueNumber) <= 1) {
            if (rankReward.rankTypeNumber == 0) {
                if (rankReward.rankValueNumber <= 3) {
                    rankLabel1.spriteName = ("act_" + rankReward.rankValueNumber);
                }

            } else {
                rankLabel.text = "前 " + rankReward.rankValueNumber + "%";
            }
        } else {
            // Otherwise the label is a range from the previous value to this one: previous 10 and
            // current 50 of type 0 gives a top 10-50 text, and previous 5 and current 20 of
            // another type gives 5%-20%.
            if (rankReward.rankTypeNumber == 0) {
                rankLabel.text =
                    GetPrefix(rankReward.rankValueNumber) +
                    "前" + preRankReward.rankValueNumber + "-" + rankReward.rankValueNumber;

            } else {
                rankLabel.text =
                    "前" + preRankReward.rankValueNumber + "%-" + rankReward.rankValueNumber + "%";
            }
        }

        item1.SetReward(rankReward.rwd1Type, rankReward.rwd1Info);
        item2.SetReward(rankReward.rwd2Type, rankReward.rwd2Info);
        item3.SetReward(rankReward.rwd3Type, rankReward.rwd3Info);
        item4.SetReward(rankReward.rwd4Type, rankReward.rwd4Info);
    }


    /// <summary>
    /// Returns a color tag for ranks 1 to 3 and an empty string otherwise; a type 0 range only gets
    /// a color when its end value is 1 to 3.
    /// </summary>
    private string GetPrefix(int rank) {
        if (rank == 1) {
            return "[cccc00]";
        } else if (rank == 2) {
            return "[aaaa00]";
        } else if (rank == 3) {
            return "[888800]";
        } else {
            return string.Empty;
        }
    }
}
