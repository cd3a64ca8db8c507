/// <summary>
/// Drives the upgrade info panel for one weapon and one accessory slot. SetGunName must run first:
/// it stores the weapon name that SetUpgrade uses to fetch ProfileGunData, resets the stars and
/// hides every action button. SetUpgrade then shows either the cash and gold cost buttons or, when
/// the slot is mid-upgrade, a finish-now countdown. Update ticks that countdown each frame from
/// upgradeSecondsRemain and the realtimeSinceStartup captured with it. When the countdown reaches
/// zero, SetFinished swaps the finish-now button for the arrived button. The click handlers forward
/// to Menu.INSTANCE.mUpgrade.
/// </summary>
public class MenuUpgradeInfos : UnityEngine.MonoBehaviour {
    public UILabel titleLabel;
    public UnityEngine.GameObject goldButtonObj;
    public UnityEngine.GameObject cashButtonObj;
    public UnityEngine.GameObject orLabelObj;
    public UnityEngine.GameObject lvMaxObj;
    public UnityEngine.GameObject nextButtonObj;
    public UnityEngine.GameObject equipButtonObj;
    public UnityEngine.GameObject equipedLabelObj;
    public UnityEngine.GameObject finishNowButtonObj;
    public UnityEngine.GameObject equipArrivedButtonObj;
    public UnityEngine.Transform goldIconTrans;
    public UnityEngine.Transform cashIconTrans;
    public UISprite cashSprite;
    public UILabel goldLabel;
    public UILabel cashLabel;
    public UILabel timeLabel;
    public UILabel finishCostLabel;
    public UnityEngine.Transform finshiGoldIconTrans;
    public UILabel remainTimeLabel;
    public MenuUpgradeStars upgradeStars;
    public UIGrid textureGrid;
    public MenuUpgradeTextureButton[] textureButtons;

    /// <summary>
    /// While this is true, Update recounts the timer each frame; SetFinished clears it.
    /// </summary>
    private bool isUpgrading;
    /// <summary>
    /// Seconds left at the moment stored in upgradeSetTime; the two are set together and read as a
    /// pair in Update.
    /// </summary>
    private int upgradeSecondsRemain;
    private float upgradeSetTime;
    private int accIndex;

    /// <summary>
    /// Base local positions. SetUpgrade moves a lone cost button to rightButtonPos, and when both
    /// buttons show it puts cash at leftButtonPos.
    /// </summary>
    private static UnityEngine.Vector3 starsBasePos = new UnityEngine.Vector3(-120f, 215f, 0f);
    private static UnityEngine.Vector3 iconBasePos = new UnityEngine.Vector3(-150f, 83f, 0f);
    private static UnityEngine.Vector3 leftButtonPos = new UnityEngine.Vector3(291f, -190f, 0f);
    private static UnityEngine.Vector3 rightButtonPos = new UnityEngine.Vector3(530f, -190f, 0f);

    private static UnityEngine.Vector3 finishIconBasePos = new UnityEngine.Vector3(-150f, 80f, 0f);

    private string weaponName = string.Empty;

    public void SetGunName(string name) {
        this.weaponName = name;

        this.isUpgrading = false;

        this.titleLabel.text = ProfileGunData.GetGunChineseName(name.ToUpper());

        // Puts the stars just right of the title, offset by its drawn width (relativeSize.x times
        // localScale.x); e.g. width 4 at scale 30 shifts them 120, to x = 0.
        this.upgradeStars.transform.localPosition = starsBasePos + new UnityEngine.Vector3(this.titleLabel.relativeSize.x * this.titleLabel.transform.localScale.x, 0f, 0f);
        this.upgradeStars.SetStars(0);

        this.cashButtonObj.SetActive(false);
        this.goldButtonObj.SetActive(false);
        this.orLabelObj.SetActive(false);
        this.lvMaxObj.SetActive(false);
        this.finishNowButtonObj.SetActive(false);
        this.equipArrivedButtonObj.SetActive(false);
        this.cashSprite.spriteName = "menu_icon_cash";

        this.SetEquip(name);
    }

