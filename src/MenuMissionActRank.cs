/*
 * Shows an act's rank-reward tiers and the player's rank, either as a number or as a percentage of
 * all players. Set reads the cached rank, builds or reuses one item per tier, then asks the server
 * for the player count; OnEnable sends the same request. The first three items ever created use
 * one prefab and the rest another. Each item gets the previous tier so it can label a range. The
 * count callback chooses the rank label text.
 */
using UnityEngine;
using System.Collections.Generic;

[LanguageAttribute]
public class MenuMissionActRank : MonoBehaviour {
    public UIPanel panel;
    public UIGrid grid;
    public Transform gridTrans;
    public Transform itemSampleTrans123;
    public Transform itemSampleTrans45678;
    public UILabel rankLabel;

    public MenuLoadingCircle loadingCircle;

    public List<MenuMissionActRankItem> itemList = new List<MenuMissionActRankItem>();
    /// <summary>
    /// Filled by Set from the cached player data; if the count reply comes before Set has run, the
    /// default of 1 is used.
    /// </summary>
    private int playerRank = 1;
    private int areaID;

    public void Set(MissionActData actData) {
        areaID = actData.AREA_ID_INT;

        MissionActPlayerData playerData = MissionActPlayerDatas.Get(actData.ACT_ID);
        playerRank = playerData.rank;

        List<MissionActRankRewardData> rankRewardDataList = actData.RANK_REWARDS_INFOS;
        // Counting on from the pool size ties the prefab to the item's overall position: items 0
        // to 2 use the top-three sample and later ones the other, across calls too.
        int index = itemList.Count;
        if (itemList.Count < rankRewardDataList.Count) {
            for (int i = 0, count = rankRewardDataList.Count - itemList.Count; i < count; i++) {

                Transform itemTrans = null;
                if (index < 3) {
                    itemTrans = Instantiate(itemSampleTrans123) as Transform;
                } else {
                    itemTrans = Instantiate(itemSampleTrans45678) as Transform;
                }
                itemTrans.parent = gridTrans;
                itemTrans.localPosition = new Vector3(0, 0, 0);
                itemTrans.localEulerAngles = new Vector3(0, 0, 0);
                itemTrans.localScale = new Vector3(1, 1, 1);
                itemList.Add(itemTrans.GetComponent<MenuMissionActRankItem>());
                index++;
            }
        }

        // Each item gets the tier before it, or null for the first, so it can show a span from the
        // previous value to its own.
        MissionActRankRewardData preRankReward = null;
        for (int i = 0; i < itemList.Count; i++) {
            if (i < rankRewardDataList.Count) {
                itemList[i].gameObject.SetActive(true);
                itemList[i].name = (i + 10) + "";
                itemList[i].index = i;
                itemList[i].Set(playerData.rank, preRankReward, rankRewardDataList[i]);
                preRankReward = rankRewardDataList[i];
            } else {
                itemList[i].gameObject.SetActive(false);
            }
        }
        grid.repositionNow = true;

        // The request is keyed by the integer area ID, and the reply is read as a plain player
        // count.
        WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=playerNum&para=" + areaID + IabController.URLAddString(),
            RankRequestEnd, RankRequestFailed);
        loadingCircle.Show();
    }

    void OnEnable() {
        WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=playerNum&para=" + areaID + IabController.URLAddString(),
            RankRequestEnd, RankRequestFailed);
        loadingCircle.Show();
    }

    void ResetRank() {
        rankLabel.text = "排名: ";
    }

    void RankRequestEnd(WebTextRequest textRequest) {
        loadingCircle.Hide();

        string response = textRequest.text.Trim();

        int totalPlayerCount = 0;
        // A reply that is not an integer leaves the count at 0, which shows the load-failure text.
        try {
            totalPlayerCount = int.Parse(response);
        } catch (System.Exception) {
        }
        // A rank of 200 or better shows the number; beyond that, the share of players is shown, so
        // rank 500 of 10000 gives 5 %. A rank of 0 or less also passes the 200 check and is shown
        // as a number.
        if (totalPlayerCount <= 0) {
            rankLabel.text = "我的排名: 加载失败";
        } else if (playerRank <= 200) {
            rankLabel.text = "排名:" + playerRank;
        } else {
            rankLabel.text = "排名:  " + Mathf.RoundToInt((100 * playerRank * 1.0f / totalPlayerCount)) + " %";
        }
    }
    void RankRequestFailed(WebTextRequest textRequest) {
        loadingCircle.Hide();
        rankLabel.text = "我的排名: 加载失败";
        Debug.LogError(textRequest.error);
    }
}
