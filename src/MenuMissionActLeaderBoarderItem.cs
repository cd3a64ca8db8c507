using UnityEngine;

/// <summary>
/// One leaderboard row; keeps its texts so they can be restored after the scroll culling disables
/// it.
/// </summary>
public class MenuMissionActLeaderBoarderItem : MonoBehaviour {
    public int index;

    public UILabel nameLabel;
    public UILabel scoreLabel;

    private string text1 = string.Empty;
    private string text2 = string.Empty;

    public void Set(int index, MissionActOtherPlayerData opData) {
        text1 = index + "   " + opData.playerName;
        nameLabel.text = text1;

        text2 = opData.score + "$";
        scoreLabel.text = text2;
    }

    /// <summary>
    /// Restores the texts that OnDisable cleared, so a row re-shown by culling looks unchanged.
    /// </summary>
    void OnEnable() {
        nameLabel.text = text1;
        scoreLabel.text = text2;
    }

    void OnDisable() {
        nameLabel.text = string.Empty;
        scoreLabel.text = string.Empty;
    }
}
