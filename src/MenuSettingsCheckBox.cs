/*
 * Shows one of two icons from a checked flag: the check icon when set, the background icon when
 * cleared.
 */
using UnityEngine;

public class MenuSettingsCheckBox : MonoBehaviour {
    public GameObject checkIcon;
    public GameObject checkIconbg;
    private bool isChecked = true;

    public void SetCheck (bool isChecked) {
        this.isChecked = isChecked;
        if (isChecked) {
            checkIcon.SetActive (true);
            checkIconbg.SetActive (false);
        } else {
            checkIcon.SetActive (false);
            checkIconbg.SetActive (true);
        }

    }
}
