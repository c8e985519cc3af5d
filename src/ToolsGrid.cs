/*
 * One item button: Init writes the role's stored count for goodtype into a child label and shows
 * the button. A press, not a release, hands this grid to gfg's ChooseAndChange, or opens a tip
 * naming GotoShop beside its shop button; a sound plays either way.
 */
using UnityEngine;

public class ToolsGrid : MonoBehaviour {
    public ToolsID goodtype;
    public UISprite icon;
    public UILabel label;
    public GoodsFormGoods gfg;
    public void Init () {
        GetComponentInChildren<UILabel>().text = Global.CRole.ToolsInfo[(int)goodtype].toolsCount + string.Empty;
        show();
    }
    public void OnPress ( bool isDown ) {
        if (!isDown) {
            return;
        }
        // Stock is read from the label field's text, so "0" there opens the tip.
        if (label.text != "0") {
            gfg.SendMessage("ChooseAndChange", this);
        } else {
            Global.TipsFormMgr.OpenForm(gameObject, "您當前還沒有此道具，去商城看看吧！", true, "去商城", "GotoShop", "取消", string.Empty);
        }
        Global.audioMgr.PlayAudio("choosegoods", true, false);
    }
    private void GotoShop () {
        Global.ShopFormMgr.OpenForm(2);
        Global.GoodsFormMgr.isOpenGoodsForm = false;
        Global.GoodsFormMgr.CloseForm();
        Global.SceneMgr.DestroyScence(true);
    }
    public void hide () {
        gameObject.SetActive(false);
    }
    public void show () {
        gameObject.SetActive(true);
    }
}
