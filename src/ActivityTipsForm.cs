/*
 * Shows a reward pop-up for an activity id and credits the shown rewards to the player's inventory
 * as it fills them in. Init picks a text and one of three layouts (one, two or three reward
 * slots), sets each slot's count label, and calls IntToName to pick that slot's icons and grant
 * the reward. OnClickOk closes the pop-up through TipsFormManager and then opens any activity that
 * manager queued in BothActivityId while this one was loading.
 */
using UnityEngine;

public class ActivityTipsForm : MonoBehaviour {
    /// <summary>
    /// Layout roots by reward count: index 0 is the one-slot layout, 1 the two-slot layout, 2 the
    /// three-slot layout; Init shows exactly one of them.
    /// </summary>
    public GameObject[] ItemKind;
    public UILabel label;



    public UILabel OneLabel;
    public UISprite OneSprite;
    public UISprite OneSprite2;



    /// <summary>
    /// Parallel arrays for the two-slot layout, read at indices 0 and 1; the three-slot arrays
    /// below are read at 0 to 2.
    /// </summary>
    public UILabel[] TwoLabel;
    public UISprite[] TwoSprite;
    public UISprite[] TwoSprite2;


    public UILabel[] ThreeLabel;
    public UISprite[] ThreeSprite;
    public UISprite[] ThreeSprite2;

    private int ActivityID;
    /// <summary>
    /// 初始化界面
    /// </summary>
    /// <param name="activityId">活动ID</param>
    public void Init(int activityId)
    {
        ActivityID = activityId;
        // Ids 1 to 3 use one slot, 4 and 5 use two slots, and 6 uses three slots. Any other id
        // changes nothing: the text, layouts and slots keep whatever the prefab or an earlier Init
        // left.
        switch (activityId)
        {
            case 1:
                label.text = "恭喜您！通過第5關，您將獲得以下獎勵，還請再接再厲，加油哦！";
                ItemKind[0].SetActive(true);
                ItemKind[1].SetActive(false);
                ItemKind[2].SetActive(false);
                OneLabel.text = ConstPreference.Activity_1_Count1.ToString();
                // IntToName does more than pick icons: it also adds the reward to the inventory,
                // so every Init call for an activity grants its rewards again.
                IntToName(OneSprite, OneSprite2, ConstPreference.Activity_1_Kind1, ConstPreference.Activity_1_Count1);
                break;
            case 2:
                label.text = "恭喜您！通過第15關，您將獲得以下獎勵，還請再接再厲，加油哦！";
                ItemKind[0].SetActive(true);
                ItemKind[1].SetActive(false);
                ItemKind[2].SetActive(false);
                OneLabel.text = ConstPreference.Activity_2_Count1.ToString();
                IntToName(OneSprite, OneSprite2, ConstPreference.Activity_2_Kind1, ConstPreference.Activity_2_Count1);
                break;
            case 3:
                label.text = "恭喜您！通過第25關，您將獲得以下獎勵，還請再接再厲，加油哦！";
                ItemKind[0].SetActive(true);
                ItemKind[1].SetActive(false);
                ItemKind[2].SetActive(false);
                OneLabel.text = ConstPreference.Activity_3_Count1.ToString();
                IntToName(OneSprite, OneSprite2, ConstPreference.Activity_3_Kind1, ConstPreference.Activity_3_Count1);
                break;
            case 4:
                label.text = "恭喜您！集齊了20顆星星，您將獲得以下獎勵，還請再接再厲，加油哦！";
                ItemKind[0].SetActive(false);
                ItemKind[1].SetActive(true);
                ItemKind[2].SetActive(false);

                // The count label is written by the caller; IntToName uses the count only to
                // credit the inventory.
                TwoLabel[0].text = ConstPreference.Activity_4_Count1.ToString();
                IntToName(TwoSprite[0], TwoSprite2[0], ConstPreference.Activity_4_Kind1, ConstPreference.Activity_4_Count1);
                TwoLabel[1].text = ConstPreference.Activity_4_Count2.ToString();
                IntToName(TwoSprite[1], TwoSprite2[1], ConstPreference.Activity_4_Kind2, ConstPreference.Activity_4_Count2);
                break;
            case 5:
                label.text = "恭喜您！集齊了45顆星星，您將獲得以下獎勵，還請再接再厲，加油哦！";

                ItemKind[0].SetActive(false);
                ItemKind[1].SetActive(true);
                ItemKind[2].SetActive(false);

                TwoLabel[0].text = ConstPreference.Activity_5_Count1.ToString();
                IntToName(TwoSprite[0], TwoSprite2[0], ConstPreference.Activity_5_Kind1, ConstPreference.Activity_5_Count1);
                TwoLabel[1].text = ConstPreference.Activity_5_Count2.ToString();
                IntToName(TwoSprite[1], TwoSprite2[1], ConstPreference.Activity_5_Kind2, ConstPreference.Activity_5_Count2);
                break;
            case 6:
                label.text = "恭喜您！集齊了75顆星星，您將獲得以下獎勵，還請再接再厲，加油哦！";

                ItemKind[0].SetActive(false);
                ItemKind[1].SetActive(false);
                ItemKind[2].SetActive(true);

                ThreeLabel[0].text = ConstPreference.Activity_6_Count1.ToString();
                IntToName(ThreeSprite[0], ThreeSprite2[0], ConstPreference.Activity_6_Kind1, ConstPreference.Activity_6_Count1);
                ThreeLabel[1].text = ConstPreference.Activity_6_Count2.ToString();
                IntToName(ThreeSprite[1], ThreeSprite2[1], ConstPreference.Activity_6_Kind2, ConstPreference.Activity_6_Count2);
                ThreeLabel[2].text = ConstPreference.Activity_6_Count3.ToString();
                IntToName(ThreeSprite[2], ThreeSprite2[2], ConstPreference.Activity_6_Kind3, ConstPreference.Activity_6_Count3);

                break;
        }
    }

