using UnityEngine;

public class GameCameraController : MonoBehaviour
{
	/// <summary>
	/// Share of a push the camera takes back each second.
	/// </summary>
	const float recoverSpeed = 5f;

	public static GameCameraController INSTANCE;

	public Transform mainCameraTrans;
	public Camera sceneCamera;
	public Camera gunCamera;
	public CameraShakeEffect cameraShake;
	public CameraShakeEffect gunShake;

	Vector3 pushOffset = Vector3.zero;

	void Awake()
	{
		INSTANCE = this;
	}

	void OnDestroy()
	{
		if (INSTANCE == this)
		{
			INSTANCE = null;
		}
	}

	/// <summary>
	/// A hit pushes the camera, which then eases back to its place.
	/// </summary>
	public void ApplyForce(Vector3 force)
	{
		SetOffset(pushOffset + force);
	}

	/// <summary>
	/// Ends a push at once, so the player moves freely again.
	/// </summary>
	public void EnableMove()
	{
		SetOffset(Vector3.zero);
	}

	void Update()
	{
		if (pushOffset.sqrMagnitude > 0)
		{
			SetOffset(Vector3.Lerp(pushOffset, Vector3.zero, Mathf.Clamp01(Time.deltaTime * recoverSpeed)));
		}
	}

	void SetOffset(Vector3 offset)
	{
		mainCameraTrans.localPosition += offset - pushOffset;
		pushOffset = offset;
	}
}
