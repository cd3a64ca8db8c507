/*
 * Level-up celebration. On enable it derives the level from Profile.Exp, shows the level below it
 * and plays a win jingle. When TweenEnd is called, the label switches to the new level, particles
 * stop and gems fall. Update then reveals three bullet objects at set times, each with a fire
 * sound and a screen shake. OK confirms the box and, at level 2, opens the newcomer reward.
 */
using UnityEngine;

public class MessageBoxLevelUp : MonoBehaviour
{
    public UILabel levelLabel;
    public TweenScale scaleTweener;
    public ParticleSystem part1;
    public ParticleSystem part2;
    public GameObject gemObj;
    public GameObject expObj;
    public GameObject bullet1Obj;
    public GameObject bullet2Obj;
    public GameObject bullet3Obj;

    private float timer;
    private int level = 2;
    private bool isTweenEnd;

    private void OnEnable()
    {
        level = CommonTools.GetLevel(Profile.Exp);
        // Shows level - 1 first; for example, a profile at level 5 displays 第4级 until TweenEnd
        // updates it.
        levelLabel.text = "第" + (level - 1) + "级";
        AudioManager.INSTANCE.Play("Bg/win");
    }

    public void TweenEnd()
    {
        scaleTweener.isPingPongLoop = false;
        scaleTweener.Play(true);
        levelLabel.text = "第 " + level + "级";
        part1.enableEmission = false;
        part2.enableEmission = false;
        isTweenEnd = true;
        Menu.INSTANCE.goldEffect.ShowJewelFall(5);
    }

    private void Update()
    {
        if (isTweenEnd)
        {
            timer += Time.unscaledDeltaTime;
            // Bullets appear at 0.5, 0.7 and 0.8 seconds of unscaled time after TweenEnd. The
            // activeSelf test makes each fire only once, and unscaled time keeps the sequence
            // running even with a zero time scale.
            if (timer >= 0.5f && bullet1Obj.activeSelf == false)
            {
                bullet1Obj.SetActive(true);
                AudioManager.INSTANCE.Play("Gun/fire");
                MessageBox.INSTANCE.shakeEffect.StartShake(5, 5, 0, 0.04f, 10, 5);
            }
            if (timer >= 0.7f && bullet2Obj.activeSelf == false)
            {
                bullet2Obj.SetActive(true);
                AudioManager.INSTANCE.Play("Gun/fire");
                MessageBox.INSTANCE.shakeEffect.StartShake(5, 5, 0, 0.04f, 10, 5);
            }
            if (timer >= 0.8f && bullet3Obj.activeSelf == false)
            {
                bullet3Obj.SetActive(true);
                AudioManager.INSTANCE.Play("Gun/fire");
                MessageBox.INSTANCE.shakeEffect.StartShake(5, 5, 0, 0.04f, 10, 5);
            }
        }
    }

    public void OKClick()
    {
        MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play("UI/button1");
        // Reaching level 2 chains straight into the new-comer reward popup.
        if (level == 2)
        {
            MessageBox.INSTANCE.Show(MessageBox.TAG_NEW_COMER_REWARD, 0, 0, 0);
        }
    }
}
