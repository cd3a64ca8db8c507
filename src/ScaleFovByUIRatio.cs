/*
 * Sets a perspective camera's field of view from the screen aspect ratio relative to 16:9, either
 * scaling the angle directly or scaling the sine of half the angle. It recomputes in Awake and
 * whenever the screen size changes.
 */
using UnityEngine;

[RequireComponent( typeof(Camera) )]
[ExecuteInEditMode]
public class ScaleFovByUIRatio:MonoBehaviour
{
  public const float OriginRatio = 1.7777778f;
	
  public bool Inverse = false;
  public bool CalcPow = false;

  public float fov = 60.0f;
  public bool CalcSin = true;
  public float pow = 1.0f;
	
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
    float ratio = (float)Screen.width / (float)Screen.height;
    float x = ratio / OriginRatio;
    if(CalcPow)
    {
      x = Mathf.Pow(x ,pow);
    }
    if(Inverse)
    {
      x = 1 / x;
    }
    float newFov = 60;
    if(CalcSin)
    {
      // The half angle's sine is scaled and then converted back. For example, fov 60 with x 0.75
      // gives sin 30° × 0.75 = 0.375, and asin × 2 ≈ 44.0°. The scaled sine must not exceed 1.
      newFov = Mathf.Asin(Mathf.Sin(fov * Mathf.PI / 360) * x) * 360 / Mathf.PI;
    }else{
      newFov = fov * x;
    }
    this.camera.fieldOfView = newFov;
  }
}
