using UnityEngine;

/// <summary>
/// The backdrop behind the arsenal, upgrade and popup screens.
/// </summary>
public class MenuBg : MonoBehaviour
{
	public CameraShakeEffect shakeEffect;

	public void Show()
	{
		gameObject.SetActive(true);
	}
}
