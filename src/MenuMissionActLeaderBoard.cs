/*
 * Shows the current event's leaderboard and the player's own stats for one act. Set fills the
 * rank, play count, high score and total score labels from cached player data and stores the act
 * ID. OnEnable waits half a second, then sends two web requests keyed by that ID: one for the
 * board rows and one for the player's record. The board callback reuses pooled row items and
 * clones more only when the data grew. The record callback overwrites the cached rank. Update then
 * keeps only rows near the scrolled position active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

[LanguageAttribute]
public class MenuMissionActLeaderBoard : MonoBehaviour {
    public UIPanel panel;
    public UIGrid grid;
    public Transform gridTrans;
    public Transform itemSampleTrans; 
    public UILabel rankLabel;
    public UILabel playedLabel;
    public UILabel highScoreLabel;
    public UILabel totalScoreLabel;

    public MenuLoadingCircle loadingCirlce;


    /// <summary>
    /// Rows from the last board response. Update bounds its visible window by this count, so the
    /// failure handler clears it to hide every row.
    /// </summary>
    public List<MissionActOtherPlayerData> opDataList = new List<MissionActOtherPlayerData>();
    /// <summary>
    /// Pool of row items that only grows; rows beyond the current data are hidden, not destroyed.
    /// </summary>
    public List<MenuMissionActLeaderBoarderItem> itemList = new List<MenuMissionActLeaderBoarderItem>();

    private string actID = string.Empty;


    public void Set(MissionActData actData) {
        actID = actData.ACT_ID;

        MissionActPlayerData playerData = MissionActPlayerDatas.Get(actData.ACT_ID);
        
        // A rank of zero or below means the player has no rank yet, so the label shows none.
        if (playerData.rank > 0) {
            rankLabel.text = "排名:" + playerData.rank;
        } else {
            rankLabel.text = "排名:无";
        }

        playedLabel.text = "完成:" + playerData.countTimes + " 次";
        highScoreLabel.text = "最高分:" + playerData.highestScore;
        totalScoreLabel.text = "总分:" + playerData.totalScore;
    }

    void OnEnable() {
        StartCoroutine(LoadLeadBoard());
    }

    IEnumerator LoadLeadBoard() {
        loadingCirlce.Show();
        // The act ID is read only after this delay, so a Set call within half a second of enabling
        // still reaches both requests; the loading circle stays up until the board callback or its
        // failure handler hides it.
        yield return new WaitForSeconds(0.5f);
        WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=rk&para=" + actID + IabController.URLAddString(),
            LoadLeadBoardEnd, LoadLeadBoardFailed);
        // The record request is keyed by act ID and user ID joined with an underscore.
        WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=record&para=" + actID + "_" + Profile.userID + IabController.URLAddString(),
            LoadPlayerDataEnd, LoadPlayerDataFailed);
    }

    void LoadLeadBoardEnd(WebTextRequest textRequest) {
        string text = (textRequest.text).Trim();
        // Replaces the whole list and keeps the server's order, so each row's shown position is
        // simply its index plus one.
        opDataList = JsonMapper.ToObject<List<MissionActOtherPlayerData>>(text);
        // Clones only the shortfall: with 3 pooled items and 5 rows, two clones are parented to
        // the grid with zero position and rotation and unit scale.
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
                // Index plus 100 keeps names three digits long for the first 900 rows, so text
                // order of the names matches index order.
                itemList[i].name = (i + 100) + "";
                itemList[i].index = i;
                itemList[i].Set(i + 1, opDataList[i]);
            } else {
                itemList[i].gameObject.SetActive(false);
            }
        }
        // After the row set changes, the grid is asked to lay out again and the panel is scrolled
        // back to the top.
        grid.repositionNow = true;
        ResetPanel();
        loadingCirlce.Hide();
    }

    void LoadLeadBoardFailed(WebTextRequest textRequest) {
        Debug.LogError(textRequest.error);
        opDataList.Clear();
        ResetPanel();
        loadingCirlce.Hide();
        for (int i = 0; i < itemList.Count; i++) {
            itemList[i].gameObject.SetActive(false);
        }
    }


    void LoadPlayerDataEnd(WebTextRequest textRequest) {
        MissionActPlayerData playerData = MissionActPlayerData.MapJson(textRequest.text.Trim());

        // Only a positive rank from the server replaces the cached one; the entry from
        // MissionActPlayerDatas.Get is changed in place, then the label.
        if (playerData.rank > 0) {
            MissionActPlayerData eventPlayerData = MissionActPlayerDatas.Get(actID);
            if (eventPlayerData != null) {
                eventPlayerData.rank = playerData.rank;
                rankLabel.text = "排名: " + eventPlayerData.rank;
            }
        }
    }

    void LoadPlayerDataFailed(WebTextRequest textRequest) {
        Debug.LogError(textRequest.error);
    }


    /// <summary>
    /// Restores the panel position and a clip offset of zero, which Update reads as row index 0.
    /// </summary>
    void ResetPanel() {
        panel.transform.localPosition = new Vector3(177, -33, 0);
        panel.clipRange = new Vector4(0, 0, 570.6f, 290);
    }

    /// <summary>
    /// Keeps only rows with data within about ten positions of the scrolled row active, 53 units
    /// apart; at offset 530, index 10 keeps rows 0 to 20. Note maxLoop is inclusive.
    /// </summary>
    void Update() {
        // After ResetPanel the offset is 0, so rows 0 to 10 show; with an empty list maxLoop is -1
        // and every pooled row is hidden.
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
