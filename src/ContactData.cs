/// <summary>
/// Loads and saves one set of contact strings as JSON, kept through CEncryptTool under a fixed key,
/// in the shared NoticeDatas.contactData field. A blank stored value loads as an object with all
/// five fields empty. Saving is skipped unless the object and every field are non-null.
/// </summary>
public class ContactData {
    public string QQ = string.Empty;
    public string Tel = string.Empty;
    public string Mail = string.Empty;
    public string QQs = string.Empty;
    public string WeiXinPublic = string.Empty;

    public static void LoadContactData() {
        string p = CEncryptTool.GetString("MPkBAf1DmKPDICUY0KvpTK9XTJN8GTYk", string.Empty, true);
        if (p.Trim().Equals(string.Empty)) {
            p = "{'QQ':'','Tel':'','Mail':'','QQs':'','WeiXinPublic':''}";
        }
        NoticeDatas.contactData = LitJson.JsonMapper.ToObject<ContactData>(p);
    }

    public static void SaveContactData() {
        if (NoticeDatas.contactData == null) { return; }
        if (NoticeDatas.contactData.QQ == null) { return; }
        if (NoticeDatas.contactData.QQs == null) { return; }
        if (NoticeDatas.contactData.Mail == null) { return; }
        if (NoticeDatas.contactData.Tel == null) { return; }
        if (NoticeDatas.contactData.WeiXinPublic == null) { return; }
        // Uses the same key and third argument as LoadContactData, so the next load reads back
        // what was saved here.
        CEncryptTool.SetString("MPkBAf1DmKPDICUY0KvpTK9XTJN8GTYk", LitJson.JsonMapper.ToJson(NoticeDatas.contactData), true);
    }
}