    /// <summary>
    /// Maps a reward kind code to an icon name and credits count units of it. Kind 1 goes through
    /// AddMoney; kinds 2 to 10 go through AddItme with the matching ToolsID. An unknown kind leaves
    /// the icon and inventory untouched, but the second sprite is still set below.
    /// </summary>
    private void IntToName(UISprite sprite, UISprite sprite2,int kind,int count)
    {
        switch (kind)
        {
            case 1:

                sprite.spriteName = "money";
                Global.DataMgr.IM.AddMoney(count);
                break;
            case 2:
                sprite.spriteName = "box1";
                Global.DataMgr.IM.AddItme(count, ToolsID.box1);
                break;
            case 3:

                sprite.spriteName = "box2";
                Global.DataMgr.IM.AddItme(count, ToolsID.box2);
                break;
            case 4:
                sprite.spriteName = "box3";
                Global.DataMgr.IM.AddItme(count, ToolsID.box3);
                break;
            case 5:
                sprite.spriteName = "money1";
                Global.DataMgr.IM.AddItme(count, ToolsID.money1);
                break;
            case 6:
                sprite.spriteName = "money2";
                Global.DataMgr.IM.AddItme(count, ToolsID.money2);
                break;
            case 7:
                sprite.spriteName = "money3";
                Global.DataMgr.IM.AddItme(count, ToolsID.money3);
                break;
            case 8:
                sprite.spriteName = "flower";
                Global.DataMgr.IM.AddItme(count, ToolsID.flower);
                break;
            case 9:
                sprite.spriteName = "bone";
                Global.DataMgr.IM.AddItme(count, ToolsID.bone);
                break;
            case 10:
                sprite.spriteName = "power";
                Global.DataMgr.IM.AddItme(count, ToolsID.powder);
                break;
            default:
                break;
        }

        // The second sprite is "tip2" only for kind 1; every other kind, including unknown codes,
        // gets "tip1".
        if (kind == 1)
        {

            sprite2.spriteName = "tip2";
        }
        else
        {
            sprite2.spriteName = "tip1";
        }
    }

    #region 按钮点击系统


    /// <summary>
    /// 点击“确定”按钮
    /// </summary>
    private void OnClickOk(byte index)
    {
        // Close first: CloseActivityForm resets activityform to null and ActivityId to 0. With
        // those values, OpenActivityForm skips its loading check and opens the queued id instead
        // of queueing it again.
        Global.TipsFormMgr.CloseActivityForm();
        Global.audioMgr.PlayAudio("btn", true, false);

        //如果同时达成了活动1和活动2 ，需要播放活动2和活动1
        if (Global.TipsFormMgr.BothActivityId != 0)
        {   
            Global.TipsFormMgr.OpenActivityForm(Global.TipsFormMgr.BothActivityId);
            // Clearing the queue keeps the second activity from being shown again on the next OK
            // click.
            Global.TipsFormMgr.BothActivityId = 0;
        }
    }
    #endregion
}
