/*
 * Counts frames until the time summed from UpdateRealTimeDelta passes one second, then shows that
 * count as an FPS label at the bottom left, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraFPS : IgnoreTimeScale{
	
	private float timer;
	private int fps,count;
	
	private void Awake() 
	{
		timer = 0f;
	}
 
 
	private void  Update()
	{
		count ++;
		timer += UpdateRealTimeDelta();
		if(timer > 1) 
		{
			timer = 0;
			fps = count;
			count = 0;
		}
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect (10,Screen.height-30,150,30),fps + " FPS");
	}
}
