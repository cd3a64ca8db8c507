/*
 * Scales an object so that its width, OriginX units at scale 1, spans the full width of a virtual
 * screen 640 units tall. Y follows X unless IsConstraint is off, in which case Y fills the 640
 * height. The scale is recomputed in Awake and whenever the screen size changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleByUIFullX:MonoBehaviour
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
    // For 1280×720 with OriginX 100, x is about 1137.8, so scaleX is about 11.38.
    float x = ManualHeight * Screen.width / Screen.height;
    float scaleX = x / OriginX;
    float scaleY = scaleX;
    if(!IsConstraint)
    {
      scaleY = ManualHeight / OriginY;
    }
    // An axis that is switched off keeps its current scale, so another component can drive it.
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
