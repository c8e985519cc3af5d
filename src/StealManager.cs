/*
 * Opens and closes the stealing form through the UI manager. It derives the stage number from the
 * current map id and pauses the world around the form, except in scene "0-1", where the tutorial
 * guide is driven instead. It also holds the chest object that a successful steal hides.
 */
using UnityEngine;

public class StealManager  {
   
    #region 主界面关卡偷商品玩法框界面
    /// <summary>
    /// 界面对象
    /// </summary>
    public StealForm stealForm;

    /// <summary>
    /// 宝箱
    /// </summary>
    public GameObject baoxiang;

    public GameObject baowu;

    /// <summary>
    /// 打开商品提示界面
    /// </summary>
    public void OpenForm(bool isGuide = false)
    {
        // Returns without reopening if the form is already registered and active.
        if (Global.UIMgr.Forms.ContainsKey("StealForm") && Global.UIMgr.Forms["StealForm"].gameObject.activeSelf)
        {
            return;
        }

        Global.UIMgr.OpenPanelView("StealForm", this.StealCallBack, false);
    }

    private void StealCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("StealForm"))
        {
            stealForm = Global.UIMgr.Forms["StealForm"].gameObject.GetComponent<StealForm>();
        }
        if (stealForm == null)
        {
            return;
        }
        string stageText = Global.SceneMgr.currMapData.MapId;
        // The stage is the map id's text before the first '-', e.g. "3-2" gives "3", parsed to
        // byte 3. If parsing fails, the form is not initialised and nothing is stopped.
        stageText = stageText.Substring(0, stageText.IndexOf('-'));
        byte stage;
        if (byte.TryParse(stageText, out stage))
        {
            stealForm.init(stage);

            if (Global.SceneMgr.SceneNameNow == "0-1")
            {
                //接引导
            }
            else
            {
                // Stops the world and freezes all NPCs while stealing outside scene "0-1";
                // CloseForm and StealForm.OnDisable undo this.
                Pause.isStop = true;
                Pause.isPause = false;
                Global.NpcMgr.SetAllNpcStop(true);
            }
        }

        if (Global.SceneMgr.SceneNameNow == "0-1")
        {
            Global.NewbinGuideMgr.dialog.handsClick.Close();
            Global.NewbinGuideMgr.TreauresGuide.RemoveClickValueBox();
        }
    }

    /// <summary>
    /// 关闭商品提示界面
    /// </summary>
    public void CloseForm()
    {
        // Undoes what StealCallBack set, with the same exception for scene "0-1".
        Pause.isStop = false;
        if (Global.SceneMgr.SceneNameNow != "0-1")
        {
            Global.NpcMgr.SetAllNpcStop(false);
        }
        Global.UIMgr.ClosePanelView("StealForm", true);
        stealForm = null;
    }


    public void HideBaoxiang()
    {
        baoxiang.SetActive(false);
    }
    #endregion
}
