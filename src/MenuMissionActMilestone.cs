/*
 * Lists an act's milestone rewards and handles claiming one. Set builds or reuses one item per
 * milestone and passes it the player's total score, the milestone's data and whether it was
 * already claimed. Items call RewardClick with their index. RewardClick stores that index and
 * posts a claim. On a done reply the claimed flag is set locally, the list is rebuilt through Set,
 * the reward text is shown and the mission menu refreshed. Set has to run first, because the claim
 * reads actData.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMissionActMilestone : MonoBehaviour {
    public UIGrid grid;
    public Transform gridTrans;
    public Transform itemSampleTrans;

    private MissionActData actData;

    public List<MenuMissionActMilestoneItem> itemList = new List<MenuMissionActMilestoneItem>();

    /// <summary>
    /// Index of the claim in flight; a second click before the reply overwrites it, and the reply
    /// then marks that later index.
    /// </summary>
    private int rewardIndex;

    public void Set(MissionActData actData) {
        this.actData = actData;

        List<MissionActMilestoneRewardData> rewardDataList = actData.MILESTONE_REWARDS_INFOS;
        MissionActPlayerData playerData = MissionActPlayerDatas.Get(actData.ACT_ID);

        if (itemList.Count < rewardDataList.Count) {
            for (int i = 0, count = rewardDataList.Count - itemList.Count; i < count; i++) {
                Transform itemTrans = Instantiate(itemSampleTrans) as Transform;
                itemTrans.parent = gridTrans;
                itemTrans.localPosition = new Vector3(0, 0, 0);
                itemTrans.localEulerAngles = new Vector3(0, 0, 0);
                itemTrans.localScale = new Vector3(1, 1, 1);
                itemList.Add(itemTrans.GetComponent<MenuMissionActMilestoneItem>());
            }
        }
        for (int i = 0; i < itemList.Count; i++) {
            if (i < rewardDataList.Count) {
                itemList[i].gameObject.SetActive(true);
                // Index plus 10 keeps names two digits long for up to 90 milestones, so name order
                // matches index order.
                itemList[i].name = (i + 10) + "";
                itemList[i].index = i;
                // The claimed flag is looked up by position, so it follows the order of
                // MILESTONE_REWARDS_INFOS.
                itemList[i].Set(playerData.totalScore, rewardDataList[i], playerData.IsMilestoneRewarded(i));
            } else {
                itemList[i].gameObject.SetActive(false);
            }

        }
        grid.repositionNow = true;
    }

    public void RewardClick(int index) {
        this.rewardIndex = index;
        Menu.INSTANCE.mLoadController.AddLoader();
        // The post body is the index followed by :c, for example 2:c for the third milestone.
        WebTextRequestPost.Request(WebURLUtil.MAIN_SERVER + "i?k=msrwd&para=" + actData.ACT_ID + "_" + Profile.userID + IabController.URLAddString(),
            index + ":c", GetRewardEnd, GetRewardFailed);
    }

    void GetRewardEnd(WebTextRequestPost textRequest) {
        Menu.INSTANCE.mLoadController.RemoveLoader();
        string response = textRequest.text;
        // Only a reply starting with done counts as success; anything else is logged and nothing
        // changes locally.
        if (response.StartsWith("done")) {
            MissionActPlayerData playerData = MissionActPlayerDatas.Get(actData.ACT_ID);
            playerData.SetRewarded(rewardIndex);

            // Rebuilding with Set after SetRewarded switches that item to its claimed state.
            Set(actData);


            List<MissionActMilestoneRewardData> rewardDataList = actData.MILESTONE_REWARDS_INFOS;
            MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, rewardDataList[rewardIndex].ToString());

            Menu.INSTANCE.mMission.RefreshAll();
        } else {
            Debug.LogError(response);
        }
    }

    void GetRewardFailed(WebTextRequestPost textRequest) {
        Menu.INSTANCE.mLoadController.RemoveLoader();
        Debug.LogError(textRequest.error);
    }
}
