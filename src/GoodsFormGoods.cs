/*
 * Keeps the goods form's slots (its GoodsGrid children, in hierarchy order) filled from the front.
 * ChooseAndChange puts a chosen tool into the first empty slot and hides that tool in the tool
 * list. Rank is called by a slot once it is emptied, and closes the gap.
 */
using UnityEngine;

public class GoodsFormGoods : MonoBehaviour {
    public void Init () {
        GoodsGrid[] grids = GetComponentsInChildren<GoodsGrid>();
        foreach (GoodsGrid grid in grids) {
            grid.Init();
        }
    }
    /// <summary>
    /// If every slot is full, nothing changes and the tool stays shown.
    /// </summary>
    private void ChooseAndChange ( ToolsGrid  tg ) {
        GoodsGrid[] grids = GetComponentsInChildren<GoodsGrid>();
        foreach (GoodsGrid grid in grids) {
            if (!grid.isFull) {
                grid.goodtype = tg.goodtype;
                grid.label.text = tg.label.text;
                grid.icon.spriteName = tg.icon.spriteName;
                grid.isFull = true;
                grid.tg = tg;
                tg.hide();
                return;
            }
        }
    }
    public void Rank () {
        GoodsGrid[] grids = GetComponentsInChildren<GoodsGrid>();
        for (int i = 0; i < grids.Length; i++) {
            if (grids[i].isFull) {
                continue;
            }
            // Each empty slot takes the first filled slot after it. That slot is then reset and
            // refilled in turn, so full, empty, full, full ends as full, full, full, empty.
            GoodsGrid empty = grids[i];
            for (int j = i + 1; j < grids.Length; j++) {
                if (grids[j].isFull) {
                    empty.goodtype = grids[j].goodtype;
                    empty.label.text = grids[j].label.text;
                    empty.icon.spriteName = grids[j].icon.spriteName;
                    empty.isFull = true;
                    empty.tg = grids[j].tg;
                    grids[j].Reset();
                    break;
                }
            }
        }
    }
}
