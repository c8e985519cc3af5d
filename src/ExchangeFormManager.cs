using UnityEngine;
public class ExchangeFormManager
{
    ExchangeForm ef;

    public void OpenForm()
    {
        DownLoadCallback fun = new DownLoadCallback(ShopCallBack);
        Global.UIMgr.OpenPanelView("ExchangeForm", fun);
    }
    void ShopCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("ExchangeForm"))
        {
            ef = Global.UIMgr.Forms["ExchangeForm"].gameObject.GetComponent<ExchangeForm>();
        }
        if (ef == null)
        {
            return;
        }
    }
    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("ExchangeForm", true);
        ef = null;
    }
}
