/*
 * Opens the generic, goods and activity pop-ups through the UI manager. Panels open with a
 * callback, so each Open method first stores its arguments in fields, and the matching callback
 * passes them into the form's Init. If an Open method runs again before its callback, the callback
 * uses the later values. Activity pop-ups use ActivityId and activityform to tell when a form is
 * still loading; an activity that arrives then is held in BothActivityId until the first one is
 * dismissed.
 */
using UnityEngine;
/// <summary>
/// 提示界面
/// </summary>
public class TipsFormManager
{
    
    /// <summary>
    /// 提示界面
    /// </summary>
    private TipsForm tf;
    /// <summary>
    /// 按钮消息接收对象
    /// </summary>
    private GameObject Obj;
    /// <summary>
    /// 是否是双按钮
    /// </summary>
    private bool IsDouble ;
    /// <summary>
    /// 需要道具ID
    /// </summary>
    private string[] GoodsID;
    /// <summary>
    /// 道具名称
    /// </summary>
    private string[] GoodsName;

    /// <summary>
    /// Set once the activity form has loaded, and reset to null on close; while ActivityId is
    /// nonzero, null means the form is still loading.
    /// </summary>
    public ActivityTipsForm activityform;
    private int ActivityId;
    /// <summary>
    /// 通用提示信息
    /// </summary>
    private string Text = string.Empty;
    /// <summary>
    /// ”确定“按钮文本
    /// </summary>
    private string BtnOk = string.Empty;
    /// <summary>
    /// ”确定“按钮方法
    /// </summary>
    private string BtnOkMsg = string.Empty;
    /// <summary>
    /// ”取消“按钮文本
    /// </summary>
    private string BtnNo = string.Empty;
    /// <summary>
    /// ”取消“按钮方法
    /// </summary>
    private string BtnNoMsg = string.Empty;

    /// <summary>
    /// At most one pending activity id, 0 meaning none; ActivityTipsForm.OnClickOk opens it and
    /// clears it. A further arrival during loading overwrites it.
    /// </summary>
    public int BothActivityId;  
    /// <summary>
    /// ”确定“按钮方法
    /// </summary>
    private string YesName = string.Empty;
    /// <summary>
    /// 打开通用提示界面
    /// </summary>
    public void OpenForm(GameObject obj,string text, bool isDoubleBtn = true,string btnOk="確定",string btnOkMsg = "OnClickYes", string btnNo = "取消", string btnNoMsg = "OnClickNo")
    {
        Obj = obj;
        Text = text;
        IsDouble = isDoubleBtn;
        BtnOk = btnOk;
        BtnOkMsg = btnOkMsg;
        BtnNo = btnNo;
        BtnNoMsg = btnNoMsg;
        // Both the generic and goods pop-ups use the same "TipsForm" panel, which only the
        // callback configures differently.
        Global.UIMgr.OpenPanelView("TipsForm", this.TipsFormCallBack, false);
        Global.audioMgr.PlayAudio("popup", true, false);
    }

    private void TipsFormCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("TipsForm"))
        {
            tf = Global.UIMgr.Forms["TipsForm"].gameObject.GetComponent<TipsForm>();
        }
        if (tf == null)
        {
            return;
        }
        // The form's Init starts the pop-up animation, so the cached values must be set before
        // OpenPanelView.
        tf.Init(Obj, Text, IsDouble, BtnOk, BtnOkMsg, BtnNo, BtnNoMsg);
    }

    /// <summary>
    /// 打开道具提示界面
    /// </summary>
    public void OpenGoodsForm(GameObject obj, string[] spriteName, string[] goodsName, string yesName = "OnClickYes")
    {
        Obj = obj;
        YesName = yesName;
        GoodsID = spriteName;
        GoodsName = goodsName;
        Global.UIMgr.OpenPanelView("TipsForm", this.GoodsTipsFormCallBack, false);
        Global.audioMgr.PlayAudio("popup", true, false);

    }

    private void GoodsTipsFormCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("TipsForm"))
        {
            tf = Global.UIMgr.Forms["TipsForm"].gameObject.GetComponent<TipsForm>();
        }
        if (tf == null)
        {
            return;
        }
        tf.Init(Obj, GoodsID, GoodsName, YesName);
    }

    /// <summary>
    /// 关闭提示界面
    /// </summary>
    public void CloseForm()
    {

        // Also clears tf, so the next callback looks the form up again.
        Global.UIMgr.ClosePanelView("TipsForm", true);
        tf = null;
    }

    #region 活动播报界面


    public void OpenActivityForm(int activityId)
    {
        // 界面还在加载时，后来的活动排在后面，点"确定"后再播放
        if (ActivityId != 0 && activityform == null)
        {
            BothActivityId = activityId;
            return;
        }
        // When the form is already loaded, a new id reopens the panel and re-Inits it with that
        // id, which also credits its rewards.
        ActivityId = activityId;
        Global.UIMgr.OpenPanelView("ActivityTipsForm", this.ActivityTipsFormCallBack, false);
        Global.audioMgr.PlayAudio("popup", true, false);
    }

    private void ActivityTipsFormCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("ActivityTipsForm"))
        {
            activityform = Global.UIMgr.Forms["ActivityTipsForm"].gameObject.GetComponent<ActivityTipsForm>();
        }
        if (activityform == null)
        {
            return;
        }
        // Init also grants the activity's rewards, so each callback credits them once.
        activityform.Init(ActivityId);
    }

    /// <summary>
    /// 关闭提示界面
    /// </summary>
    public void CloseActivityForm()
    {

        Global.UIMgr.ClosePanelView("ActivityTipsForm", true);
        activityform = null;
        // Resetting ActivityId to 0 lets the next OpenActivityForm pass the loading check.
        ActivityId = 0;
    }
    #endregion
}
