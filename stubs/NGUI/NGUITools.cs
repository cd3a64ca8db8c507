// Stand-in of NGUI 2.x: NGUITools (the helpers the game calls).
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// The component on the object itself or on its nearest ancestor that has one.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}
}
