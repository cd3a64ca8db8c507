using System;
using UnityEngine;

public class MenuAbs : MonoBehaviour
{
	/// <summary>
	/// Tag of the last screen whose tag was recorded. Hide and ReverseTag leave it, so a popup's
	/// late HideEnd still finds its own tag here.
	/// </summary>
	public static int CurrentTag = -1;

	public Action<MenuAbs> showEndDelegate;
	public Action<MenuAbs> hideEndDelegate;

	int menuTag = -1;

	/// <summary>
	/// Setting it records the tag as shown: Show sets it from TAG, MenuArsenalWeapon.Show(string) directly.
	/// </summary>
	protected int displayMenuTag
	{
		get { return menuTag; }
		set
		{
			menuTag = value;
			if (value < 0)
			{
				return;
			}
			CurrentTag = value;
			Menu.INSTANCE.PushTag(value);
		}
	}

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
