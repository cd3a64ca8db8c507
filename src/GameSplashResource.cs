/*
 * Finds the basic bundles that are neither local nor already cached at their configured version,
 * then downloads them one at a time, starting each next download from the previous one's success
 * callback. downloadIndex and stepSize carry progress between callbacks, and sizeList lines up
 * index for index with downloadList. When nothing needs downloading, or the last download
 * finishes, it sets the static flag, loads resources and then starts GameSplash.
 */
using System.Collections.Generic;

public class GameSplashResource : UnityEngine.MonoBehaviour
{
    public UILabel infoLabel;

    public static bool isDataAvailable = false;

    int downloadIndex;

    List<string> downloadList;
    List<int> sizeList;

    string totalSize;
    int stepSize;

    void Start()
    {
        Load();
    }

    public void Load()
    {
        int basicBundleCount = Constants.basicBundle.Length;
        this.downloadList = new List<string>();
        this.sizeList = new List<int>();

        // A mismatch is only logged; the loop below still reads basicBundleSize by the same index
        // i.
        if (Constants.basicBundleSize.Length != Constants.basicBundle.Length)
        {
            UnityEngine.Debug.LogError("Alert size error");
        }

        for (int i = 0; i < basicBundleCount; i++)
        {
            string bundleName = Constants.basicBundle[i];
            if (!LocalBundleConfigs.IsLocalBundle(bundleName))
            {
                string url = AssetBundleLoader.hostURL + bundleName + AssetBundleLoader.extension;
                if (!UnityEngine.Caching.IsVersionCached(url, BundleVersionConfigs.GetVersion(bundleName)))
                {
                    UnityEngine.Debug.Log("need load" + bundleName);
                    downloadList.Add(bundleName);
                    sizeList.Add(Constants.basicBundleSize[i]);
                }
            }
        }

        if (downloadList.Count > 0)
        {
            int size = 0;
            foreach (var curSize in sizeList)
            {
                size += curSize;
            }
            // Sizes 512 and 1536 sum to 2048, shown as "2.00M".
            totalSize = (size/1024f).ToString("#0.00M");
            infoLabel.text = "下载中:";
            DownLoadObject();
        }
        else
        {
            OnDataGot();
        }
    }

    void OnDataGot()
    {
        isDataAvailable = true;
        ResourcesAdv.Load(()=>
        {
            GetComponent<GameSplash>().DoStart();
        });
    }

    void DownLoadObject()
    {
        AssetBundleLoader loader = AssetBundleLoader.GetLoader(downloadList[downloadIndex]);

        loader.loadFailed = LoadFailed;
        loader.loadEnd = LoadSuccess;
        loader.loadRoutine = LoadRoutine;

        loader.Load();
    }

    void LoadFailed(AssetBundleLoader loader)
    {
        // The chain stops here: downloadIndex is unchanged and nothing retries.
        this.infoLabel.text = "下载失败";
    }

    void LoadSuccess(AssetBundleLoader loader)
    {
        // This adds the finished bundle's size before the index moves on, so stepSize counts only
        // completed downloads.
        this.stepSize += this.sizeList[downloadIndex];

        this.downloadIndex++;
        loader.bundle.Unload(true);

        if (downloadIndex >= downloadList.Count)
        {
            this.OnDataGot();
            this.infoLabel.text = "下载完成，开始加载";
        }
        else
        {
            this.DownLoadObject();
        }
    }

    void LoadRoutine(AssetBundleLoader loader, float progress)
    {
        // With stepSize 1024, progress 0.5 and a current size of 2048, this gives (1024 + 1024) /
        // 1024, shown as "2.00M".
        string cur = ((this.stepSize + progress * this.sizeList[this.downloadIndex]) / 1024f).ToString("#0.00M");

        this.infoLabel.text = "下载中:" + cur + "/" + this.totalSize;
    }
}
