/*
 * Shows a gift-code screen when the package check and the run count allow it. ShowDialog gathers a
 * code, trims it, cuts it to 16 characters and strips characters above 128. OKClick then installs
 * a result callback on GiftController and requests the gift, or shows a toast when the code is
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSplashBonjour : MonoBehaviour {

    public UILabel codeLabel;

    public string splashTitle;
    public string splashContent;
    public string emptyCode;

    private string codeText = string.Empty;

    void Awake()
    {
        if (ChinaConfigure.LogcatCode.Equals(Constants.packageName))
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Stays visible unless Profile.runCount is 106.
            gameObject.SetActive(Profile.runCount != 106);
        }
    }

    public void OKClick()
    {
        // The callback is set before RequestGift so the result of this request reaches it; only a
        // success with index 106 hides the screen.
        GiftController.INSTANCE.EndAct = delegate(bool isSuccess, int index) {

            if(isSuccess && index == 106)
            {
                gameObject.SetActive(false);
            }
            
            Debug.Log("End:" + isSuccess);
        };

        if(!codeText.Equals(string.Empty))
        {
            GiftController.INSTANCE.RequestGift(codeText);
        }
        else
        {
            Toast.Show(emptyCode, 1);
        }
        
    }

    void ShowDialog()
    {
        
        AndroidInputNameBox.Show(codeText, splashTitle,
            splashContent,
            delegate(AndroidInputNameBox inputbox)
            {
                codeText = inputbox.text.Trim();
                if(codeText.Length > 16)
                {
                    codeText = codeText.Substring(0, 16);
                }

                List<char> charList = new List<char>(codeText.ToCharArray());

                int length = charList.Count;
                // Walking backward keeps RemoveAt from shifting characters not yet checked.
                // Example: "ab中c" becomes "abc". Code 128 itself is kept.
                for(int i = length - 1; i >= 0; i--)
                {
                    if(charList[i] > 128)
                    {
                        charList.RemoveAt(i);
                    }
                }
                
                codeLabel.text = codeText = new string(charList.ToArray());

            },18);
        
    }

    public void CancelClick()
    {
        // Cancelling closes the whole application.
        Application.Quit();
    }
}
