/*
 * Opens the comic panel through the shared UI manager, caching its CartoonForm component in the
 * load callback if the panel is registered, and clears that cache on close.
 */
using UnityEngine;

public class CartoonFormManager
{
    //窗口脚本
    private CartoonForm cartoonForm;

    public void OpenForm()
    {
        Global.UIMgr.OpenPanelView("CartoonForm", CartoonFormCallBack);
    }

    private void CartoonFormCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("CartoonForm"))
        {
            cartoonForm = Global.UIMgr.Forms["CartoonForm"].gameObject.GetComponent<CartoonForm>();
        }
        if (cartoonForm == null) return;
    }

    //退出窗口
    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("CartoonForm");
        cartoonForm = null;
    }
}
