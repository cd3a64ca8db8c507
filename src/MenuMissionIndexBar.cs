/*
 * Drives a row of block sprites in which only the selected index uses the light sprite, and turns
 * act markers on or off.
 */
using UnityEngine;

public class MenuMissionIndexBar : MonoBehaviour
{
    const string uncheckedName = "block_dark";
    const string checkedName = "block_light";
    public UISprite[] sprites;
    public UISprite[] actSprites;
    
    public void SetIndex(int index)
    {
        // An index outside the sprite range leaves every block dark.
        for (int i = 0;i < sprites.Length;i++)
        {
            if (i == index)
            {
                sprites[i].spriteName = checkedName;
            }
            else
            {
                sprites[i].spriteName = uncheckedName;
            }
        }

    }

    public void ResetActState()
    {
        // The loop is bounded by the array length, a limit of four, and currentBlock; for example,
        // a currentBlock of 1 updates only markers 0 and 1 and leaves later ones unchanged.
        for (int i = 0; i < actSprites.Length && i < 4 && i <= ProfileStgData.currentBlock; i++)
        {
            // The act is looked up by its loop index as a string, and a marker is shown only when
            // both the act and the player's data for it exist.
            MissionActData mad = MissionActDatas.Get(i+"");
            if (mad == null)
            {
                actSprites[i].gameObject.SetActive(false);
            }
            else
            {
                MissionActPlayerData mapd = MissionActPlayerDatas.Get(mad.ACT_ID);
                if (mapd == null)
                {
                    actSprites[i].gameObject.SetActive(false);
                }
                else
                {
                    actSprites[i].gameObject.SetActive(true);
                }
            }
        }
    }
}
