using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads a weapon's asset bundle for the menu (from AssetBundleStorer, else through
/// AssetBundleLoader, downloading it when it is neither local nor cached) and instantiates the
/// weapon model, or its skin texture, from it. The bundle is held in AssetBundleStorer while the
/// loader uses it. A loader that is downloading stays alive until the download ends, even when
/// its user lets go of it; its end callbacks then decide.
/// </summary>
public class MenuWeaponLoader : MonoBehaviour
{
	private static List<MenuWeaponLoader> downloadingLoaders = new List<MenuWeaponLoader>();

	public string weaponName = string.Empty;
	public bool shouldDownload;
	/// <summary>
	/// Skin to show, 1 to 3; GetLoader takes the gun's own.
	/// </summary>
	public int textureLevel = 1;
	public string failedError = string.Empty;
	public GameObject weaponInstance;
	public Texture uit;
	public Vector3 originPos;

	public Action<MenuWeaponLoader> loadEndDelegate;
	public Action<MenuWeaponLoader> loadFailedDelegate;
	public Action<MenuWeaponLoader> instantiateEndDelegate;
	public Action<MenuWeaponLoader, float> downloadRoutineDelegate;

	private bool isDownloading;
	private bool isBundleHeld;

	public static MenuWeaponLoader GetLoader(string weaponName)
	{
		GameObject go = new GameObject("MenuWeaponLoader:" + weaponName);
		MenuWeaponLoader loader = go.AddComponent<MenuWeaponLoader>();
		loader.weaponName = weaponName;
		loader.textureLevel = ProfileGunData.GetGunData(weaponName).textureLevel;
		loader.shouldDownload = AssetBundleStorer.Get(weaponName) == null && MessageBoxDownloadAssets.IsNeedDownload(weaponName);
		return loader;
	}

	/// <summary>
	/// The loader still downloading this weapon, or null.
	/// </summary>
	public static MenuWeaponLoader GetDownloadingLoader(string weaponName)
	{
		foreach (MenuWeaponLoader loader in downloadingLoaders)
		{
			if (loader.weaponName.Equals(weaponName))
			{
				return loader;
			}
		}
		return null;
	}

	public void Load()
	{
		AssetBundle bundle = AssetBundleStorer.Get(weaponName);
		if (bundle != null)
		{
			AssetBundleStorer.Add(weaponName, bundle);
			isBundleHeld = true;
			if (loadEndDelegate != null)
			{
				loadEndDelegate(this);
			}
			return;
		}
		if (shouldDownload)
		{
			isDownloading = true;
			downloadingLoaders.Add(this);
		}
		AssetBundleLoader abLoader = AssetBundleLoader.GetLoader(weaponName);
		abLoader.loadEnd = BundleLoadEnd;
		abLoader.loadFailed = BundleLoadFailed;
		abLoader.loadRoutine = BundleLoadRoutine;
		abLoader.Load();
	}

	private void BundleLoadRoutine(AssetBundleLoader abLoader, float progress)
	{
		if (isDownloading && downloadRoutineDelegate != null)
		{
			downloadRoutineDelegate(this, progress);
		}
	}

	private void BundleLoadEnd(AssetBundleLoader abLoader)
	{
		EndDownload();
		AssetBundleStorer.Add(weaponName, abLoader.bundle);
		isBundleHeld = true;
		if (loadEndDelegate != null)
		{
			loadEndDelegate(this);
		}
	}

	private void BundleLoadFailed(AssetBundleLoader abLoader)
	{
		EndDownload();
		failedError = abLoader.loadError;
		if (loadFailedDelegate != null)
		{
			loadFailedDelegate(this);
		}
	}

	private void EndDownload()
	{
		isDownloading = false;
		downloadingLoaders.Remove(this);
	}

	/// <summary>
	/// Instantiates the model (inactive, at the prefab's position) on the next frame, then calls
	/// instantiateEndDelegate.
	/// </summary>
	public void StartInstantiate()
	{
		StartCoroutine(InstantiateRoutine());
	}

	/// <summary>
	/// Like StartInstantiate, and also sets uit to the skin texture for UI previews.
	/// </summary>
	public void StartInstantiateTexture()
	{
		StartCoroutine(InstantiateRoutine());
		uit = GetSkin();
	}

	IEnumerator InstantiateRoutine()
	{
		yield return null;
		AssetBundle bundle = AssetBundleStorer.Get(weaponName);
		if (bundle == null)
		{
			yield break;
		}
		GameObject prefab = bundle.Load(weaponName, typeof(GameObject)) as GameObject;
		weaponInstance = Instantiate(prefab) as GameObject;
		weaponInstance.SetActive(false);
		originPos = weaponInstance.transform.position;
		Texture skin = GetSkin();
		foreach (Renderer r in weaponInstance.GetComponentsInChildren<Renderer>(true))
		{
			foreach (Material m in r.materials)
			{
				m.SetTexture("_MainTex", skin);
			}
		}
		if (instantiateEndDelegate != null)
		{
			instantiateEndDelegate(this);
		}
	}

	private Texture GetSkin()
	{
		AssetBundle bundle = AssetBundleStorer.Get(weaponName);
		if (bundle == null)
		{
			return null;
		}
		return bundle.Load(weaponName + "_" + textureLevel, typeof(Texture)) as Texture;
	}

	/// <summary>
	/// Drops the model and the loader but keeps the bundle loaded (equipped guns stay in memory).
	/// </summary>
	public void DestroyWeapon()
	{
		if (weaponInstance != null)
		{
			Destroy(weaponInstance);
			weaponInstance = null;
		}
		if (!isDownloading)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Drops the model and the loader and lets go of the bundle, which is unloaded once no loader
	/// holds it.
	/// </summary>
	public void ReleaseAndDestroyWeapon()
	{
		if (weaponInstance != null)
		{
			Destroy(weaponInstance);
			weaponInstance = null;
		}
		if (isDownloading)
		{
			return;
		}
		if (isBundleHeld)
		{
			isBundleHeld = false;
			AssetBundleStorer.Release(weaponName);
		}
		Destroy(gameObject);
	}
}
