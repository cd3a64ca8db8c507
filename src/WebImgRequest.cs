using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads one image by name from the asset server; the object removes itself a second after
/// the end or failure callback.
/// </summary>
public class WebImgRequest : MonoBehaviour
{
	public string imgName = string.Empty;
	public Texture texture;
	public string error = string.Empty;

	private Action<WebImgRequest> endAct;
	private Action<WebImgRequest> failedAct;

	public static GameObject Request(string imgName, Action<WebImgRequest> endAct, Action<WebImgRequest> failedAct)
	{
		GameObject go = new GameObject("WebImgRequest:" + imgName);
		WebImgRequest req = go.AddComponent<WebImgRequest>();
		req.imgName = imgName;
		req.endAct = endAct;
		req.failedAct = failedAct;
		return go;
	}

	void Start()
	{
		StartCoroutine(RequestRoutine());
	}

	IEnumerator RequestRoutine()
	{
		WWW www = new WWW(WebURLUtil.ASSET_SERVER + imgName);
		yield return www;
		if (www.error != null)
		{
			error = www.error;
			if (failedAct != null)
			{
				failedAct(this);
			}
		}
		else
		{
			texture = www.texture;
			if (endAct != null)
			{
				endAct(this);
			}
		}
		Destroy(gameObject, 1f);
	}
}
