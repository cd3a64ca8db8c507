/*
 * Offers two energy packs bought with gold. Refresh reads both item configs and computes
 * discounted prices. The buy handlers open either a purchase confirmation box or a not-enough-gold
 * box that shows the shortfall. The chosen pack's name is cached so that BuyEneryEnd can add one
 * to that item's count and save it. If energy is then below its maximum, an eat-food box opens,
 * and its no-food callback reopens this popup. Show and Hide fade the panel with one tweener,
 * which calls ShowEnd or HideEnd by name.
 */
using UnityEngine;

public class EnergySales : MenuAbs {

  public const int MTag = 2109;
  public override int TAG { get { return MTag; } }

  public UILabel PriceSmall;
  public UILabel PriceBig;

  public UIPanel panel;
  public TweenUIPanel panelTweener;
  public TweenScale scaleTweener;

  private ProfileItemData bigItem;
  private ProfileItemData smalItem;
  private int bigPrice;
  private int smalPrice;

  /// <summary>
  /// Set by BuyBig or BuySmall before the popup hides, and read later by BuyEneryEnd to know which
  /// pack to add.
  /// </summary>
  private string cacheItemName;

  void Update() {
    if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag==MTag) {
      if (MessageBox.INSTANCE.rootObj.activeSelf) {
        MessageBox.INSTANCE.BackClick();
      } else {
        this.BackClick();
      }
    }
  }

  void Refresh() {

    bigItem = ProfileItemConfigs.GetItemData("energypackb");
    // The price is cost divided by one plus the discount, truncated, and never below 1. With cost
    // 100 and discount 0.25, 100 / 1.25 gives 80. With cost 99, 79.2 becomes 79.
    bigPrice = (int)Mathf.Max(1, bigItem.costInt.Value / (1 + MenuShop.discountData.GetPropsDiscount(bigItem.name)));

    smalItem = ProfileItemConfigs.GetItemData("energypacks");
    smalPrice = (int)Mathf.Max(1, smalItem.costInt.Value / (1 + MenuShop.discountData.GetPropsDiscount(smalItem.name)));

    PriceBig.text = bigPrice + "g";
    PriceSmall.text = smalPrice + "g";
  }

  public override void Show() {
    base.Show();
    Menu.SetTouchable(false);
    this.gameObject.SetActive(true);
    panelTweener.from = 0;
    panelTweener.to = 1;
    panelTweener.ResetStart();
    panelTweener.ResetFactor();
    panelTweener.duration = 0.2f;
    panelTweener.callWhenFinished = "ShowEnd";
    panelTweener.eventReceiver = gameObject;
    panelTweener.Play(true);
    scaleTweener.ResetStart();
    scaleTweener.ResetFactor();
    scaleTweener.duration = 0.35f;
    scaleTweener.dampShakTimes = 1.1f;
    scaleTweener.Play(true);
    Refresh();
  }


  public override void Hide() {
    panelTweener.from = panel.alpha;
    panelTweener.to = 0;
    panelTweener.ResetStart();
    panelTweener.ResetFactor();
    panelTweener.duration = 0.15f;
    panelTweener.callWhenFinished = "HideEnd";
    panelTweener.eventReceiver = gameObject;
    panelTweener.Play(true);
    Menu.INSTANCE.ReverseTag();
  }

  public void ShowEnd() {
    if (showEndDelegate != null) showEndDelegate(this);
  }

  public void HideEnd() {
    gameObject.SetActive(false);
  }

  public void CloseClick() {
    Hide();
    AudioManager.INSTANCE.Play("UI/button2");
  }
  public override void BackClick() {
    this.CloseClick();
  }

  public void BuyBig() {
    AudioManager.INSTANCE.Play("UI/button2");
    cacheItemName = bigItem.name;
    Hide();
    if (Profile.Gold >= bigPrice) {
      MessageBox.BuyItemFromTag = MTag;

      MessageBox.INSTANCE.setItemName("energypackb");
      MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_ITEM, MessageBox.TYPE_GOLD, bigPrice, bigItem.index);    //item操作支付，由消息框统一操作
    } else {
      // Passes only the missing gold: a price of 80 with 50 gold passes 30.
      MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, MessageBox.TYPE_GOLD, (bigPrice - Profile.Gold), 0);
    }
  }

  public void BuySmall() {
    AudioManager.INSTANCE.Play("UI/button2");
    cacheItemName = smalItem.name;
    Hide();
    if (Profile.Gold >= smalPrice) {
      MessageBox.INSTANCE.setItemName("energypacks");
      MessageBox.BuyItemFromTag = MTag;
      MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_ITEM, MessageBox.TYPE_GOLD, smalPrice, smalItem.index);    //item操作支付，由消息框统一操作
    } else {
      MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, MessageBox.TYPE_GOLD, (smalPrice - Profile.Gold), 0);
    }
  }

  /// <summary>
  /// 购买体力后处理
  /// </summary>
  public void BuyEneryEnd() {
    ProfileItemData item = ProfileItemConfigs.GetItemData(cacheItemName);
    item.countSafe.Value += 1;
    Profile.UpdateItem(cacheItemName);

    // The food prompt appears only when energy is below the maximum. At full energy the pack just
    // stays in the item count.
    if (Profile.Energy < Profile.EnergyMax) {
      //加食物使用后的委托
      MessageBoxEatFood.EatNoFoodAct = (string packName) => {
        Menu.INSTANCE.mEnergySales.Show();
      };
      MessageBox.INSTANCE.Show(MessageBox.TAG_EAT_FOOD, 0, 0, 0);
    }
  }
}
