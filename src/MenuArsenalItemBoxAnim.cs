/*
 * Forwards the BoxOpened call on this object to its MenuArsenalItemBox.
 */
using UnityEngine;

public class MenuArsenalItemBoxAnim : MonoBehaviour {

    public MenuArsenalItemBox itemBox;

    public void BoxOpened()
    {
        itemBox.BoxOpened();
    }
}
