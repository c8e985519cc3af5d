/*
 * Opens and closes the about panel through the shared UI manager, caching its form component once
 * the panel's load callback fires and dropping it on close.
 */
using UnityEngine;

public class AboutFormManager
{
    //窗口脚本
    private AboutForm aboutForm;

    //打开窗口
    public void OpenForm()
    {
        Global.UIMgr.OpenPanelView("AboutForm", AboutFormCallBack);
    }

    private void AboutFormCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("AboutForm"))
        {
            aboutForm = Global.UIMgr.Forms["AboutForm"].gameObject.GetComponent<AboutForm>();
        }
        if (aboutForm == null) return;
    }

    //退出窗口
    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("AboutForm");
        aboutForm = null;
    }
}
