using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Someone on the stage that the zombies go for instead of the hero (an escort target). A target
/// registers in targets when it starts; behaviour holds its settings as the stage gives them to Show.
/// </summary>
public abstract class ZombieTarget : MonoBehaviour
{
	public static List<ZombieTarget> targets = new List<ZombieTarget>();

	public static bool isExist
	{
		get { return targets.Count > 0; }
	}

	public string behaviour = string.Empty;
	public Vector3 targetPos;
	public Vector3 targetPos2;
	public Action endDelegate;

	/// <summary>
	/// The target nearest to position, or null when there is none.
	/// </summary>
	public static ZombieTarget Get(Vector3 position)
	{
		ZombieTarget nearest = null;
		float min = float.MaxValue;
		foreach (ZombieTarget t in targets)
		{
			float d = Vector3.Distance(t.transform.position, position);
			if (d < min)
			{
				min = d;
				nearest = t;
			}
		}
		return nearest;
	}

	public abstract void Show();

	/// <summary>
	/// What behaviour holds, for the stage editor.
	/// </summary>
	public abstract string GetInfo();

	public abstract void Hit(float dmg);

	protected void OnDestroy()
	{
		targets.Remove(this);
	}
}
