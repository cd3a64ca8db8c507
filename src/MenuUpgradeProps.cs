/// <summary>
/// Fills a weapon stat panel: a power score plus six stats, each shown as a text label and a
/// MenuWeaponPropBar. The three-argument SetProps shows one accessory's values. The five-argument
/// overload compares current against next; for any stat whose difference exceeds 0.005, it appends
/// a yellow signed delta and hands the bar both fill values. Fill values come from the Clamp
/// helpers, which scale each stat to roughly a 0-to-1 fraction. ResetProp zeroes labels and bars at
/// once; FadeProp only tweens the bars to zero.
/// </summary>
public class MenuUpgradeProps : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Of these limits, minDmg and the five max values other than maxDmg feed the Clamp helpers.
    /// </summary>
    private const float minDmg = 5f;
    private const float maxDmg = 3000f;
    private const float minFrate = 0.5f;
    private const float maxFrate = 20f;
    private const float minStab = 1f;
    private const float maxStab = 200f;
    private const float minZoom = 1f;
    private const float maxZoom = 20f;
    private const float minClip = 1f;
    private const float maxClip = 100f;
    private const float minReload = 0.5f;
    private const float maxReload = 5f;

    /// <summary>
    /// An NGUI colour tag plus a space: text after it renders yellow, giving labels the form
    /// value[ffff00] delta.
    /// </summary>
    private const string segStr = "[ffff00] ";

    public UILabel powerLabel;

    public UILabel dmgLabel;
    public UILabel frateLabel;
    public UILabel stabLabel;
    public UILabel zoomLabel;
    public UILabel clipLabel;
    public UILabel reloadLabel;

    public MenuWeaponPropBar dmgProp;
    public MenuWeaponPropBar frateProp;
    public MenuWeaponPropBar stabProp;
    public MenuWeaponPropBar zoomProp;
    public MenuWeaponPropBar clipProp;
    public MenuWeaponPropBar reloadProp;

    public void ResetProp() {
        this.powerLabel.text = "0";

        // Resets to the same value-tag-delta form that SetProps uses, with both parts zero.
        this.dmgLabel.text = 0 + segStr + 0;
        this.frateLabel.text = 0 + segStr + 0;
        this.stabLabel.text = 0 + segStr + 0;
        this.zoomLabel.text = 0 + segStr + 0;
        this.clipLabel.text = 0 + segStr + 0;
        this.reloadLabel.text = 0 + segStr + 0;

        this.dmgProp.Set(0f, 0f);
        this.frateProp.Set(0f, 0f);
        this.stabProp.Set(0f, 0f);
        this.zoomProp.Set(0f, 0f);
        this.clipProp.Set(0f, 0f);
        this.reloadProp.Set(0f, 0f);
    }

    public void FadeProp() {
        // Only the bars move; the labels keep their text.
        this.dmgProp.TweenTo(0f, 0f);
        this.frateProp.TweenTo(0f, 0f);
        this.stabProp.TweenTo(0f, 0f);
        this.zoomProp.TweenTo(0f, 0f);
        this.clipProp.TweenTo(0f, 0f);
        this.reloadProp.TweenTo(0f, 0f);
    }

    public void SetProps(string fname, GunAccessory gunAccCurrent, int[] level1) {
        float dmg = gunAccCurrent.dmg.Value;
        float frate = gunAccCurrent.frate;
        float stab = gunAccCurrent.stable;
        float zoom = gunAccCurrent.zoom;
        float clip = gunAccCurrent.clipVolume;
        float reload = gunAccCurrent.reloadTime;

        this.powerLabel.text = string.Empty+ProfileGunData.GetScore(fname, level1);

        this.dmgLabel.text = Constants.FormatFloat(dmg, false, 2)+string.Empty;
        // A second argument of 0 gives the bar no next value; only the compare overload passes
        // one.
        this.dmgProp.TweenTo(this.ClampDmg(dmg), 0f);

        this.frateLabel.text = Constants.FormatFloat(frate, false, 2);
        this.frateProp.TweenTo(this.ClampFrate(frate), 0f);

        this.stabLabel.text = Constants.FormatFloat(stab, false, 2);
        this.stabProp.TweenTo(this.ClampStab(stab), 0f);

        this.zoomLabel.text = Constants.FormatFloat(zoom, false, 2);
        this.zoomProp.TweenTo(this.ClampZoom(zoom), 0f);

        this.clipLabel.text = Constants.FormatFloat(clip, false, 2);
        this.clipProp.TweenTo(this.ClampClip(clip), 0f);

        this.reloadLabel.text = Constants.FormatFloat(reload, false, 2);
        this.reloadProp.TweenTo(this.ClampReload(reload), 0f);
    }

    public void SetProps(string name, int[] level1, int[] level2, GunAccessory gunAccCurrent, GunAccessory gunAccNext) {
        float dmg1 = gunAccCurrent.dmg.Value;
        float dmg2 = gunAccNext.dmg.Value;
        float frate1 = gunAccCurrent.frate;
        float frate2 = gunAccNext.frate;
        float stab1 = gunAccCurrent.stable;
        float stab2 = gunAccNext.stable;
        float zoom1 = gunAccCurrent.zoom;
        float zoom2 = gunAccNext.zoom;
        float clip1 = gunAccCurrent.clipVolume;
        float clip2 = gunAccNext.clipVolume;
        float reload1 = gunAccCurrent.reloadTime;
        float reload2 = gunAccNext.reloadTime;

        int power1 = ProfileGunData.GetScore(name, level1);
        int power2 = ProfileGunData.GetScore(name, level2);

        // Differences of 0.005 or less count as unchanged, so the label shows the value alone and
        // the bar gets no next fill.
        bool dmgChanged = UnityEngine.Mathf.Abs(gunAccCurrent.dmg.Value - gunAccNext.dmg.Value) > 0.005f;
        bool frateChanged = UnityEngine.Mathf.Abs(gunAccCurrent.frate - gunAccNext.frate) > 0.005f;
        bool stabChanged = UnityEngine.Mathf.Abs(gunAccCurrent.stable - gunAccNext.stable) > 0.005f;
        bool zoomChanged = UnityEngine.Mathf.Abs(gunAccCurrent.zoom - gunAccNext.zoom) > 0.005f;
        bool clipChanged = UnityEngine.Mathf.Abs(gunAccCurrent.clipVolume - gunAccNext.clipVolume) > 0.005f;
        bool reloadChanged = UnityEngine.Mathf.Abs(gunAccCurrent.reloadTime - gunAccNext.reloadTime) > 0.005f;
        // Power is an integer score, so any difference counts.
        bool powerChanged = power1 != power2;

        if(powerChanged) {
            int deltaPower = power2 - power1;
            // Positive deltas get an explicit plus, and negatives already carry a minus: 120 to
            // 135 shows 120[ffff00] +15, and 120 to 110 shows 120[ffff00] -10.
            string deltaPowerStr = deltaPower>0?"+"+deltaPower:string.Empty+deltaPower;
            this.powerLabel.text = power1 + segStr + deltaPowerStr;
        }
        else {
            this.powerLabel.text = power1+string.Empty;
        }


        if (dmgChanged) {
            float dDmg = dmg2 - dmg1;
            // Only deltas pass true to FormatFloat; values pass false.
            this.dmgLabel.text = Constants.FormatFloat(dmg1, false, 2) + segStr + Constants.FormatFloat(dDmg, true, 2);
            this.dmgProp.TweenTo(this.ClampDmg(dmg1), this.ClampDmg(dmg2));
        }
        else {
            this.dmgLabel.text = Constants.FormatFloat(dmg1, false, 2);
            this.dmgProp.TweenTo(this.ClampDmg(dmg1), 0f);
        }

        if (frateChanged) {
            // The float-to-decimal casts keep seven significant digits, so 1.3 - 1.1 gives 0.2
            // here rather than a float residue such as 0.20000005.
            decimal dFrate = (decimal)frate2 - (decimal)frate1;
            this.frateLabel.text = Constants.FormatFloat(frate1, false, 2) + segStr + Constants.FormatFloat((float)dFrate, true, 2);
            this.frateProp.TweenTo(this.ClampFrate(frate1), this.ClampFrate(frate2));
        }
        else {
            this.frateLabel.text = Constants.FormatFloat(frate1, false, 2);
            this.frateProp.TweenTo(this.ClampFrate(frate1), 0f);
        }

        if (stabChanged) {
            float dStab = stab2 - stab1;
            this.stabLabel.text = Constants.FormatFloat(stab1, false, 2) + segStr + Constants.FormatFloat(dStab, true, 2);
            this.stabProp.TweenTo(this.ClampStab(stab1), this.ClampStab(stab2));
        }
        else {
            this.stabLabel.text = Constants.FormatFloat(stab1, false, 2);
            this.stabProp.TweenTo(this.ClampStab(stab1), 0f);
        }

        if (zoomChanged) {
            float dZoom = zoom2 - zoom1;
            this.zoomLabel.text = Constants.FormatFloat(zoom1, false, 2) + segStr + Constants.FormatFloat(dZoom, true, 2);
            this.zoomProp.TweenTo(this.ClampZoom(zoom1), this.ClampZoom(zoom2));
        }
        else {
            this.zoomLabel.text = Constants.FormatFloat(zoom1, false, 2);
            this.zoomProp.TweenTo(this.ClampZoom(zoom1), 0f);
        }

        if (clipChanged) {
            float dClip = clip2 - clip1;
            this.clipLabel.text = Constants.FormatFloat(clip1, false, 2) + segStr + Constants.FormatFloat(dClip, true, 2);
            this.clipProp.TweenTo(this.ClampClip(clip1), this.ClampClip(clip2));
        }
        else {
            this.clipLabel.text = Constants.FormatFloat(clip1, false, 2);
            this.clipProp.TweenTo(this.ClampClip(clip1), 0f);
        }

        if (reloadChanged) {
            float dReload = reload2 - reload1;
            this.reloadLabel.text = Constants.FormatFloat(reload1, false, 2) + segStr + Constants.FormatFloat(dReload, true, 2);
            this.reloadProp.TweenTo(this.ClampReload(reload1), this.ClampReload(reload2));
        }
        else {
            this.reloadLabel.text = Constants.FormatFloat(reload1, false, 2);
            this.reloadProp.TweenTo(this.ClampReload(reload1), 0f);
        }
    }

    /// <summary>
    /// Uses a square-root scale: sqrt(dmg/5)/sqrt(600) equals sqrt(dmg/3000), so 3000 fills the
    /// bar, 750 gives 0.5 and 30 still gives 0.1. The result is not bounded, so 6000 gives about
    /// 1.41.
    /// </summary>
    private float ClampDmg(float dmg) {
        return UnityEngine.Mathf.Sqrt(dmg / minDmg) / UnityEngine.Mathf.Sqrt(600f);
    }

    /// <summary>
    /// A linear fraction of maxFrate: a rate of 10 gives 0.5.
    /// </summary>
    private float ClampFrate(float frate) {
        return frate /  maxFrate;
    }

    /// <summary>
    /// A linear fraction of 200; e.g. 50 gives 0.25.
    /// </summary>
    private float ClampStab(float stab) {
        return stab / maxStab;
    }

    private float ClampZoom(float zoom) {
        return zoom / maxZoom;
    }

    /// <summary>
    /// A linear fraction of 100; e.g. a clip of 30 gives 0.3.
    /// </summary>
    private float ClampClip(float clip) {
        return clip / maxClip;
    }

    /// <summary>
    /// A longer reload gives a fuller bar: 2.5 gives 0.5, and 5 fills it.
    /// </summary>
    private float ClampReload(float reload) {
        return reload / maxReload;
    }
}
