using System;
using UnityEngine;

public class MenuAbs : MonoBehaviour
{
	/// <summary>
	/// Tag of the last screen whose base.Show ran. Hide and ReverseTag leave it, so a popup's
	/// late HideEnd still finds its own tag here.
	/// </summary>
	public static int CurrentTag = -1;

	public Action<MenuAbs> showEndDelegate;
	public Action<MenuAbs> hideEndDelegate;

	protected int displayMenuTag = -1;

	/// <summary>
	/// Bars, loaders and overlays keep -1: their Show records no tag.
	/// </summary>
	public virtual int TAG
	{
		get { return -1; }
	}

	public virtual void Show()
	{
		displayMenuTag = TAG;
		if (displayMenuTag < 0)
		{
			return;
		}
		CurrentTag = displayMenuTag;
		Menu.INSTANCE.PushTag(displayMenuTag);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}

	public virtual void BackClick()
	{
		Hide();
	}
}
