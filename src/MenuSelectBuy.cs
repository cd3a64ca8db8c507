/*
 * Lets the player choose a payment channel for a priced item. CheckAndShow builds five channel
 * buttons once and keeps only the channels the configuration reports as available. If just one
 * remains it pays directly; otherwise it opens a popup with those buttons. Each button reports its
 * channel number to BuyClick, which sends a pay request with the SKU and channel or shows a
 * notice, then closes the popup two seconds later if it is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuSelectBuy : MonoBehaviour {
    public UIPanel panel;
    public TweenUIPanels panelTweener;
    public TweenScale scaleTweener;
    public UILabel priceLabel;
    public UIGrid grid;

    /// <summary>
    /// Price and SKU of the item being paid for, stored by CheckAndShow for BuyClick and the price
    /// label.
    /// </summary>
    private decimal currentPrice;
    private string currentSku;

    public SelectBuyItem sample;
    public List<SelectBuyItem> itemList = new List<SelectBuyItem> ();

    private void CheckInit () {
        // Tops the list up to five items by cloning the sample. Each new item's type equals its
        // list position, which Show relies on when it turns on itemList[index]. A list that
        // already holds five or more items is left as it is.
        if (itemList.Count != 5) {
            int exitsCount = itemList.Count;
            for (int i = exitsCount; i < 5; i++) {
                SelectBuyItem item = Instantiate (sample)as SelectBuyItem;
                item.transform.parent = sample.transform.parent;
                item.transform.localPosition = sample.transform.localPosition;
                item.transform.localScale = sample.transform.localScale;
                item.transform.localRotation = sample.transform.localRotation;
                item.SetData (i);
                itemList.Add (item);
            }
        }
    }

    public void CheckAndShow (decimal price,string sku) {
        CheckInit ();
        currentPrice = price;
        currentSku = sku;
        List<int> showList = new List<int> ();
        // Channels are checked in this order, which sets the order of showList and decides the
        // channel used when only one is available.
        List<int> orderedList = new List<int> (); //New sort
        orderedList.Add (2);
        orderedList.Add (0);
        orderedList.Add (3);
        orderedList.Add (1);
        orderedList.Add (4);
        foreach (var index in orderedList) {
            if (ChinaConfigure.HavePayMent (index)) {
                showList.Add (index);
            }
        }
        // One available channel skips the popup; with none, a notice is shown and nothing opens.
        if (showList.Count > 0) {
            if(showList.Count == 1) {
                BuyClick(showList[0]);
            } else {
                Show (showList);
            }
        } else {
            Toast.Show ("支付未接入",1);
        }

    }

    //callback
    public void BuyClick (int index) {
        Debug.Log("click " + index);
        // Channel numbers match SelectBuyItem.SetData. Channel 0 sends nothing here, and channel 3
        // only shows a notice with the SKU and price.
        switch (index) {
        case 2:
            ActivityMessage.INSTANCE.SendClickRequest ("Pay," + currentSku + ",weixin", AndroidUtil.acitivity, null, null, null);
            break;
        case 0:
            break;
        case 1:
            ActivityMessage.INSTANCE.SendClickRequest ("Pay," + currentSku + ",ali", AndroidUtil.acitivity, null, null, null);
            break;
        case 3:
            Toast.Show ("银行卡未接入" + currentSku + ":" + currentPrice,1);
            break;
        case 4:
            ActivityMessage.INSTANCE.SendClickRequest ("Pay," + currentSku + ",qq", AndroidUtil.acitivity, null, null, null);
            break;
        default:
            Debug.Log ("未接入" + index + ":" + currentSku + ":" + currentPrice);
            Toast.Show ("未接入" + currentSku + ":" + currentPrice,1);
            break;
        }

        // On the direct single-channel path the popup never opened and the object is inactive, so
        // no coroutine is started and no delayed close happens.
        if (gameObject.activeInHierarchy) {
            StartCoroutine ("DelayClose");
        }
    }

    IEnumerator DelayClose () {
        yield return new WaitForSeconds (2);
        CloseClick ();
    }

    private void Show (List<int> infoList) {
        Menu.SetTouchable (false);
        gameObject.SetActive (true);
        panelTweener.from = 0f;
        panelTweener.to = 1f;
        panelTweener.ResetStart ();
        panelTweener.ResetFactor ();
        panelTweener.duration = 0.2f;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play (true);

        scaleTweener.ResetStart ();
        scaleTweener.ResetFactor ();
        scaleTweener.dampShakTimes = 1.5f;
        scaleTweener.Play (true);

        priceLabel.text = currentPrice+" 元";

        // All buttons are hidden, then only the available channels are shown again, and the grid
        // is told to lay out the visible ones.
        foreach (var item in itemList) {
            item.gameObject.SetActive(false);
        }
        foreach (var index in infoList) {
            itemList[index].gameObject.SetActive(true);
        }
        grid.repositionNow = true;
    }

    public void Hide () {
        // Input stays blocked during the fade-out; HideEnd allows it again.
        Menu.SetTouchable (false);
        panelTweener.from = panel.alpha;
        panelTweener.to = 0;
        panelTweener.ResetStart ();
        panelTweener.ResetFactor ();
        panelTweener.duration = 0.15f;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play (true);
    }

    public void CloseClick () {
        Hide ();
        AudioManager.INSTANCE.Play ("UI/button2");
    }

    public void ShowEnd () {
        Menu.SetTouchable(true);
    }

    public void HideEnd () {
        gameObject.SetActive (false);
        Menu.SetTouchable(true);
    }

    private void Update () {
        if (Input.GetKeyDown (KeyCode.Escape)) {
            if (Menu.isTouchable && !Constants.isTutorial) {
                if (MessageBox.INSTANCE.rootObj.activeSelf) {
                    MessageBox.INSTANCE.BackClick ();
                } else {
                    CloseClick ();
                }
            }
        }
    }
}

public class SelectBuyItem : MonoBehaviour {
    private UISprite sprite;
    public int type = -1;

    /// <summary>
    /// Stores the channel number and picks its sprite; a number outside 0–4 is still stored but
    /// leaves the sprite unchanged.
    /// </summary>
    public void SetData (int index) {
        type = index;
        sprite = GetComponent<UISprite> ();
        switch (index) {
        case 2:
            sprite.spriteName = "sale_weixin";
            break;
        case 1:
            sprite.spriteName = "sale_zhifubao";
            break;
        case 0:
            sprite.spriteName = "sale_duanxin";
            break;
        case 3:
            sprite.spriteName = "sale_yinhanka";
            break;
        case 4:
            sprite.spriteName = "sale_qq";
            break;
        }
    }

    /// <summary>
    /// Sends this button's channel to the shared payment popup held by the menu.
    /// </summary>
    private void OnClick () {
        Menu.INSTANCE.mSelectBuy.BuyClick (type);
    }
}
