/*
 * Opens the shop panel through the UI manager and records the id passed in. Once the panel reports
 * loaded, the callback looks up its ShopForm, clears the pause flag and fills the goods list.
 */
using UnityEngine;

public class ShopFormManager
{
    public ShopForm sf = null;
    public int retureId;//反悔去不通关商城的ID
    public ShopFormManager()
    {
    }

    public void OpenForm(int RetureId)
    {
        //初始化商城界面
        DownLoadCallback CallBack = new DownLoadCallback(ShopCallBack);
        Global.UIMgr.OpenPanelView("ShopForm", CallBack);
        retureId = RetureId;
    }

    private void ShopCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("ShopForm"))
        {
            sf = Global.UIMgr.Forms["ShopForm"].gameObject.GetComponent<ShopForm>();
        }
        if (sf == null)
        {
            return;
        }
        Pause.isPause = false;

        sf.GoodsInit();
        // The key is written before FirstNotice runs, so the notice appears only on the first open
        // for as long as PlayerPrefs keeps the key.
        if (!PlayerPrefs.HasKey("ShopFirstOpen"))
        {
            PlayerPrefs.SetInt("ShopFirstOpen", 1);
            sf.FirstNotice();
        }
    }

    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("ShopForm", true);
        sf = null;
    }
}
