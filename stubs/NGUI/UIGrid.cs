// Stand-in of NGUI 2.x: UIGrid (one horizontal row of cells of NGUI's default size, 200 units).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	const float cellWidth = 200f;

	public bool repositionNow = false;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Puts the active children side by side in their order, one cell apart, from the grid's origin.
	/// </summary>
	public void Reposition()
	{
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(cellWidth * x, 0f, t.localPosition.z);
			x++;
		}
	}
}
