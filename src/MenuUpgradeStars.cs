/// <summary>
/// Shows a weapon's stars as sprites in a UIGrid. SetStars shows the first count sprites at once,
/// stopping tweens and snapping any running scale or alpha tween to its end value. AddStar reveals
/// the next sprite by sliding, shrinking and fading it in. The position tween calls AddStarEnd by
/// name when done, which shakes three views and spawns a spark at the point AddStar saved.
/// currentCount marks the next sprite, so AddStar relies on SetStars having set it.
/// </summary>
public class MenuUpgradeStars : UnityEngine.MonoBehaviour {
    private const float duration = 0.15f;
    public UIGrid grid;
    public UISprite[] sprites;
    private int currentCount;

    private UnityEngine.Vector3 effectPos = UnityEngine.Vector3.zero;

    private void ResetGrid() {
        this.grid.Reposition();
    }

    public void SetStars(int count) {
        this.currentCount = count;

        UITweener[] tweeners = this.GetComponentsInChildren<UITweener>(true);
        for(int i=0; i<tweeners.Length; i++) {
            if(tweeners[i].enabled) {
                if(tweeners[i] is TweenScale) {
                    // Matches AddStar's scale target, so a cut-off animation ends at rest size.
                    tweeners[i].transform.localScale = new UnityEngine.Vector3(30f, 30f, 1f);
                }
                else if(tweeners[i] is TweenUIAlpha) {
                    tweeners[i].GetComponent<UIWidget>().alpha = 1f;
                }
            }
            // Disabled whether or not it was running, so no earlier tween resumes.
            tweeners[i].enabled = false;
        }

        for (int i = 0; i < this.sprites.Length; i++) {
            if (i < count) {
                this.sprites[i].gameObject.SetActive(true);
            }
            else {
                this.sprites[i].gameObject.SetActive(false);
            }
        }

        this.ResetGrid();
    }

    public void AddStar(UnityEngine.Vector3 ePos) {
        this.effectPos = ePos;

        // currentCount must be below sprites.Length, or this index throws.
        UnityEngine.GameObject starObj = this.sprites[this.currentCount].gameObject;
        this.currentCount++;
        starObj.SetActive(true);
        // Repositions first so that tp.position below is the star's slot in the grid; the star
        // then slides in from 500 units to the right of it.
        this.ResetGrid();

        TweenPosition tp = starObj.GetComponent<TweenPosition>();
        if (tp == null) {
            tp = starObj.AddComponent<TweenPosition>();
        }
        tp.from = tp.position + new UnityEngine.Vector3(500f, 0f, 0f);
        tp.to = tp.position;
        tp.duration = duration;
        tp.ResetStart();
        tp.ResetFactor();
        // NGUI calls the method named here on eventReceiver, so renaming AddStarEnd breaks the
        // finish effect.
        tp.callWhenFinished = "AddStarEnd";
        tp.eventReceiver = this.gameObject;
        tp.Play(true);

        TweenScale ts = starObj.GetComponent<TweenScale>();
        if (ts == null) {
            ts = starObj.AddComponent<TweenScale>();
        }
        ts.from = new UnityEngine.Vector3(1000f, 1000f, 1f);
        ts.to = new UnityEngine.Vector3(30f, 30f, 1f);
        ts.duration = duration;
        ts.ResetStart();
        ts.ResetFactor();
        ts.Play(true);

        TweenUIAlpha ta = starObj.GetComponent<TweenUIAlpha>();
        if (ta == null) {
            ta = starObj.AddComponent<TweenUIAlpha>();
        }
        ta.from = 0f;
        ta.to = 1f;
        ta.duration = duration;
        ta.ResetStart();
        ta.ResetFactor();
        ta.Play(true);
    }

    public void AddStarEnd() {
        Menu.INSTANCE.mCameraController.cam2Shake.StartShake(0.05f, 0.05f, 0f, 0.04f, 5f, 5);
        Menu.INSTANCE.mBg.shakeEffect.StartShake(2f, 2f, 0f, 0.05f, 5f, 5);
        Menu.INSTANCE.mUpgrade.shakeEffect.StartShake(3f, 3f, 0f, 0.04f, 5f, 5);

        UnityEngine.Transform go = UnityEngine.Object.Instantiate(PrefabResources.Get("Effect/UpgradeSpark")) as UnityEngine.Transform;
        go.position = this.effectPos;
        go.gameObject.SetActive(true);
    }
}
