/*
 * One slot of the goods form. Pressing a filled slot plays a sound, empties the slot, shows its
 * tool again in the tool list, and asks the form to close the gap with Rank.
 */
using UnityEngine;

public class GoodsGrid : MonoBehaviour {
    public ToolsID goodtype;
    public UISprite icon;
    public UILabel label;
    public ToolsGrid tg;
    public GoodsFormGoods gfg;
    public bool isFull;
    public void Init () {
        Reset();
    }
    private void OnPress ( bool isDown ) {
        if (!isDown) {
            return;
        }
        Global.audioMgr.PlayAudio("choosegoods", true, false);
        if (isFull) {
            isFull = false;
            goodtype = ToolsID.none;
            icon.spriteName = string.Empty;
            label.text = string.Empty;
            tg.show();
            gfg.Rank();
        }
    }
    public void Reset () {
        goodtype = ToolsID.none;
        icon.spriteName = string.Empty;
        label.text = string.Empty;
        tg = null;
        isFull = false;
    }
}
