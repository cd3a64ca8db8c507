using UnityEngine;

public class GameCameraController : MonoBehaviour
{
	/// <summary>
	/// Share of a push the camera takes back each second.
	/// </summary>
	const float recoverSpeed = 5f;
	/// <summary>
	/// Degrees the view turns for a pixel of drag at sensitivity 1, and how far it looks up or down.
	/// </summary>
	const float turnSpeed = 0.1f;
	const float maxPitch = 30f;

	public static GameCameraController INSTANCE;

	public Transform mainCameraTrans;
	public Camera sceneCamera;
	public Camera gunCamera;
	public CameraShakeEffect cameraShake;
	public CameraShakeEffect gunShake;
	public GameCameraTouchPad touchPad;

	Vector3 pushOffset = Vector3.zero;

	void Awake()
	{
		INSTANCE = this;
	}

	void Start()
	{
		touchPad.onDrag = Turn;
	}

	/// <summary>
	/// A drag on the touch pad turns the view by the settings' sensitivity; the cameras under mainCameraTrans follow.
	/// </summary>
	void Turn(Vector2 delta)
	{
		Vector3 angles = mainCameraTrans.localEulerAngles;
		float pitch = (angles.x > 180 ? angles.x - 360 : angles.x) - delta.y * turnSpeed * Profile.sensitive;
		mainCameraTrans.localEulerAngles = new Vector3(Mathf.Clamp(pitch, -maxPitch, maxPitch), angles.y + delta.x * turnSpeed * Profile.sensitive, 0);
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
