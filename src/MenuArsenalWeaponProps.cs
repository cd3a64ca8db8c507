/*
 * Shows a gun's six stats as text pairs and tweened bars, each pairing the current value with the
 * fully upgraded value. SetProps builds the labels and a pair of power scores, then turns each
 * stat into a bar fraction. ResetProp clears everything at once, while FadeProp tweens the bars
 * down to zero.
 */
using UnityEngine;

public class MenuArsenalWeaponProps : MonoBehaviour {

    private static float minDmg = 5;
    private static float maxDmg = 3000;
    private static float minFrate = 0.5f;
    private static float maxFrate = 20;
    private static float minStab = 1;
    private static float maxStab = 200;
    private static float minZoom = 1;
    private static float maxZoom = 20;
    private static float minClip = 1;
    private static float maxClip = 100;
    private static float minReload = 0.5f;
    private static float maxReload = 5;
    /// <summary>
    /// An NGUI color tag followed by a slash; it separates the current and maximum values in each
    /// stat label.
    /// </summary>
    private const string segStr = "[888888]/";
    /// <summary>
    /// Seconds for every bar tween, set on each bar before TweenTo.
    /// </summary>
    private static float duration = 2;
    public UILabel powerLabel;
    public UISprite symbol;
    public UILabel powerMax;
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

    /*
     * 重置
     */ 
    public void ResetProp()
    {
        powerLabel.text = "0";
        powerMax.text = "0";
        // A zero pair reads as "0", the separator, then "0".
        dmgLabel.text    = 0 + segStr + 0;
        frateLabel.text  = 0 + segStr + 0;
        stabLabel.text   = 0 + segStr + 0;
        zoomLabel.text   = 0 + segStr + 0;
        clipLabel.text   = 0 + segStr + 0;
        reloadLabel.text = 0 + segStr + 0;
        dmgProp.Set(0, 0);
        frateProp.Set(0, 0);
        stabProp.Set(0, 0);
        zoomProp.Set(0, 0);
        clipProp.Set(0, 0);
        reloadProp.Set(0, 0);
    }

    /*
     * 升级前状态下没有属性，所以可以淡化属性
     */
    public void FadeProp()
    {
        dmgProp.duration = duration;
        frateProp.duration = duration;
        stabProp.duration = duration;
        zoomProp.duration = duration;
        clipProp.duration = duration;
        reloadProp.duration = duration;
        dmgProp.TweenTo(0, 0);
        frateProp.TweenTo(0, 0);
        stabProp.TweenTo(0, 0);
        zoomProp.TweenTo(0, 0);
        clipProp.TweenTo(0, 0);
        reloadProp.TweenTo(0, 0);
    }

    /*
     * 获得枪强化后的属性
     */
    public void SetProps(string weaponName, GunAccessory gunAccBase, GunAccessory gunAccFull)
    {
        float dmg1 = gunAccBase.dmg.Value;
        float dmg2 = gunAccFull.dmg.Value;
        float frate1 = gunAccBase.frate;
        float frate2 = gunAccFull.frate;
        float stab1 = gunAccBase.stable;
        float stab2 = gunAccFull.stable;
        float zoom1 = gunAccBase.zoom;
        float zoom2 = gunAccFull.zoom;
        float clip1 = gunAccBase.clipVolume;
        float clip2 = gunAccFull.clipVolume;
        float reload1 = gunAccBase.reloadTime;
        float reload2 = gunAccFull.reloadTime;

        // The power score uses the gun's saved levels. The maximum uses all six levels at 5, the
        // same full level the callers use.
        powerLabel.text = string.Empty + ProfileGunData.GetScore(weaponName, ProfileGunData.GetGunData(weaponName).levels);
        powerMax.text = string.Empty + ProfileGunData.GetScore(weaponName, new int[] { 5, 5, 5, 5, 5, 5 });

        // The symbol sits 18 right of and 6 below the power label, and the max label 36 right at
        // the same height. These are fixed offsets, so they do not follow the width of the score
        // text.
        Vector3 powerNextPos = powerLabel.transform.localPosition;
        powerNextPos.x += 18;
        powerNextPos.y -= 6;
        symbol.transform.localPosition = powerNextPos;
        powerNextPos.x += 18;
        powerNextPos.y += 6;
        powerMax.transform.localPosition = powerNextPos;

        dmgLabel.text = dmg1 + segStr + dmg2;
        frateLabel.text = frate1 + segStr + frate2;
        stabLabel.text = stab1 + segStr + stab2;
        zoomLabel.text = zoom1 + segStr + zoom2;
        clipLabel.text = clip1 + segStr + clip2;
        reloadLabel.text = reload1 + segStr + reload2;

        dmgProp.duration = duration;
        frateProp.duration = duration;
        stabProp.duration = duration;
        zoomProp.duration = duration;
        clipProp.duration = duration;
        reloadProp.duration = duration;
        // Each bar gets its base and full fractions, animated over duration.
        dmgProp.TweenTo(ClampDmg(dmg1), ClampDmg(dmg2));
        frateProp.TweenTo(ClampFrate(frate1), ClampFrate(frate2));
        stabProp.TweenTo(ClampStab(stab1), ClampStab(stab2));
        zoomProp.TweenTo(ClampZoom(zoom1), ClampZoom(zoom2));
        clipProp.TweenTo(ClampClip(clip1), ClampClip(clip2));
        reloadProp.TweenTo(ClampReload(reload1), ClampReload(reload2));
    }

    private float ClampDmg(float dmg)
    {
        // Damage uses a square-root scale against maxDmg: dmg 300 gives sqrt(300/5)/sqrt(3000/5) =
        // sqrt(0.1), about 0.32. minDmg cancels out.
        return Mathf.Sqrt(dmg / minDmg) / Mathf.Sqrt(maxDmg / minDmg);
    }

    private float ClampFrate(float frate)
    {
        // The other stats are linear, so frate 10 gives 10/20 = 0.5. The result is not limited, so
        // a value above the max gives a fraction over 1.
        return frate / maxFrate;
    }

    private float ClampStab(float stab)
    {
        return stab / maxStab;
    }

    private float ClampZoom(float zoom)
    {
        return zoom / maxZoom;
    }

    private float ClampClip(float clip)
    {
        return clip / maxClip;
    }

    private float ClampReload(float reload)
    {
        return reload / maxReload;
    }
}
