/*
 * Fills empty main textures of a scene-held list of UI atlases from the "Atlases" asset bundle,
 * then runs a one-shot callback. Awake keeps the component across scene loads and stores it
 * statically, so Load must run after Awake; the success handler saves the bundle statically, and
 * the name-based texture lookup then reads it.
 */
using UnityEngine;

public class AtlasResources : MonoBehaviour {
	static System.Action loadSuccessEvent;
	private static UnityEngine.AssetBundle ab;
	public UIAtlas[] atlasList;
	static AtlasResources INSTANCE;
	private static bool isLoad = false;
	void Awake()
	{
		DontDestroyOnLoad(this);
		INSTANCE = this;
	}
	public static void Load(System.Action act){
		loadSuccessEvent = act;
		AssetBundleLoader loader = AssetBundleLoader.GetLoader("Atlases");
		loader.loadEnd = LoadSuccess;
		loader.loadFailed = LoadFailed;
		loader.Load();
	}

	static void LoadSuccess(AssetBundleLoader assetloader)
	{
		ab = assetloader.www.assetBundle;
		int len = INSTANCE.atlasList.Length;
		for(int i=0;i<len;i++)
		{
			UIAtlas atlas = INSTANCE.atlasList [i];
			Texture txtur = atlas.spriteMaterial.GetTexture("_MainTex");
			// Atlases that already have a texture are skipped; only empty ones are filled from the
			// bundle.
			if(txtur==null)
			{
				Debug.Log("load "+atlas.name);
				atlas.spriteMaterial.SetTexture("_MainTex",Load(atlas.name));
			}
			else
			{
				Debug.Log("no need load "+atlas.name);
			}
		}
		LoadSuccess ();
	}
	/// <summary>
	/// On failure the stored callback is neither run nor cleared.
	/// </summary>
	static void LoadFailed(AssetBundleLoader assetloader){
		isLoad = false;
	}
	public static Texture Load(string name){
		if(ab.Contains(name)){
			GameObject atlasObject = ab.Load (name,typeof(GameObject)) as GameObject;
			return atlasObject.GetComponent<UIAtlas>().spriteMaterial.GetTexture("_MainTex");
		}
		return null;
	}
	private static void LoadSuccess()
	{
		isLoad = true;
		if(loadSuccessEvent != null)
		{
			loadSuccessEvent();
		}
		loadSuccessEvent = null;
	}

}
