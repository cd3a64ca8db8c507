/*
 * Displays the given text in its content label.
 */
using UnityEngine;

public class MenuSettingsInputBox : MonoBehaviour {
    public UILabel contentLabel;

    public void SetContent (string content) {
        contentLabel.text = content;
    }
}
