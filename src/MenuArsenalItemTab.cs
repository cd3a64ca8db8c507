/*
 * A clickable item tab that reports its index through optional click, press and release callbacks.
 * It also shows an item's label sprite, plus an icon when the item is one of the profile's two
 * chosen items.
 */
using UnityEngine;
using System;

public class MenuArsenalItemTab : MonoBehaviour {

    public UISprite label;
    public UISprite iconSprite;
    public UISprite bg;
    
    /// <summary>
    /// Set from code rather than the Inspector; it is the value passed to every callback.
    /// </summary>
    [HideInInspector]
    public int index;

    public Action<int> clickDelegate;
    public Action<int> pressDelegate;
    public Action<int> releaseDelegate;

    public void OnClick()
    {
        if (clickDelegate != null)
        {
            clickDelegate(index);
        }
    }

    public void OnPress(bool isPressed)
    {
        // NGUI sends OnPress with true on touch down and false on release, so one handler drives
        // both callbacks.
        if (isPressed)
        {
            if (pressDelegate != null)
            {
                pressDelegate(index);
            }
        }
        else
        {
            if (releaseDelegate != null)
            {
                releaseDelegate(index);
            }
        }
    }

	public void SetText (string name, string text) {
        // Maps the display text to a label sprite. Text that matches no case keeps the previous
        // spriteName, but MakePixelPerfect still runs.
        switch (text.ToUpper())
        {
            case "手雷":
                label.spriteName = "item_grenade";
                break;
            case "一次性血包":
                label.spriteName = "item_aid";
                break;
            case "子弹箱":
                label.spriteName = "item_ammo";
                break;
            case "肾上腺素":
                label.spriteName = "item_needle";
                break;
            case "黄金子弹":
                label.spriteName = "item_bullet";
                break;
            case "青铜宝箱":
                label.spriteName = "item_box1";
                break;
            case "白银宝箱":
                label.spriteName = "item_box2";
                break;
            case "黄金宝箱":
                label.spriteName = "item_box3";
                break;
            case "金枪鱼罐头":
                label.spriteName = "item_tuna";
                break;
            case "牛肉罐头":
                label.spriteName = "item_beef";
                break;
        }
        label.MakePixelPerfect();
        // The marker is decided by name, not text, by comparing it with Item1Name and Item2Name.
        if (Profile.Item1Name.Equals(name) || Profile.Item2Name.Equals(name))
        {
            iconSprite.gameObject.SetActive(true);
        }
        else
        {
            iconSprite.gameObject.SetActive(false);
        }
    }
}
