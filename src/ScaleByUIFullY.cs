/*
 * Scales an object so that its height, OriginY units at scale 1, fills a virtual screen 640 units
 * tall. X follows Y unless IsConstraint is off, in which case X spans the screen width derived
 * from the aspect ratio. The scale is recomputed in Awake and whenever the screen size changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleByUIFullY:MonoBehaviour
{
  public const float ManualHeight = 640f;
  public float OriginX = 100f;
  public float OriginY = 100f;
  public bool IsConstraint = true;
  public bool IsScaleX = true;
  public bool IsScaleY = true;
  	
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
    // The result does not depend on the aspect ratio; for example, OriginY 100 gives a scale of
    // 6.4 on any screen.
    float scaleY = ManualHeight / OriginY;
    float scaleX = scaleY;
    if(!IsConstraint)
    {
      // For 1280×720 with OriginX 100, x is about 1137.8, so scaleX is about 11.38.
      float x = ManualHeight * Screen.width / Screen.height;
      scaleX = x / OriginX;
    }
    if(!IsScaleX)
    {
      scaleX = this.transform.localScale.x;
    }
    if(!IsScaleY)
    {
      scaleY = this.transform.localScale.y;
    }
    this.transform.localScale = new Vector3(scaleX,scaleY,1f);
  }
}
