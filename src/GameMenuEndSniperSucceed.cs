/*
 * Plays a timed mission-success screen, driven by Time.unscaledDeltaTime so it keeps running when
 * Time.timeScale is zero. Each frame Update advances one timer and switches on each element once
 * its threshold passes: background at once, reward counters at 0.25 s, title and music at 1.2 s,
 * particles at 1.4 s, shake at 1.5 s, continue at 3 s. SetReward should be called before 0.25 s,
 * because ShowCount reads the stored rewards then.
 */
using UnityEngine;

public class GameMenuEndSniperSucceed : MonoBehaviour
{
    const float bloodBgShowTime = 0f;
    const float particleShowTime = 1.4f;
    public const float titleShowTime = 1.2f;
    const float shakeShowTime = 1.5f;
    const float continueShowTime = 3f;

    const float countShowTime = 0.25f;

    public GameObject bloodBgObj;

    public GameObject particleObj;

    public GameObject titleObj;

    public ParticleSystem particleSys;

    public CameraShakeEffect shakeEffect;

    public GameObject continueObj;

    public GameObject countObj;

    public TweenLabelNumber missionCountTweener;

    public TweenLabelNumber killCountTweener;

    public TweenLabelNumber headshotCountTweener;

    public TweenLabelNumber totalCountTweener;

    /// <summary>
    /// Seconds since updates began; it is never reset, so each step fires once per instance.
    /// </summary>
    float timer = 0f;

    /// <summary>
    /// A shake has no active state to test, so this flag stops it restarting every frame.
    /// </summary>
    bool isShaked = false;

    public CMissionName missionName;

    int missionReward = 0;

    int killReward = 0;

    int headshotReward = 0;

    // Update is called once per frame
    void Update()
    {
        timer += Time.unscaledDeltaTime;

        // Pairing each threshold with activeSelf makes it fire once, though an object deactivated
        // elsewhere after its time is re-enabled next frame.
        if (timer >= bloodBgShowTime && !bloodBgObj.activeSelf)
            bloodBgObj.SetActive(true);

        if (timer >= continueShowTime && !continueObj.activeSelf)
            continueObj.SetActive(true);

        if (timer >= titleShowTime && !titleObj.activeSelf)
        {
            titleObj.SetActive(true);
            AudioManager.INSTANCE.Play("Bg/succeed");
        }

        if (timer >= particleShowTime && !particleObj.activeSelf)
        {
            particleObj.SetActive(true);
            particleSys.Emit(30);
        }

        if (timer >= shakeShowTime && !isShaked)
        {
            isShaked = true;
            shakeEffect.StartShake(15f, 15f, 0, 0.05f, 4, 4);
        }

        if (timer >= countShowTime && !countObj.activeSelf)
            ShowCount();
    }

    public void SetReward(int missionReward, int killReward, int headshotReward)
    {
        this.missionReward = missionReward;
        this.killReward = killReward;
        this.headshotReward = headshotReward;

        // ACTIVITY missions get an "s" suffix on all four counters; Sniper missions only on the
        // mission counter, as "g".
        if (missionName == CMissionName.ACTIVITY)
        {
            missionCountTweener.suffix = "s";
            killCountTweener.suffix = "s";
            headshotCountTweener.suffix = "s";
            totalCountTweener.suffix = "s";
        }
		else if(missionName == CMissionName.Sniper)
		{
			missionCountTweener.suffix = "g";
		}
    }

    void ShowCount()
    {
        countObj.SetActive(true);
        missionCountTweener.to = missionReward;
        missionCountTweener.ResetStart();
        missionCountTweener.ResetFactor();
        missionCountTweener.Play(true);

        killCountTweener.to = killReward;
        killCountTweener.ResetStart();
        killCountTweener.ResetFactor();
        killCountTweener.Play(true);

        headshotCountTweener.to = headshotReward;
        headshotCountTweener.ResetStart();
        headshotCountTweener.ResetFactor();
        headshotCountTweener.Play(true);

        // The total is written directly, not tweened: rewards 100, 20 and 5 give "100g25c".
        totalCountTweener.cachedLabel.text = "" + missionReward + "g" + (killReward + headshotReward) + "c";
    }

    public void ContinueClick()
    {
        HeroController.INSTANCE.BackToMenu();
        AudioManager.INSTANCE.Play("UI/button1");
    }


}
