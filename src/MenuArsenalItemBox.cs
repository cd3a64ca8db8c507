/*
 * Runs a reward box's opening sequence and grants its reward. Open starts the position and
 * rotation tweens. AnimEnd switches on the Animator, plays the "OPEN" clip and a sound. BoxOpened
 * arrives through MenuArsenalItemBoxAnim, lights the box and starts FadeRoutine. That coroutine
 * shows the reward after 0.5 seconds, hooks FadeEnd to the message box, and turns menu touch back
 * on one second later. FadeEnd then refreshes the arsenal box list and destroys this box.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class MenuArsenalItemBox : MonoBehaviour {

    public TweenPosition posTweener;
    public TweenRotation rotTweener;
    public GameObject light2Obj;
    public Animator anim;

    public string itemName = string.Empty;

    public void Open()
    {
        posTweener.Play(true);
        rotTweener.Play(true);
    }

    public void AnimEnd()
    {
        anim.enabled = true;
        anim.Play("OPEN");
        AudioManager.INSTANCE.Play("UI/boxopen");
    }

    public void BoxOpened()
    {
        light2Obj.SetActive(true);
        StartCoroutine("FadeRoutine");
    }

    IEnumerator FadeRoutine()
    {
        yield return new WaitForSeconds(0.5f);
        ShowReward();
        // This is registered after ShowReward has opened the message box, so FadeEnd becomes the
        // action for that reward message.
        MessageBox.INSTANCE.SetAction(new Action(FadeEnd));
        yield return new WaitForSeconds(1.0f);
        Menu.SetTouchable(true);
    }

    void FadeEnd()
    {
        Menu.INSTANCE.mArsenalItem.RefreshBox();
        Destroy(gameObject);
    }

    void ShowReward()
    {
        // The record prefab is found by the path "UI/" + itemName + "_record", so itemName must
        // match a prefab with that name. The prize text comes from the prefab's ProfileBoxRecord.
        ProfileBoxRecord bobj = PrefabResources.Get("UI/" + itemName + "_record").GetComponent<ProfileBoxRecord>();
        string prize = bobj.GetRewardStr();
        if (itemName.Equals("boxsilver"))
        {
            int id = 2;
            float newone = UnityEngine.Random.Range(0, 1.0f);
            if (newone <= 0.3f)
                id = 2;
            else if (newone <= 0.6f)
                id = 3;
            else if (newone <= 0.79f)
                id = 4;
            else if (newone <= 0.85f)
                id = 5;
            else if (newone <= 0.9f)
                id = 6;
            else if (newone <= 0.94f)
                id = 7;
            else if (newone <= 0.97f)
                id = 8;
            else if (newone <= 0.99f)
                id = 9;
            else
                id = 10;
        }
        else if (itemName.Equals("boxgold"))
        {
            bool isNew = false;
            if (Profile.goldOpenTimes <= 0)
            {
                isNew = true;
            }
            else
            {
                float newone = UnityEngine.Random.Range(0, 1.0f);
                if (newone <= 0.1f)
                    isNew = true;
                else
                    isNew = false;
            }

            Profile.goldOpenTimes++;
        }
        else
        {
            // Any name other than "boxsilver" or "boxgold" counts as a copper opening; silver
            // openings change no counter.
            Profile.copperOpenTimes++;
        }
        // Saves the updated counters before the reward message is shown.
        Profile.UpdateBase();
        MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, prize);
    }
}
