using UnityEngine;

public class CartoonFormManager
{
    //窗口脚本
    private CartoonForm sf;

    public void OpenForm()
    {
        // The component is fetched in the load callback since the panel may not exist yet.
        DownLoadCallback downLoadCallback = ShopCallBack;
        Global.UIMgr.OpenPanelView("CartoonForm", downLoadCallback);
    }

    private void ShopCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("CartoonForm"))
        {
            sf = Global.UIMgr.Forms["CartoonForm"].gameObject.GetComponent<CartoonForm>();
        }
        if (sf == null) return;
    }

    //退出窗口
    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("CartoonForm");
        // Cleared so the next open picks up the new panel's component.
        sf = null;
    }
}
