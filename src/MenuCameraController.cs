using UnityEngine;

/// <summary>
/// Switches the menu's 3D cameras: the menu scene, the hero on the main menu, and the gun views
/// (2: arsenal and upgrade, 3: equipping, 4: the daily offer).
/// </summary>
public class MenuCameraController : MonoBehaviour
{
	public GameObject sceneCamera;
	public GameObject humanCamera;
	public GameObject gunCamera2;
	public GameObject gunCamera3;
	public GameObject gunCamera4;
	public CameraShakeEffect cam2Shake;

	public void ShowHumanCamera()
	{
		humanCamera.SetActive(true);
	}

	public void DismissHumanCamera()
	{
		humanCamera.SetActive(false);
	}

	public void ShowCameraGun2()
	{
		gunCamera2.SetActive(true);
		sceneCamera.SetActive(false);
	}

	public void ShowCameraScene()
	{
		sceneCamera.SetActive(true);
		gunCamera2.SetActive(false);
	}

	public void HideCameraGun3()
	{
		gunCamera3.SetActive(false);
	}
}
