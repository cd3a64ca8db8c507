/*
 * Holds the mission UI's parts behind a static INSTANCE. OnDestroy clears INSTANCE only while it
 * still points at this object.
 */
using UnityEngine;

/// <summary>
/// The mission's UI root.
/// </summary>
public class GameMenu : MonoBehaviour
{
	public static GameMenu INSTANCE;

	public GameMenuController gameController;
	public GameTalkController talkController;
	public CameraShakeEffect camShake;
	public Transform effect2PanelTrans;
	public GameMenuEndSniperSucceed sniperSucceed;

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
}
