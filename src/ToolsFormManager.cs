/*
 * Runs the tools panel. ToolsForm applies or cancels the tool selected in the GridBox slots under
 * Scroll View/UIGrid, and ToolsFormManager opens and closes the panel through Global.UIMgr.
 * OnUseTools uses the selected tool, decrements its count and refreshes the count sprites. OnDrop
 * reverses an active use and gives the count back for money, snail and bone. OnUse and BoxOnUse
 * track whether a use is active, and OnReturn reads them to decide whether closing the panel
 * unpauses the game.
 */
using UnityEngine;

public class ToolsForm : MonoBehaviour
{


    /// <summary>
    /// //用道具
    /// </summary>
    private bool OnUse = false;
    /// <summary>
    /// Set only for the box tool, whose use leaves the game running, unlike the other tools.
    /// </summary>
    private bool BoxOnUse = false;

    public GameObject use;
    public GameObject nouse;
    public GameObject drop;
   public GameObject boxBtn;
   public GameObject moneyBtn;

    public void Init()
    {
        ChangeGoodsNum();
    }

    public void BeUsed()
    {
        // Ends any active use and clears the selection and yellowbar of every slot.
        BoxOnUse = false;
        OnUse = false;
        Pause.isPause = false;

        Transform grid = transform.FindChild("Scroll View").FindChild("UIGrid");
        foreach (Transform child in grid)
        {
            if (child.GetComponent<GridBox>().select)
            {
                child.FindChild("yellowbar").gameObject.SetActive(false);
                child.GetComponent<GridBox>().select = false;
            }
        }
    }

    void OnReturn()
    {
        Global.ToolsFormMgr.CloseForm();
        // Unpauses unless money, snail or bone was just put into use, because those set
        // Pause.isPause to true and it should stay set.
        if (!OnUse || BoxOnUse)
        {
            Pause.isPause = false;
        }
    }

	void ChangeGoodsNum()
	{
        Transform grid = transform.FindChild("Scroll View").FindChild("UIGrid");

        // Counts are written as sprite names, so each count needs a sprite named after that
        // number; a count of 12 looks for the sprite "12".
        grid.FindChild("box").FindChild("num").FindChild("number").GetComponent<UISprite>().spriteName = Global.CRole.ToolsInfo[GoodsID.BOX].toolsCount + "";
		grid.FindChild("money").FindChild("num").FindChild("number").GetComponent<UISprite>().spriteName = Global.CRole.ToolsInfo[GoodsID.MONEY].toolsCount + "";
		grid.FindChild("snail").FindChild("num").FindChild("number").GetComponent<UISprite>().spriteName = Global.CRole.ToolsInfo[GoodsID.SNAIL].toolsCount + "";
		grid.FindChild("bone").FindChild("num").FindChild("number").GetComponent<UISprite>().spriteName = Global.CRole.ToolsInfo[GoodsID.BONE].toolsCount + "";
	}

    void OnUseTools()
    {
        Transform grid = transform.FindChild("Scroll View").FindChild("UIGrid");
        foreach (Transform child in grid)
        {
            // !OnUse stops a second tool from being used until the current one is dropped or
            // BeUsed resets the flag.
            if (child.gameObject.GetComponent<GridBox>().select && !OnUse)
            {
                switch(child.name)
                {
                    case "box":
                        // The box goes through UseToolsByBox and leaves the game unpaused; the
                        // other tools pause first and go through UseToolsByKind.
                        Global.RoleMgr.UseToolsByBox(false, false, false, 3);
                        Global.CRole.ToolsInfo[GoodsID.BOX].toolsCount--;
                        Pause.isPause = false;
                        OnUse = true;
                        BoxOnUse = true;
                        break;
                    case "money":
                        Pause.isPause = true;
                        Global.RoleMgr.UseToolsByKind(ToolsID.money3, false);
                        Global.CRole.ToolsInfo[GoodsID.MONEY].toolsCount--;
                        OnUse = true;
                        break;
                    case "snail":
                        Pause.isPause = true;
                        Global.RoleMgr.UseToolsByKind(ToolsID.tuding, false);
                        Global.CRole.ToolsInfo[GoodsID.SNAIL].toolsCount--;
                        OnUse = true;
                        break;
                    case "bone":
                        Pause.isPause = true;
                        Global.RoleMgr.UseToolsByKind(ToolsID.bone, false);
                        Global.CRole.ToolsInfo[GoodsID.BONE].toolsCount--;
                        OnUse = true;
                        break;
                }
            }
        }
        // Counts are refreshed and the panel closes even when no slot was selected.
        ChangeGoodsNum();
        OnReturn();
    }

    void OnDrop()
    {
        Transform grid = transform.FindChild("Scroll View").FindChild("UIGrid");
        foreach (Transform child in grid)
        {
            // Acts only during an active use. Dropping the box calls UseToolsByBox with its second
            // flag set and gives no count back; the other tools call GiveUpUsingTools and restore
            // one.
            if (child.gameObject.GetComponent<GridBox>().select && OnUse)
            {
                switch (child.name)
                {
                    case "box":
                        Global.RoleMgr.UseToolsByBox(false, true, false, 3);
                        OnUse = false;
                        BoxOnUse = false;
                        break;
                    case "money":
                        Global.RoleMgr.GiveUpUsingTools();
                        Global.CRole.ToolsInfo[GoodsID.MONEY].toolsCount++;
                        OnUse = false;
                        break;
                    case "snail":
                        Global.RoleMgr.GiveUpUsingTools();
                        Global.CRole.ToolsInfo[GoodsID.SNAIL].toolsCount++;
                        OnUse = false;
                        break;
                    case "bone":
                        Global.RoleMgr.GiveUpUsingTools();
                        Global.CRole.ToolsInfo[GoodsID.BONE].toolsCount++;
                        OnUse = false;
                        break;
                }
            }
        }
        ChangeGoodsNum();
        OnReturn();
    }
}

public class ToolsFormManager
{
    ToolsForm tf;

    public void OpenForm()
    {
        // If the form is not registered after opening, tf keeps its previous value, and Init runs
        // only when a ToolsForm component was found.
        Global.UIMgr.OpenPanelView("ToolsForm", null, false);
        if (Global.UIMgr.Forms.ContainsKey("ToolsForm"))
        {
            tf = Global.UIMgr.Forms["ToolsForm"].gameObject.GetComponent<ToolsForm>();
        }

        if (tf == null)
        {
            return;
        }

        tf.Init();
    }

    public void CloseForm()
    {
        Global.UIMgr.ClosePanelView("ToolsForm", true);
        // After tf is cleared, the next OpenForm has to look up the component again.
        tf = null;
    }

    public void BeUsed()
    {
        // Only unpauses; resetting the form's OnUse and selection state is done by
        // ToolsForm.BeUsed.
        Pause.isPause = false;
    }
}
