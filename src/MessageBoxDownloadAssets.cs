/*
 * Runs an ask, download and error flow for a comma-separated list of asset bundles. ResetState
 * must be called first: it shows the ask panel and parses the list. OKClick then starts or retries
 * the download. That step drops bundles that are local or already cached and fetches the rest one
 * at a time, with each AssetBundleLoader success callback starting the next load. Progress fills
 * loadingbar, finishing every bundle reports OK to MessageBox, and any failure switches to the
 * error panel, where OK retries from the remaining bundles.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageBoxDownloadAssets : MonoBehaviour
{
	public GameObject askObject;
	public GameObject downloadObject;
	public GameObject errorObject;
	public UISprite loadingbar;

	public string downloadAssets;
	private List<string> needDownloadAsset;
	private int currentDownloadIndex;

	private int state;//0:ask 1:downloading 2:error

	private void HideAll()
	{
		askObject.SetActive(false);
		downloadObject.SetActive(false);
		errorObject.SetActive(false);
	}

	public void ResetState(string downloadMessage)
	{
		HideAll();
		state = 0;
		askObject.SetActive(true);

		downloadAssets = downloadMessage;
		needDownloadAsset = new List<string>();
		if(downloadMessage != null)
		{
			// RemoveEmptyEntries drops blanks, so "a,,b," yields two entries. A null message
			// leaves the list empty, and StartDownload then cancels the box.
			needDownloadAsset.AddRange(downloadMessage.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries));
		}
		else
		{
			Debug.LogError("No need download!!!");
		}

		Debug.Log(downloadMessage);
	}

	public void OKClick()
	{
		AudioManager.INSTANCE.Play("UI/button1");
		// State 1 has no case, so OK pressed mid-download is ignored and cannot start a second
		// download chain.
		switch (state)
		{
		case 0:
			state = 1;
			HideAll();
			StartDownload();
			break;
		case 2:
			state = 1;
			HideAll();
			StartDownload();
			break;
		}
	}

	public void CancelClick()
	{
		MessageBox.INSTANCE.CancelClick();
		AudioManager.INSTANCE.Play("UI/button1");
	}

    /// <summary>
    /// Returns true at the first entry that is neither local nor cached. An empty or all-comma
    /// string returns false.
    /// </summary>
    public static bool IsNeedDownload(string assets)
    {
        string[] downloadAssets = assets.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string oneAsset in downloadAssets)
        {
            if (LocalBundleConfigs.IsLocalBundle(oneAsset)) continue;
            if (AssetBundleLoader.IsCached(oneAsset)) continue;
            return true;
        }
        return false;
    }

	public void StartDownload()
	{
		loadingbar.fillAmount = 0;

		int assetCount = needDownloadAsset.Count;
		// Walks backwards so RemoveAt does not shift entries that are still to be checked.
		for (int i = assetCount - 1; i >= 0; --i)
		{
			if(LocalBundleConfigs.IsLocalBundle(needDownloadAsset[i]) || AssetBundleLoader.IsCached(needDownloadAsset[i]))
			{
				needDownloadAsset.RemoveAt(i);
			}
		}
		if(needDownloadAsset.Count > 0)
		{
			currentDownloadIndex = 0;
			downloadObject.SetActive(true);
			Download();
		}
		else
		{
			MessageBox.INSTANCE.CancelClick();
			Debug.LogError("no need download " + downloadAssets);
		}
	}

	private void Download()
	{
		string assetPath = needDownloadAsset[currentDownloadIndex];
		AssetBundleLoader loader = AssetBundleLoader.GetLoader(assetPath);
		loader.loadEnd = DownloadOneSuccess;
		loader.loadFailed = DownloadOneFailed;
		loader.loadRoutine = DownloadOneRoutine;
		loader.Load();
	}
	private void DownloadOneSuccess(AssetBundleLoader loader)
	{
		// The freshly downloaded bundle is unloaded at once, together with objects loaded from it.
		// Later checks rely on IsCached rather than on a live bundle.
		if(loader != null) loader.www.assetBundle.Unload(true);
		++currentDownloadIndex;
		if(currentDownloadIndex >= needDownloadAsset.Count)
		{
			DownloadSuccess();
		}
		else
		{
			Download();
		}
	}
	private void DownloadOneFailed(AssetBundleLoader loader)
	{
		DownloadFailed();
	}
	private void DownloadOneRoutine(AssetBundleLoader loader, float value)
	{
		// Progress counts finished bundles plus the current one's fraction: with 4 bundles, index
		// 1 at 0.5 gives (1 + 0.5) / 4 = 0.375. Max(1, …) keeps the divisor non-zero.
		float f = (currentDownloadIndex + value) / Mathf.Max(1, needDownloadAsset.Count);
		f = Mathf.Clamp01(f);
		loadingbar.fillAmount = f;
	}
	public void DownloadSuccess()
	{
        Toast.Show("下载成功，武器已经装备", 1);
		MessageBox.INSTANCE.OKClick();
	}
	public void DownloadFailed()
	{
		state = 2;
		HideAll();
		errorObject.SetActive(true);
	}
}
