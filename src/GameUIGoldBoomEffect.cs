using UnityEngine;

/// <summary>
/// A burst of coins on the UI; it clears itself.
/// </summary>
public class GameUIGoldBoomEffect : MonoBehaviour
{
	const float showTime = 1.5f;

	public static void Show(Transform parent, int count, Vector3 offset)
	{
		GameUIGoldBoomEffect boom = new GameObject("GoldBoom").AddComponent<GameUIGoldBoomEffect>();
		boom.transform.parent = parent;
		boom.transform.localPosition = offset;
		Destroy(boom.gameObject, showTime);
	}
}
