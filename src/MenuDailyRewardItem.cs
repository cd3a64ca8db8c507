/*
 * Fills one day cell with the reward icon and a title made of the type glyph and its count. The
 * cell then takes one of three states: claimable with the light and background, claimed with the
 * mark, or pending with all three hidden.
 */
using System;
using UnityEngine;

public class MenuDailyRewardItem : MonoBehaviour
{
    public UISprite rewardBg;
    public UILabel titleLabel;
    public UILabel dayLabel;
    public MenuMissionActRewardItem rewardItem;
    public GameObject lightObj;
    public GameObject rewardedObj;

    public void SetItem(bool canReward, bool isRewarded, ProfileDailyRewardData data)
    {
        rewardItem.SetReward(data.rwd1Type, data.rwd1Info);

        int count = 1;

        try
        {
            // Non-numeric reward info falls back to a count of 1. For example, "abc" produces a
            // title ending in 1.
            count = int.Parse(data.rwd1Info);
        }
        catch (Exception)
        {
            count = 1;
        }

        titleLabel.text = CommonTools.GetFontChar(data.rwd1Type) + " " + count;

        if (canReward)
        {
            lightObj.SetActive(true);
            rewardedObj.SetActive(false);
            rewardBg.gameObject.SetActive(true);
        }
        else
        {
            lightObj.SetActive(false);
            rewardBg.gameObject.SetActive(false);
            if (isRewarded)
            {
                rewardedObj.SetActive(true);
            }
            else
            {
                rewardedObj.SetActive(false);
            }
        }
    }
}
