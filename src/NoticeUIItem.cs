using UnityEngine;

/// <summary>
/// A list entry for one notice. SetData stores the notice and shows its title. Choosing the entry
/// plays a click, passes the notice to the notice menu and shows the selection sprite, which
/// HideSelect turns off again.
/// </summary>
public class NoticeUIItem : MonoBehaviour
{
    public NoticeData data;
    public UISprite select;
    public UILabel title;
    bool isContactAdded = false;

    void Start()
    {
    }

    void Update()
    {
    }

    public void SetData(NoticeData fdata)
    {
        data = fdata;
        title.text = data.noticeTitle;
    }
    public NoticeType GetNoticeType()
    {
        // With no data set, the type is reported as NoticeType.NULL. Otherwise the stored int is
        // cast to NoticeType.
        if (data != null)
        {
            return (NoticeType)data.type;
        }
        else
        {
            return NoticeType.NULL;
        }
    }
    public void HideSelect()
    {
        select.gameObject.SetActive(false);
    }

    public void OnChoose()
    {
        AudioManager.INSTANCE.Play("UI/button2");
        Menu.INSTANCE.mMenuNotice.OnContentSelect(data);
        select.gameObject.SetActive(true);
    }
}
