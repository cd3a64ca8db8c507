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

    /// <summary>
    /// Type 1 resets the purchase counts of the matching festival package, where a negative index
    /// means no match. Types 2 and 3 clear progress; other types change nothing.
    /// </summary>
    public void OnNoticeProgressRemove()
    {
        if (noticeType == 1)
        {
            int packageIndex = NoticeDatas.GetFestivalPackageIndex(tag);
            if (packageIndex >= 0)
            {
                PurchaseTimesData.INSTANCE().ResetPackagePurchaseTimes(packageIndex);
            }
        }
        else if (noticeType == 3)
        {
            progress = 0;
        }
        else if (noticeType == 2)
        {
            progress = 0;
        }

    }
}
