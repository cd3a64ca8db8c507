/*
 * One leaderboard row showing position and player name, and score followed by a dollar sign. The
 * texts are cached, so the labels are emptied when the row is disabled and refilled when it is
 * enabled again.
 */
using UnityEngine;

public class MenuMissionActLeaderBoarderItem : MonoBehaviour {
    public int index;

    public UILabel nameLabel;
    public UILabel scoreLabel;

    private string nameText = string.Empty;
    private string scoreText = string.Empty;

    public void Set(int index, MissionActOtherPlayerData opData) {
        nameText = index + "   " + opData.playerName;
        nameLabel.text = nameText;

        scoreText = opData.score + "$";
        scoreLabel.text = scoreText;
    }

    void OnEnable() {
        nameLabel.text = nameText;
        scoreLabel.text = scoreText;
    }

    void OnDisable() {
        nameLabel.text = string.Empty;
        scoreLabel.text = string.Empty;
    }
}
