/*
 * Sets an orthographic camera's size from the screen aspect ratio relative to 16:9. It recomputes
 * in Awake and whenever the screen size changes.
 */
using UnityEngine;

[RequireComponent( typeof(Camera) )]
[ExecuteInEditMode]
public class ScaleCamSizeByUIRatio:MonoBehaviour
{
  public const float OriginRatio = 1.7777778f;
	
	public bool Inverse = false;
	public bool CalcPow = false;

  public float size = 3.0f;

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
    // On 4:3, x is 0.75. With Inverse it becomes 1.333, so size 3 gives about 4.
    float x = ratio / OriginRatio;
    if(CalcPow)
    {
      x = Mathf.Pow(x ,pow);
    }
    // The power is applied before inversion, so Inverse flips the already powered value.
    if(Inverse)
    {
      x = 1f / x;
    }
    this.camera.orthographicSize = size * x;
  }
}
