/*
 * Passes press, drag and scroll input in the weapon bottom area to a UIDraggablePanel. It also
 * reports presses and releases to the arsenal weapon bar with index -1, which names no particular
 * tab.
 */
using UnityEngine;

public class MenuArsenalWeaponBottom : MonoBehaviour {

    [HideInInspector]
    [SerializeField]
    private UIPanel panel;
    public UIDraggablePanel draggablePanel;

    void Awake()
    {
        // Moves a serialized panel reference into draggablePanel, adding the component when the
        // panel lacks one, then clears panel so this runs only once.
        if (panel != null)
        {
            if (draggablePanel == null)
            {
                draggablePanel = panel.GetComponent<UIDraggablePanel>();

                if (draggablePanel == null)
                {
                    draggablePanel = panel.gameObject.AddComponent<UIDraggablePanel>();
                }
            }
            panel = null;
        }
    }

    void Start()
    {
        // Falls back to the nearest UIDraggablePanel among the parents when none was set.
        if (draggablePanel == null)
        {
            draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        }
    }

    void OnPress(bool pressed)
    {
        // Input is forwarded only while this component is enabled and active, and only when a
        // panel was found.
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Press(pressed);
        }
        if (pressed)
        {
            Menu.INSTANCE.mBottomBar.bArsenalWeapon.WeaponTabPress(-1);
        }
        else
        {
            Menu.INSTANCE.mBottomBar.bArsenalWeapon.WeaponTabRelease(-1);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Drag(delta);
        }
    }

    void OnScroll(float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
        {
            draggablePanel.Scroll(delta);
        }
    }
}
