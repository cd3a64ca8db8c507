/*
 * Holds one notice's progress and clears it when the notice is removed. Festival notices reset the
 * purchase count of the package matched by tag, and recharge or consume notices set progress back
 * to zero.
 */
using System;
using UnityEngine;


public class NoticeProgressData
{
    public int noticeID;
    public int noticeType;
    public int progress;
    public int[] recieved;
    public String tag = string.Empty;
    public String startTime = string.Empty;
    public String endTime = string.Empty;

    public void OnNoticeProgressRemove()
    {
        if (noticeType == NoticeDatas.FestivalType)
        {
            int packageIndex = NoticeDatas.GetFestivalPackageIndex(tag);
            // A negative index means no package matched the tag, so no purchase count is reset.
            if (packageIndex >= 0)
            {
                PurchaseTimesData.INSTANCE().ResetPackagePurchaseTimes(packageIndex);
            }
        }
        else if (noticeType == (int)NoticeType.RECHARGE)
        {
            progress = 0;
        }
        else if (noticeType == (int)NoticeType.CONSUME)
        {
            progress = 0;
        }

    }
}
