using UnityEngine;

public class AboutFormManager
{
    //窗口脚本
    private AboutForm af;

    //打开窗口
    public void OpenForm()
    {
        // The panel may load asynchronously; the component is looked up in the callback once it
        // exists.
        DownLoadCallback downLoadCallback = ShopCallBack;
        Global.UIMgr.OpenPanelView("AboutForm", downLoadCallback);
    }

    private void ShopCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("AboutForm"))
        {
            af = Global.UIMgr.Forms["AboutForm"].gameObject.GetComponent<AboutForm>();
        }
        // The form script is only cached here and never used by this class.
        if (af == null) return;
    }

    //退出窗口
    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("AboutForm");
        // Cleared so a reopen fetches the new panel's component.
        af = null;
    }
}
