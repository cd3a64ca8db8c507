/*
 * Works out which mission asset bundles still need downloading, then fetches them one after
 * another through AssetBundleLoader and reports combined progress, failure or completion to
 * delegates the caller sets. GetLoader puts the component on a new GameObject and runs InitState,
 * which builds the pending list from the comma-separated name. The caller should check
 * shouldDownload before calling Download, because Download reads bundleNameList[downloaded] and
 * would throw on an empty list. LoadEnd either starts the next bundle or finishes the run, and
 * ReleaseAndDestroy detaches the callbacks before destroying the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMissionBundleLoader : MonoBehaviour
{
    public bool isDownloading = false;
    public bool shouldDownload = false;
    public int downloaded = 0;
    string bundleListString = string.Empty;
    List<string> bundleNameList = new List<string>();
    AssetBundleLoader abLoader;

    public System.Action<MenuMissionBundleLoader> downloadFailedDelegate;
    public System.Action<MenuMissionBundleLoader> downloadEndDelegate;
    public System.Action<MenuMissionBundleLoader, float> downloadRoutineDelegate;

    public string failedError = string.Empty;

    public static MenuMissionBundleLoader GetLoader(string name)
    {
        GameObject go = new GameObject();
        MenuMissionBundleLoader l = go.AddComponent<MenuMissionBundleLoader>();
        l.bundleListString = name;
        l.InitState();
        return l;
    }

    public void InitState()
    {
        // The profile's gun bundle names are added to the comma list so they are fetched along
        // with the mission's own bundles.
        if (Profile.Gun1Name.Equals(string.Empty) == false) bundleListString = bundleListString + "," + Profile.Gun1Name;
        if (Profile.Gun2Name.Equals(string.Empty) == false) bundleListString = bundleListString + "," + Profile.Gun2Name;
        gameObject.name = "MissionBundleLoader:" + bundleListString;
        shouldDownload = false;
        downloaded = 0;
        bundleNameList.Clear();
        string[] bundles = bundleListString.Split(',');
        // Only bundles that are neither local nor already cached are queued, and shouldDownload
        // becomes true as soon as one is found.
        foreach (string s in bundles)
        {
            bool cached = AssetBundleLoader.IsCached(s);
            if (LocalBundleConfigs.IsLocalBundle(s) == false && cached == false)
            {
                bundleNameList.Add(s);
                shouldDownload = true;
            }
        }
    }

    public void Download()
    {
        isDownloading = true;
        // downloaded acts as the index of the next bundle to fetch, so each call loads exactly one
        // bundle.
        abLoader = AssetBundleLoader.GetLoader(bundleNameList[downloaded]);
        abLoader.loadFailed = LoadFailed;
        abLoader.loadRoutine = LoadRoutine;
        abLoader.loadEnd = LoadEnd;
        abLoader.Load();
    }

    private void LoadFailed(AssetBundleLoader assetBundleLoader)
    {
        Debug.Log("Download Faild " + assetBundleLoader.assetBundleName);
        isDownloading = false;
        // Errors are appended without a separator, so failures from repeated attempts pile up in
        // one string.
        failedError += assetBundleLoader.loadError;
        if (downloadFailedDelegate != null)
        {
            downloadFailedDelegate(this);
        }
    }

    private void LoadRoutine(AssetBundleLoader assetBundleLoader, float progress)
    {
        if (downloadRoutineDelegate != null)
        {
            // Progress is spread evenly across bundles, so with 4 bundles, 1 already done and the
            // current one at 0.5, the result is 0.25 + 0.125 = 0.375.
            float preProgress = (float)downloaded / (float)bundleNameList.Count;
            float bundleProgress = progress / bundleNameList.Count;
            downloadRoutineDelegate(this, preProgress + bundleProgress);
        }
    }

    void LoadEnd(AssetBundleLoader loader)
    {
        downloaded++;
        // Only the download matters here, so the bundle and its loaded objects are released right
        // away.
        loader.bundle.Unload(true);
        if (downloaded >= bundleNameList.Count)
        {
            isDownloading = false;
            shouldDownload = false;
            if (downloadEndDelegate != null)
            {
                downloadEndDelegate(this);
            }
        }
        else
        {
            // Starting the next bundle from the end callback makes the downloads run one at a
            // time, in list order.
            Download();
        }
    }

    public void ReleaseAndDestroy()
    {
        // Clearing the callbacks keeps a load that is still running from calling back into this
        // component after it has been destroyed.
        if (abLoader != null)
        {
            abLoader.loadEnd = null;
            abLoader.loadFailed = null;
            abLoader.loadRoutine = null;
        }
        GameObject.Destroy(gameObject);
    }
}
