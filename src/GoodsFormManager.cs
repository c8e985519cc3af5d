/*
 * Opens the goods form through UIMgr and initializes it once it is loaded. The form is looked up
 * in UIMgr.Forms when the open callback runs.
 */
using UnityEngine;

public class GoodsFormManager {
    private string Pass = string.Empty;
    public GoodsForm goodForm;
    public bool isOpenGoodsForm;
    private bool IsGuide;
    private bool isFirst;
    public void OpenForm ( string pass , bool isGuide = false ) {
        // These are stored before the panel opens, because GoodsFormCallBack reads them to call
        // Init.
        Pass = pass;
        IsGuide = isGuide;
        Global.UIMgr.OpenPanelView("GoodsForm", GoodsFormCallBack, false);
        isOpenGoodsForm = true;
    }
    private void GoodsFormCallBack ( GameObject obj ) {
        if (Global.UIMgr.Forms.ContainsKey("GoodsForm")) {
            goodForm = Global.UIMgr.Forms["GoodsForm"].gameObject.GetComponent<GoodsForm>();
        }
        if (goodForm == null) {
            return;
        }
        goodForm.Init(Pass, IsGuide);
    }
    public void CloseForm () {
        goodForm = null;
        Global.UIMgr.ClosePanelView("GoodsForm", true);
    }
    public GoodsFormManager () { }
}
