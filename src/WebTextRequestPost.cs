/*
 * Posts a string body to a URL and reports the text reply through one of two callbacks, hosted on
 * a GameObject that removes itself one second after the outcome. Request creates the object and
 * returns it, and Start records the time and starts the coroutine. The coroutine stops waiting
 * after the timeout, five seconds by default. A timeout, a network error, or a reply starting with
 * "null" or "error" goes to failedAction with error set, and any other reply goes to endAction.
 */
using UnityEngine;
using System.Collections;

public class WebTextRequestPost : MonoBehaviour {

	const float destroyDelay = 1.0f;
	
	public string postStr;

	public System.Action<WebTextRequestPost> endAction;
	
	public System.Action<WebTextRequestPost> failedAction;
	
	float requestTime;

	public string url = string.Empty;

	public string text = string.Empty;
	
	public string error = string.Empty;
	
	float timeout = 5.0f;
	
	public static GameObject Request(string url ,string postStr, System.Action<WebTextRequestPost> endAction , System.Action<WebTextRequestPost> failedAction , float timeout){
		GameObject go = new GameObject("WebTextRequestPost:" + url);
		WebTextRequestPost req = go.AddComponent<WebTextRequestPost>();
		req.url = url;
		req.postStr = postStr;
		req.endAction = endAction;
		req.failedAction = failedAction;
		req.timeout = timeout;
		return go;
	}
	
	public static GameObject Request(string url , string postStr, System.Action<WebTextRequestPost> endAction , System.Action<WebTextRequestPost> failedAction){
		GameObject go = new GameObject("WebTextRequestPost:" + url);
		WebTextRequestPost req = go.AddComponent<WebTextRequestPost>();
		req.url = url;
		req.postStr = postStr;
		req.endAction = endAction;
		req.failedAction = failedAction;
		return go;
	}
	
	void Start(){
		requestTime = Time.realtimeSinceStartup;
		StartCoroutine( RequestRoutine() );
	}
	
	IEnumerator RequestRoutine(){

		// The body bytes come from System.Text.Encoding.Default rather than a fixed encoding, and
		// passing a body to WWW makes the request a POST.
		WWW www = new WWW(url , System.Text.Encoding.Default.GetBytes(postStr) );
		bool isForceStop = false;
		// Elapsed time is checked each frame, and once the timeout passes the coroutine stops
		// waiting and leaves the WWW unfinished.
		while(!isForceStop && !www.isDone)
		{
			if(Time.realtimeSinceStartup - requestTime > this.timeout)
			{
				isForceStop = true;
			}
			yield return null;
		}
		
		if(isForceStop)
		{
			error = "Request Time Out";
			if(failedAction != null)
			{
				failedAction(this);
			}
		}else{
			if(www.error != null)
			{
				error = www.error;
				if(failedAction != null)
				{
					failedAction(this);
				}
			}else{
				text = www.text;
				if(text.StartsWith("null"))
				{
					error = "No Data";
					if(failedAction != null)
					{
						failedAction(this);
					}
				}else if(text.StartsWith("error")){
					
					error = text;
					if(failedAction != null)
					{
						failedAction(this);
					}	
				}else if(endAction != null)
				{
					endAction(this);
				}
			}
		}
		yield return null;
		Destroy(gameObject , destroyDelay);
	}
}
