// Stand-in of NGUI 2.x: UITexture (keeps its texture; no drawing).
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}
