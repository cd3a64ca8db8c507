/*
 * Places an object at a fraction of a virtual screen that is 640 units tall, with a width that
 * follows the aspect ratio. It recomputes in Awake and again whenever Update sees the screen size
 * change, and it also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class OffsetByPercent:MonoBehaviour
{
	private float preScreenWidth = 1;
	private float preScreenHeight = 1;
	
  public const float ManualHeight = 640f;

  public float percentX = 0f;

  public float percentY = 0f;

  public bool IsMoveX = true;

  public bool IsMoveY = true;

  void Awake()
  {
    if(SizeAvailable())
    {
      this.Set();
    }
  }
	
	public bool SizeAvailable()
  {
    return Screen.width > 0 && Screen.height > 0;
  }
  
	void Update()
  {
		if(Screen.width != preScreenWidth
		||	Screen.height != preScreenHeight)
		{
    	Set();
    }
  }

  void Set()
  {
		preScreenWidth = Screen.width;
		preScreenHeight = Screen.height;
		// For a 1280×720 screen, the ratio is 1.778 and x is about 1137.8, so percentX 0.5 gives
		// pos.x ≈ 568.9. With percentY 0.25, pos.y is 160.
		float ratio = (float)Screen.width / (float)Screen.height;
    float x = ManualHeight * ratio;
    Vector3 pos = this.transform.localPosition;
    if(IsMoveX)
    {
      pos.x = x * percentX;
    }
    if(IsMoveY)
    {
      pos.y = ManualHeight * percentY;
    }

    this.transform.localPosition = pos;
  }
}
