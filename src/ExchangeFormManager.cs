/*
 * Opens and closes the code-exchange panel through Global.UIMgr and caches its ExchangeForm
 * component once the panel loads; CloseForm drops that cached reference.
 */
using UnityEngine;
public class ExchangeFormManager
{
    ExchangeForm ef;

    public void OpenForm()
    {
        Global.UIMgr.OpenPanelView("ExchangeForm", new DownLoadCallback(ExchangeCallBack));
    }
    void ExchangeCallBack(GameObject obj)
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
