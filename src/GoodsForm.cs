/*
 * Builds the pre-level item picker. Init fills nine shop items and a per-level gift from stored
 * counts, unlock levels and level data, and hides an entry's label to mark it as not on offer.
 * Clicking an item copies it into the first empty of two using slots and hides the source.
 * Clicking a filled slot shows its source again. OnStart packs the filled slots into
 * ChooseToolsInfo and opens the main form. For pass "0-1" a delayed guide locks the buttons
 * through lockBtn and leads the player through gift, slot and GO by calling OnClickItem and
 * OnStart itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoodsForm : MonoBehaviour {
    [HideInInspector]
    public List<ToolInfo> ChooseToolsInfo = new List<ToolInfo>();
    /// <summary>
    /// Nine entries, where entry i stands for item id i+1, matching the unlock level order in Init.
    /// An active label means the item can still be picked.
    /// </summary>
    public ToolInfo[]  toolsInfo;
    public ToolInfo freeTool;
    /// <summary>
    /// Two slots. A slot counts as filled exactly when its label is active.
    /// </summary>
    public ToolInfo[]  usingTool;
    public UISprite spFreeBg;
    public GameObject freeTools;
    public GameObject ToolsPos;
    public GameObject Go;
    /// <summary>
    /// While set, item, slot, shop and start clicks do nothing. The guide sets it and clears it
    /// around its own calls.
    /// </summary>
    private bool lockBtn;
	[HideInInspector]
	public bool isGuideBox;
	[HideInInspector]
	public bool isOpenShop;
    private bool isTest = false;
    private void aOnGUI () {
        if (GUI.Button(new Rect(100f, 50f, 100f, 70f), "+道具")) {
            for (int item = 0; item < 9; item++) {
                Global.DataMgr.IM.AddItme(item + 1, item + 1);
            }
        }
    }
    public void Init ( string pass , bool isGuide ) {
        // With isTest true the level is fixed at 29, which is at least every unlock level below,
        // so all nine items are offered whatever the real progress; otherwise the next level to
        // pass decides.
        int level = isTest ? 29 : Global.CRole.MaxLevelPass + 1;
        // Same order as toolsInfo, so unlockLevels[i] gates item id i+1.
        int[] unlockLevels = {
            ConstPreference.Money1Appear, ConstPreference.Money2Appear, ConstPreference.Money3Appear,
            ConstPreference.Box1Appear, ConstPreference.Box2Appear, ConstPreference.Box3Appear,
            ConstPreference.FlowerAppear, ConstPreference.PowderAppear, ConstPreference.BoneAppear
        };
        for (int i = 0; i < unlockLevels.Length; i++) {
            // A locked item is hidden just like an empty one, so OnClickItem will not move it into
            // a slot.
            if (level < unlockLevels[i]) {
                toolsInfo[i].label.gameObject.SetActive(false);
                continue;
            }
            int count = Global.DataMgr.IM.GetItmeValue(i + 1);
            if (count <= 0) {
                toolsInfo[i].label.gameObject.SetActive(false);
            } else {
                toolsInfo[i].label.gameObject.SetActive(true);
                toolsInfo[i].toolCount = count;
                toolsInfo[i].label.text = toolsInfo[i].toolCount.ToString();
            }
        }

        // The level id is the part of pass before its dash: "0-1" gives 1, "3-2" (length 3) gives
        // 3, and "12-4" (length 4) gives 12. Any other length leaves 0.
        ushort levelId = 0;
        if (pass == "0-1") {
            levelId = 1;
        } else if (pass.Length == 3) {
            levelId = (ushort)int.Parse(pass.Substring(0, 1));
        } else if (pass.Length == 4) {
            levelId = (ushort)int.Parse(pass.Substring(0, 2));
        }

        RItemData itemData = Global.ReadFormDataMgr.GetItemDataByLevelID(levelId);
        if (itemData.ItemNum == 0) {
            freeTool.label.gameObject.SetActive(false);
        } else {
            freeTool.label.gameObject.SetActive(true);
            // ItemId is used as an item id from 1 to 9, and the gift reuses that shop item's
            // sprite.
            freeTool.sprite.spriteName = toolsInfo[itemData.ItemId - 1].sprite.spriteName;
            freeTool.sprite.MakePixelPerfect();
            freeTool.sprite.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            // The background name is the gift sprite name with "bg" inserted after its fourth
            // character, so a name "abcdX" would become "abcdbgX".
            spFreeBg.spriteName = freeTool.sprite.spriteName.Insert(4, "bg");
            spFreeBg.MakePixelPerfect();
            spFreeBg.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            freeTool.toolCount = itemData.ItemNum;
            freeTool.toolId = (ToolsID)itemData.ItemId;
            // isBought false marks the gift, which OnClickBorder sends back to freeTool rather
            // than to a shop entry.
            freeTool.isBought = false;
            freeTool.label.text = itemData.ItemNum.ToString();
        }

        usingTool[0].label.gameObject.SetActive(false);
        usingTool[1].label.gameObject.SetActive(false);
        if (pass == "0-1") {
            // Delayed so the guide starts a moment after the form is set up.
            Invoke("ChooseToolGuide", 0.12f);
        }
    }
    /// <summary>
    /// An index from 1 to 9 selects toolsInfo[index - 1], and 10 selects the gift.
    /// </summary>
    private void OnClickItem ( byte index ) {
        // The click sound plays even when lockBtn blocks the action.
        Global.audioMgr.PlayAudio("btn", true, false);
        if (lockBtn) {
            return;
        }
        // An item with a count of zero opens a prompt offering the shop instead of being picked.
        // "gotoShop" and "OnClickNo" are the handler names given to that prompt.
        if (index != 10 && toolsInfo[index - 1].toolCount == 0) {
            Global.TipsFormMgr.OpenForm(gameObject, CConstString.Shop_Goto, true, CConstString.Shop_goShop, "gotoShop", "取消", "OnClickNo");
            return;
        }
        // With both slots filled, a pick is ignored until one is cleared.
        if (usingTool[0].label.gameObject.activeSelf && usingTool[1].label.gameObject.activeSelf) {
            return;
        }

        // Fills slot 0 when it is empty, otherwise slot 1.
        ToolInfo slot = usingTool[0].label.gameObject.activeSelf ? usingTool[1] : usingTool[0];
        ToolInfo source = index != 10 ? toolsInfo[index - 1] : freeTool;
        // An item not on offer (already chosen, or no gift) fills no slot.
        if (!source.label.gameObject.activeSelf) {
            return;
        }

        slot.label.gameObject.SetActive(true);
        slot.sprite.spriteName = source.sprite.spriteName;
        slot.sprite.MakePixelPerfect();
        slot.sprite.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        slot.isBought = source.isBought;
        slot.label.text = source.label.text;
        slot.toolId = source.toolId;
        slot.toolCount = source.toolCount;
        // Hiding the source keeps the same item from filling both slots.
        source.label.gameObject.SetActive(false);
    }
    private void OnClickBorder ( byte index ) {
        Global.audioMgr.PlayAudio("btn", true, false);
        if (lockBtn) {
            return;
        }
        // An empty slot has nothing to give back.
        if (!usingTool[index].label.gameObject.activeSelf) {
            return;
        }
        // The gift is the only source with isBought false, so it goes back to freeTool.
        if (!usingTool[index].isBought) {
            freeTool.label.gameObject.SetActive(true);
            usingTool[index].label.gameObject.SetActive(false);
            return;
        }
        for (int i = 0; i < 9; i++) {
            // A bought item is matched back to its shop entry by sprite name. If none matches, the
            // slot stays filled.
            if (usingTool[index].sprite.spriteName == toolsInfo[i].sprite.spriteName) {
                toolsInfo[i].label.gameObject.SetActive(true);
                usingTool[index].label.gameObject.SetActive(false);
                return;
            }
        }
    }
    private void gotoShop () {
        Global.audioMgr.PlayAudio("btn", true, false);
        if (lockBtn) {
            return;
        }
        // Both overloads do the same thing: open the shop form with 2, close this form and destroy
        // the scene.
        Global.ShopFormMgr.OpenForm(2);
        Global.GoodsFormMgr.isOpenGoodsForm = false;
        Global.GoodsFormMgr.CloseForm();
        Global.SceneMgr.DestroyScence(true);
    }
    private void gotoShop ( byte index ) {
        Global.audioMgr.PlayAudio("btn", true, false);
        if (lockBtn) {
            return;
        }
        Global.ShopFormMgr.OpenForm(2);
        Global.GoodsFormMgr.isOpenGoodsForm = false;
        Global.GoodsFormMgr.CloseForm();
        Global.SceneMgr.DestroyScence(true);
    }
    private void OnStart () {
        if (lockBtn) {
            return;
        }
        // Cleared first so that repeated starts do not stack entries.
        ChooseToolsInfo.Clear();
        for (int i = 0; i < 2; i++) {
            if (!usingTool[i].label.gameObject.activeSelf) {
                continue;
            }
            // Copies each filled slot's sprite name, id, bought flag and count into a new ToolInfo
            // for the list.
            ToolInfo chosen = new ToolInfo();
            chosen.name = usingTool[i].sprite.spriteName;
            chosen.toolId = usingTool[i].toolId;
            chosen.isBought = usingTool[i].isBought;
            chosen.toolCount = usingTool[i].toolCount;
            ChooseToolsInfo.Add(chosen);
        }
        Global.GoodsFormMgr.isOpenGoodsForm = false;
        Global.GoodsFormMgr.CloseForm();
        Global.MainFormMgr.OpenForm(ChooseToolsInfo, true);
    }
    private void ChooseToolGuide () {
        // Locks every normal click so that only the guide dialog drives the form.
        lockBtn = true;
        List<CarveInfo> carves = new List<CarveInfo>();
        CarveInfo carve = new CarveInfo();
        carve.carveType = CarveFigureType.Circle;
        carve.widthOrRadius = 45;
        // A circle of radius 45 around the gift area, the spot the first dialog points at.
        carve.position = freeTools.transform.position;
        carve.isNGUI = true;
        carve.id = 2;
        carves.Add(carve);
        Global.NewbinGuideMgr.ChooseToolsGuide = true;
        Global.NewbinGuideMgr.ShowDialog(gameObject, "點擊選擇每關贈給你的道具吧！", 1, DialogType.LeftUp, true, true, carves);
    }
    /// <summary>
    /// Receives the step number passed to ShowDialog: 1 after the gift prompt, 2 after the slot
    /// prompt and 3 after the GO prompt.
    /// </summary>
    private void OnClickDialogReturn ( byte idx ) {
        switch (idx) {
        case 1: {
            // Resizes the dialog's third collider to 800 by 480 at the origin before the next
            // step.
            Global.NewbinGuideMgr.dialog.collider2D[2].size = new Vector2(800f, 480f);
            Global.NewbinGuideMgr.dialog.collider2D[2].transform.localPosition = new Vector3(0f, 0f, -0.36f);
            // Unlocks only for this call, so OnClickItem(10) can move the gift into a slot, then
            // locks again.
            lockBtn = false;
            OnClickItem(10);
            lockBtn = true;
            List<CarveInfo> carves = new List<CarveInfo>();
            CarveInfo carve = new CarveInfo();
            carve.carveType = CarveFigureType.Circle;
            carve.widthOrRadius = 50;
            carve.position = ToolsPos.transform.position;
            carve.isNGUI = true;
            carve.id = 2;
            carves.Add(carve);
            Global.NewbinGuideMgr.ShowDialog(gameObject, "這個位置就是你使用道具的地方！", 2, DialogType.LeftUp, true, true, carves);
            break;
        }
        case 2: {
            List<CarveInfo> carves = new List<CarveInfo>();
            CarveInfo carve = new CarveInfo();
            carve.carveType = CarveFigureType.Circle;
            carve.widthOrRadius = 80;
            carve.position = Go.transform.position;
            carve.isNGUI = true;
            carve.id = 2;
            carves.Add(carve);
            Global.NewbinGuideMgr.ShowDialog(gameObject, "點擊GO就可以開始遊戲了。", 3, DialogType.RightUp, true, true, carves);
            break;
        }
        case 3:
            // Closes the hand pointer, unlocks, and starts the level with the gift in its slot, as
            // pressing GO would.
            Global.NewbinGuideMgr.dialog.handsClick.Close();
            lockBtn = false;
            OnStart();
            break;
        }
    }
}
