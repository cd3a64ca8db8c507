using UnityEngine;

/// <summary>
/// Something in the scene that the hero's shots can hit; each kind answers in its own way.
/// </summary>
public class GameItemInteractive : MonoBehaviour
{
	public virtual void Hit(float dmg, float force, Vector3 forceDir, Vector3 postion, bool isHitByBullet)
	{
	}
}
