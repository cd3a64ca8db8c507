/*
 * A conversation event: an ordered list of text lines plus the block flag and delay inherited from
 * StgEventAbs. ToXmlElement writes it as an E element with a Type attribute and children EB, ED
 * and CS, one C child per line in list order, and ToStgEvent reads those children back into a new
 * instance. The conversation members let editors read, insert and remove lines by position.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;

public class StgEventConversation : StgEventAbs {
    private List<string> contents = new List<string>();
    public StgEventConversation()
    {
        type = StgEventType.Conversation;
    }
    public override XmlElement ToXmlElement(XmlDocument xmlDoc) {
        XmlElement retElement = xmlDoc.CreateElement("E");
        // The type is written as its integer value; ToStgEvent does not read it back because the
        // constructor sets it.
        retElement.SetAttribute("Type", (int)type + string.Empty);
        XmlElement blockElement = xmlDoc.CreateElement("EB");
        // EB holds 1 for a blocking event and 0 otherwise; reading treats only the exact text 1 as
        // true.
        blockElement.InnerText = isBlock ? "1" : "0";
        XmlElement delayElemnt = xmlDoc.CreateElement("ED");
        delayElemnt.InnerXml = delay + string.Empty;
        retElement.AppendChild(blockElement);
        retElement.AppendChild(delayElemnt);
        XmlElement arrayRoot = xmlDoc.CreateElement("CS");
        for (int i = 0, imax = contents.Count; i < imax; ++i) {
            XmlElement contentElement = xmlDoc.CreateElement("C");
            contentElement.InnerText = contents[i];
            arrayRoot.AppendChild(contentElement);
        }
        retElement.AppendChild(arrayRoot);
        return retElement;
    }
    public static StgEventConversation ToStgEvent(XmlNode node)
    {
        StgEventConversation ret = new StgEventConversation();
        ret.isBlock = node["EB"].InnerText.Equals("1");
        ret.delay = float.Parse(node["ED"].InnerText);
        XmlNode contentsArray = node["CS"];
        // The order of CS's children becomes list order, so lines come back in the sequence they
        // were written.
        foreach (XmlNode content in contentsArray) {
            ret.contents.Add(content.InnerText);
        }
        return ret;
    }
    #region 对话
    public override List<string> ConversationContents {
        get
        {
            return contents;
        }
        set {
            // Stores the given list itself, so later changes the caller makes to it show up in
            // this event.
            contents = value;
        }
    }
    /// <summary>
    /// An out-of-range position returns an empty string instead of throwing.
    /// </summary>
    public override string ConversationContent(int index) {
        if (index >= 0 && index < contents.Count) {
            return contents[index];
        }
        return string.Empty;
    }
    public override int ConversationCount {
        get {
            return contents.Count;
        }
    }
    public override void ConversationAdd(string content) {
        contents.Add(content);
    }
    public override void ConversationAdd(string content, int index) {
        // An index equal to Count is allowed and appends at the end; anything outside 0..Count is
        // logged and ignored.
        if (index < 0 || index > contents.Count) {
            Debug.LogError("Conversation Add Wrong Index: " + index);
            return;
        }
        contents.Insert(index, content);
    }
    public override void ConversationRemove(int index) {
        // Removal accepts only 0..Count-1, one fewer position than insertion; a bad index is
        // logged and nothing changes.
        if (index < 0 || index >= contents.Count) {
            Debug.LogError("Conversation Remove Wrong Index: " + index);
            return;
        }
        contents.RemoveAt(index);
    }
    #endregion
}
