/*
 * Scales an object by the screen aspect ratio relative to 16:9, or by its inverse, times per-axis
 * factors and raised to pow. It recomputes in Awake and whenever the screen size changes, and it
 * also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleByUIRatio:MonoBehaviour
{
  public const float OriginRatio = 1.7777778f;//16 / 9

	public bool Inverse = false;
	
  public bool IsScaleX = true;
  public bool IsScaleY = true;

  public float scaleX = 1f;
  public float scaleY = 1f;

  public float pow = 1f;
  	
	private float preScreenWidth = 1;
	private float preScreenHeight = 1;
	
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
		// A 4:3 screen gives 1.333 / 1.778 = 0.75, so scaleX 1 yields 0.75. Inverse gives 1.333
		// instead.
		float ratio = (float)Screen.width / (float)Screen.height;
    float x = ratio / OriginRatio * this.scaleX;
    float y = ratio / OriginRatio * this.scaleY;
		
    if(Inverse)
    {
			x = OriginRatio / ratio * this.scaleX;
			y = OriginRatio / ratio * this.scaleY;
    }
		
    // pow is applied after the inverse and the per-axis factors.
    x = Mathf.Pow(x,pow);
    y = Mathf.Pow(y, pow);
    if(!IsScaleX)
    {
      x = this.transform.localScale.x;
    }
    if(!IsScaleY)
    {
      y = this.transform.localScale.y;
    }
    // Z reuses the X value, so depth scales with width.
    this.transform.localScale = new Vector3(x,y,x);
  }
}
