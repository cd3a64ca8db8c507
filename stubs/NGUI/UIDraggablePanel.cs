// Stand-in of NGUI 2.x: UIDraggablePanel (a dragged finger scrolls the panel's content along the panel's longer side).
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	UIPanel mPanel;
	Vector3 mStartPos;
	bool mPressed;

	void Awake()
	{
		mPanel = GetComponent<UIPanel>();
		mStartPos = transform.localPosition;
	}

	public void Press(bool pressed)
	{
		mPressed = pressed;
	}

	/// <summary>
	/// While pressed, the content follows the finger.
	/// </summary>
	public void Drag(Vector2 delta)
	{
		if (mPressed) Move(delta.x, delta.y);
	}

	public void Scroll(float delta)
	{
		Move(delta, delta);
	}

	/// <summary>
	/// Back to where the content started.
	/// </summary>
	public void ResetPosition()
	{
		Vector3 d = mStartPos - transform.localPosition;
		Move(d.x, d.y);
	}

	/// <summary>
	/// Moves the panel and its clip the other way, so the visible window stays and the content slides.
	/// </summary>
	void Move(float dx, float dy)
	{
		Vector4 clip = mPanel.clipRange;
		Vector3 d = clip.z >= clip.w ? new Vector3(dx, 0f, 0f) : new Vector3(0f, dy, 0f);
		transform.localPosition += d;
		clip.x -= d.x;
		clip.y -= d.y;
		mPanel.clipRange = clip;
	}
}
