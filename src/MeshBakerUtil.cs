using UnityEngine;

public class MeshBakerUtil
{
	/// <summary>
	/// The first object named so under root, root included, inactive ones too.
	/// </summary>
	public static GameObject GetGameObject(GameObject root, string name)
	{
		foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
		{
			if (t.name == name)
			{
				return t.gameObject;
			}
		}
		return null;
	}

	public static T GetComponent<T>(GameObject root) where T : Component
	{
		T[] components = root.GetComponentsInChildren<T>(true);
		return components.Length > 0 ? components[0] : null;
	}
}
