/// <summary>
/// One upgrade tab for accessory slot index of the weapon open in Menu.INSTANCE.mUpgrade. SetCheck
/// swaps the two sprites and clears label2. Update rebuilds label3 each frame as the next level, or
/// as a full-level text from level 5 up. While that slot upgrades, Update also sets label2 to an
/// upgrading or done text.
/// </summary>
[LanguageAttribute]
public class MenuUpgradeTab : UnityEngine.MonoBehaviour {
    public int index;
    public UISprite sprite;
    public UISprite sprite2;
    public UILabel label2;
    public UILabel label3;

    public void SetCheck(bool isChecked) {
        this.label2.text = string.Empty;
        if (isChecked) {
            this.sprite.gameObject.SetActive(false);
            this.sprite2.gameObject.SetActive(true);
        }
        else {
            this.sprite.gameObject.SetActive(true);
            this.sprite2.gameObject.SetActive(false);
        }
    }

    private void Update() {
        if (Menu.INSTANCE.mUpgrade.weaponName.Equals(string.Empty)) { return; }

        ProfileGunData pg = ProfileGunData.GetGunData(Menu.INSTANCE.mUpgrade.weaponName);
        if (pg.levels[index] >= 5) {
            this.label3.text = "[ffff00]等级已满";
        }
        else {
            this.label3.text = (pg.levels[index] + 1) + "级";
        }
        if (pg.IsUpgrading(index)) {
            System.DateTime startTime = pg.UpgradeStartTime(index);
            int[] levels = pg.levels;
            // Copies levels so the profile is not changed. Bumping the slot looks up the level
            // being upgraded to; e.g. {2,0,1} with index 0 becomes {3,0,1}.
            int[] levels2 = new int[levels.Length];
            levels.CopyTo(levels2, 0);
            levels2[index]++;

            GunLevels gl = GunDataResources.GetGun(Menu.INSTANCE.mUpgrade.weaponName);
            GunAccessory gAcc = gl.GetFromMenu(levels2[index], index);
            float remainSeconds = UnityEngine.Mathf.RoundToInt(gAcc.upgradeTime - pg.UpgradePastSeconds(index));
            if(remainSeconds <=0) {
                this.label2.text = "升级完成";
            }
            else {
                this.label2.text = "升级中";
            }
        }
        else {
            this.label2.text = string.Empty;
        }
    }
}
