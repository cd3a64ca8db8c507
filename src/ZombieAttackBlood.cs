using UnityEngine;

/// <summary>
/// The blood a zombie's blow leaves on the screen: a copy of the effect prefab on the game menu's effect
/// panel, at a UI position, turned by angle (dir 1 mirrors it), gone after a while.
/// </summary>
public class ZombieAttackBlood
{
	const float lifeTime = 2f;

	public static void Show(string prefab, Vector3 pos, int dir, float angle)
	{
		Transform blood = Object.Instantiate(PrefabResources.Get(prefab)) as Transform;
		blood.parent = GameMenu.INSTANCE.effect2PanelTrans;
		blood.localPosition = pos;
		blood.localEulerAngles = new Vector3(0, dir == 1 ? 180 : 0, angle);
		blood.localScale = Vector3.one;
		blood.gameObject.SetActive(true);
		Object.Destroy(blood.gameObject, lifeTime);
	}
}
