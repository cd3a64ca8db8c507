/*
 * Shows the previous round's leaderboard for an area, the player's past rank and unclaimed
 * rewards, and lets the player claim them. Set only stores the area ID. OnEnable resets the score
 * panel, shows two loading circles and, after half a second, requests the board rows and the
 * player's previous info in parallel. Each callback hides its own circle. The board path sorts the
 * rows and fills pooled items as the current leaderboard does. The score path fills up to eight
 * reward slots and reveals the claim button. RewardClick requests the claim; a reply starting with
 * done shows the rewards and clears them locally.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

[LanguageAttribute]
public class MenuMissionActLeaderBoardPrev : MonoBehaviour {
    public UIPanel panel;
    public UIGrid grid;
    public Transform gridTrans;
    public Transform itemSampleTrans;
    public UILabel rankLabel;

    public MenuLoadingCircle loadingCirlceScore;
    public MenuLoadingCircle loadingCirlceBoard;

    /// <summary>
    /// Reward slots are filled in order by a counter that can reach index 7, so up to eight entries
    /// are needed when the history has that many showable rewards.
    /// </summary>
    public MenuMissionActRewardItem[] rewardItems;
    public GameObject moreRewardObj;
    public GameObject rewardButtonObj;

    /// <summary>
    /// Keeps the last score response so a later claim can show its reward text and then clear it.
    /// </summary>
    public MissionActHistoryData historyData = new MissionActHistoryData();

    public List<MissionActOtherPlayerData> opDataList = new List<MissionActOtherPlayerData>();
    public List<MenuMissionActLeaderBoarderItem> itemList = new List<MenuMissionActLeaderBoarderItem>();

    private string areaID = string.Empty;


    public void Set(MissionActData actData) {
        areaID = actData.AREA_ID;
    }

    void OnEnable() {
        StartCoroutine(LoadLeadBoardPrev());
    }

    IEnumerator LoadLeadBoardPrev() {
        // Hides the rank and rewards from an earlier showing before the new requests go out.
        ResetScore();
        loadingCirlceScore.Show();
        loadingCirlceBoard.Show();
        yield return new WaitForSeconds(0.5f);


        WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=prk&para=" + areaID + IabController.URLAddString(),
            RequestLeadBoardEnd, RequestLeadBoardFailed);
        WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=playerPreInfo&para=" + areaID + "_" + Profile.userID + IabController.URLAddString(),
            RequestScoreEnd, RequestScoreFailed);
    }

    void RequestLeadBoardEnd(WebTextRequest textRequest) {
        loadingCirlceBoard.Hide();

        string text = (textRequest.text).Trim();

        opDataList = JsonMapper.ToObject<List<MissionActOtherPlayerData>>(text);
        // Sorted with the element type's own comparison, unlike the current leaderboard, which
        // keeps server order; row numbers follow the sorted order.
        opDataList.Sort();

        if (itemList.Count < opDataList.Count) {
            for (int i = 0, count = opDataList.Count - itemList.Count; i < count; i++) {
                Transform itemTrans = Instantiate(itemSampleTrans) as Transform;
                itemTrans.parent = gridTrans;
                itemTrans.localPosition = new Vector3(0, 0, 0);
                itemTrans.localEulerAngles = new Vector3(0, 0, 0);
                itemTrans.localScale = new Vector3(1, 1, 1);
                itemList.Add(itemTrans.GetComponent<MenuMissionActLeaderBoarderItem>());
            }
        }
        for (int i = 0; i < itemList.Count; i++) {
            if (i < opDataList.Count) {
                itemList[i].gameObject.SetActive(true);
                itemList[i].name = (i + 100) + "";
                itemList[i].index = i;
                itemList[i].Set(i + 1, opDataList[i]);
            } else {
                itemList[i].gameObject.SetActive(false);
            }
        }
        grid.repositionNow = true;
        // The board circle is hidden at the start of this callback, before parsing, so it is gone
        // even if the response cannot be parsed.
        ResetPanel();
    }

    void RequestLeadBoardFailed(WebTextRequest textRequest) {
        loadingCirlceBoard.Hide();
        opDataList.Clear();
        ResetPanel();

        for (int i = 0; i < itemList.Count; i++) {
            itemList[i].gameObject.SetActive(false);
        }

        Debug.LogError(textRequest.error);
    }

    void RequestScoreEnd(WebTextRequest textRequest) {
        loadingCirlceScore.Hide();

        historyData = MissionActHistoryData.MapJson(textRequest.text.Trim());

        // The previous rank replaces the none text set by ResetScore.
        rankLabel.text = "排名: " + historyData.preRank;

        int itemCount = 0;
        // A false result from SetReward skips the entry without using a slot, so slots stay
        // packed: results true, false, true fill slots 0 and 1. When the eighth slot is filled,
        // the more-rewards marker appears and the loop stops, leaving later entries unshown.
        for (int i = 0, count = historyData.HistoryRewardCount; i < count; i++) {
            string type = historyData.GetHistoryRewardType(i);
            string info = historyData.GetHistoryRewardInfo(i);
            if (rewardItems[itemCount].SetReward(type, info)) {
                itemCount++;
                if (itemCount >= 8) {
                    moreRewardObj.SetActive(true);
                    break;
                }
            }
        }

        // The claim button appears only when at least one reward was shown.
        if (itemCount > 0) {
            rewardButtonObj.SetActive(true);
        }
    }

    void RequestScoreFailed(WebTextRequest textRequest) {
        loadingCirlceScore.Hide();
        Debug.LogError(textRequest.error);
    }

    void ResetScore() {
        rankLabel.text = "排名: 无";
        for (int i = 0; i < rewardItems.Length; i++) {
            rewardItems[i].gameObject.SetActive(false);
        }
        moreRewardObj.SetActive(false);
        rewardButtonObj.SetActive(false);
    }

    void ResetPanel() {
        panel.transform.localPosition = new Vector3(177, -33, 0);
        panel.clipRange = new Vector4(0, 0, 570.6f, 290);
    }

    public void RewardClick() {

        // The loader is added here and removed in both callbacks, so each add is paired with one
        // remove.
        Menu.INSTANCE.mLoadController.AddLoader();
        WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "i?k=urwd&para=" + areaID + "_" + Profile.userID + IabController.URLAddString(),
            RequestGetRewardEnd, RequestGetRewardFailed);
    }

    void RequestGetRewardEnd(WebTextRequest textRequest) {
        string response = textRequest.text.Trim();
        Menu.INSTANCE.mLoadController.RemoveLoader();

        // Any reply not starting with done is only logged; rewards and button stay as they were,
        // so the player can press again.
        if (!response.StartsWith("done")) {
            Debug.LogError(textRequest.text);
            return;
        }

        // The message reads historyData before ClearReward empties it, so this order matters.
        MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, historyData.GetRewardString());

        // Slots, marker and button are all hidden so the claimed rewards are no longer offered on
        // this screen.
        historyData.ClearReward();
        for (int i = 0; i < rewardItems.Length; i++) {
            rewardItems[i].gameObject.SetActive(false);
        }
        moreRewardObj.SetActive(false);
        rewardButtonObj.SetActive(false);
    }

    void RequestGetRewardFailed(WebTextRequest textRequest) {
        Menu.INSTANCE.mLoadController.RemoveLoader();
        Debug.LogError(textRequest.error);
    }

    void Update() {
        // Same windowing as the current leaderboard: rows within ten places of the row at the
        // scrolled offset, 53 units per row, stay active; with no rows maxLoop is -1 and all are
        // hidden.
        float offsetY = Mathf.Abs(panel.clipRange.y);
        int index = Mathf.RoundToInt(offsetY / 53);

        int minLoop = Mathf.Max(index - 10, 0);
        int maxLoop = Mathf.Min(index + 10, opDataList.Count - 1);
        for (int i = 0; i < itemList.Count; i++) {
            if (i < minLoop || i > maxLoop) {
                itemList[i].gameObject.SetActive(false);
            } else {
                itemList[i].gameObject.SetActive(true);
            }
        }
    }
}
