// Stand-in of NGUI 2.x: UIRoot (pixel-perfect root: the UI is as many units high as the screen has pixels).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int activeHeight
	{
		get { return Screen.height; }
	}
}