    public void SetEquip(string name) {
        // Shows the equipped label instead of the equip button when the weapon sits in either gun
        // slot.
        if (Profile.Gun1Name.Equals(name) || Profile.Gun2Name.Equals(name)) {
            this.equipButtonObj.SetActive(false);
            this.equipedLabelObj.SetActive(true);
        }
        else {
            this.equipButtonObj.SetActive(true);
            this.equipedLabelObj.SetActive(false);
        }
    }

    private void Update() {
        if(this.isUpgrading) {
            // Remaining is the stored seconds minus the real time since capture, rounded; e.g. 90
            // stored at 10.0 with now at 40.4 gives 59.6, shown as 60.
            int remainSeconds = UnityEngine.Mathf.RoundToInt(this.upgradeSecondsRemain - (UnityEngine.Time.realtimeSinceStartup - this.upgradeSetTime));
            if(remainSeconds <= 0) {
                this.SetFinished();
            }
            else {
                this.remainTimeLabel.text = CommonTools.FormatTime(remainSeconds);
                // The finish-now price is recomputed each frame from the live remaining seconds.
                this.finishCostLabel.text = CommonTools.GetTimeCostGold(remainSeconds) + string.Empty;
            }
        }
    }

    public void NextClick() {
        Menu.INSTANCE.mUpgrade.NextClick();
    }

    public void SetUpgrade(int index, float cashF, float goldF, float upgradeTimeF) {
        this.accIndex = index;

        ProfileGunData gd = ProfileGunData.GetGunData(this.weaponName);
        // Upgrade state comes from the saved profile for this slot, not from the cost arguments.
        this.isUpgrading = gd.IsUpgrading(index);

        int cash = UnityEngine.Mathf.RoundToInt(cashF);
        int gold = UnityEngine.Mathf.RoundToInt(goldF);
        int upgradeTime = UnityEngine.Mathf.RoundToInt(upgradeTimeF);

        if (this.isUpgrading) {
            this.lvMaxObj.SetActive(false);
            this.cashButtonObj.SetActive(false);
            this.goldButtonObj.SetActive(false);
            this.orLabelObj.SetActive(false);
            this.equipArrivedButtonObj.SetActive(false);
            this.finishNowButtonObj.SetActive(true);

            System.DateTime startTime = gd.UpgradeStartTime(index);
            // The full upgrade time minus the seconds already passed according to the profile;
            // e.g. 300 - 120 leaves 180.
            this.upgradeSecondsRemain = UnityEngine.Mathf.RoundToInt(upgradeTime - gd.UpgradePastSeconds(index));
            this.upgradeSetTime = UnityEngine.Time.realtimeSinceStartup;
            if (this.upgradeSecondsRemain <= 0) {
                this.SetFinished();
            }
            else {
                // Runs one tick now so the time and price labels are filled before the next frame.
                this.Update();
            }
        }
        else {
            this.lvMaxObj.SetActive(false);
            this.finishNowButtonObj.SetActive(false);
            this.equipArrivedButtonObj.SetActive(false);
            // A zero or negative cash price means gold-only: one gold button at the right
            // position, and timeLabel is left as it was.
            if (cash <= 0) {
                this.cashButtonObj.SetActive(false);
                this.goldButtonObj.SetActive(true);
                this.orLabelObj.SetActive(false);
                this.goldLabel.text = gold+string.Empty;
                this.goldButtonObj.transform.localPosition = rightButtonPos;
            }
            else if (gold <= 0) {
                this.cashButtonObj.SetActive(true);
                this.goldButtonObj.SetActive(false);
                this.orLabelObj.SetActive(false);
                this.cashLabel.text = cash+string.Empty;
                if(upgradeTime > 0) {
                    this.timeLabel.text = CommonTools.FormatTime(upgradeTime);
                }
                else {
                    this.timeLabel.text = WordResources.GetWord("28007", Profile.Language);
                }
                this.cashButtonObj.transform.localPosition = rightButtonPos;
            }
            else {
                this.cashButtonObj.SetActive(true);
                this.goldButtonObj.SetActive(true);
                this.orLabelObj.SetActive(true);
                this.cashLabel.text = cash+string.Empty;
                if(upgradeTime>0) {
                    this.timeLabel.text = CommonTools.FormatTime(upgradeTime);
                }
                else {
                    this.timeLabel.text = WordResources.GetWord("28007", Profile.Language);
                }
                this.goldLabel.text = gold+string.Empty;
                this.goldButtonObj.transform.localPosition = rightButtonPos;
                this.cashButtonObj.transform.localPosition = leftButtonPos;
            }
        }
    }

