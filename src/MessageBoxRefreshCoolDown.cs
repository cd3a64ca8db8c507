/*
 * Confirming asks the main server for the time while a loader is shown. On success the dialog
 * closes; on failure the loader is removed, the error is logged and a toast appears, leaving the
 * dialog open.
 */
using UnityEngine;
using LitJson;

public class MessageBoxRefreshCoolDown : MonoBehaviour 
{
    public UILabel contentLabel;
    public  static string actID = string.Empty;

    public void Set(string content)
    {
        contentLabel.text = content; 
    }

    public void OKClick()
    {
        Menu.INSTANCE.mLoadController.AddLoader();
        WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=time" + IabController.URLAddString(), RequestRefreshEnd, RequestRefreshFailed);

        AudioManager.INSTANCE.Play("UI/button1");
    }

    public void CancelClick()
    {
        MessageBox.INSTANCE.CancelClick();
        AudioManager.INSTANCE.Play("UI/button1");
    }


    //刷新时间请求成功
    void RequestRefreshEnd(WebTextRequest textRequest)
    {
        Debug.Log("Done");

        // Both callbacks remove the loader that OKClick added, so the loader count stays balanced.
        Menu.INSTANCE.mLoadController.RemoveLoader();

        MessageBox.INSTANCE.OKClick();
    }

    //刷新时间请求失败
    void RequestRefreshFailed(WebTextRequest textRequest)
    {
        Debug.Log("Failed");
        Menu.INSTANCE.mLoadController.RemoveLoader();

        Debug.LogError(textRequest.error);
        Toast.Show("Request Failed",5);  
    }
}
