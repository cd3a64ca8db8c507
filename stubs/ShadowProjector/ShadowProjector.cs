// Stand-in of the ShadowProjector asset: a projected blob shadow under a character (no drawing; keeps its size).
using UnityEngine;

public class ShadowProjector : MonoBehaviour
{
	public float ShadowSize { get; set; }
}