    /// <summary>
    /// Clearing isUpgrading stops Update from touching the countdown labels again.
    /// </summary>
    private void SetFinished() {
        this.isUpgrading = false;

        this.finishNowButtonObj.SetActive(false);
        this.equipArrivedButtonObj.SetActive(true);
    }

    public void CashUpgradeClick() {
        Menu.INSTANCE.mUpgrade.UpgradeWeaponCashClick();
    }

    public void GoldUpgradeClick() {
        Menu.INSTANCE.mUpgrade.UpgradeWeaponGoldClick();
    }

    /// <summary>
    /// Starts a countdown from a saved start-time string. DateTime.Parse uses the current culture
    /// and throws on text it cannot read. E.g. 600 seconds started 100 seconds ago leaves 500; if
    /// the time has already run out, the panel goes straight to finished.
    /// </summary>
    public void SetStartTime(string upgradeStartTimeStr, float upgradeTime) {
        this.isUpgrading = true;
        int upgradeSeconds = UnityEngine.Mathf.RoundToInt(upgradeTime);
        System.DateTime startTime = System.DateTime.Parse(upgradeStartTimeStr);
        System.TimeSpan ts = System.DateTime.Now - startTime;
        this.upgradeSecondsRemain = UnityEngine.Mathf.RoundToInt((float)(upgradeSeconds - ts.TotalSeconds));
        this.upgradeSetTime = UnityEngine.Time.realtimeSinceStartup;
        if(this.upgradeSecondsRemain <= 0) {
            this.SetFinished();
        }
    }

    public void EquipClick() {
        Menu.INSTANCE.mUpgrade.EquipClick();
    }

    public void FinishClick() {
        Menu.INSTANCE.mUpgrade.FinishClick();
    }

    public void EquipArrivedClick() {
        Menu.INSTANCE.mUpgrade.EquipArrivedClick();
    }

    public void SetLevelMax() {
        this.finishNowButtonObj.SetActive(false);
        this.equipArrivedButtonObj.SetActive(false);
        this.cashButtonObj.SetActive(false);
        this.goldButtonObj.SetActive(false);
        this.orLabelObj.SetActive(false);
        this.lvMaxObj.SetActive(true);
    }

    /// <summary>
    /// textureState is a bit set: bit 2 unlocks the second texture and bit 4 the third, while the
    /// first is always open. E.g. 6 unlocks both and 2 only the second. textureLevel is 1-based, so
    /// 1 checks the first button and 0 or below throws.
    /// </summary>
    public void SetTextureButtons(int textureState, int textureLevel) {
        this.textureButtons[0].SetLocked(false);
        this.textureButtons[1].SetLocked(!((textureState & 2) != 0));
        this.textureButtons[2].SetLocked(!((textureState & 4) != 0));
        this.textureButtons[0].SetChecked(false);
        this.textureButtons[1].SetChecked(false);
        this.textureButtons[2].SetChecked(false);
        this.textureButtons[textureLevel - 1].SetChecked(true);

        this.textureGrid.Reposition();
    }
}
