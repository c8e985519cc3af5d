/*
 * Handles the tool slots of a selection grid. GoodsID gives each slot's index into the player's
 * tool inventory, and GridBox reacts to a click on a slot. ClickOn finds the slot by its
 * GameObject name and shows the use or nouse object depending on whether that tool's count is
 * zero. It then toggles the slot's select flag and yellowbar child, and ChangeOthers clears both
 * on every sibling, so at most one slot is left selected.
 */
using UnityEngine;

public class GoodsID : MonoBehaviour
{
    /// <summary>
    /// Indexes into Global.CRole.ToolsInfo; ClickOn and ToolsForm map slot names to them.
    /// </summary>
    public const int BOX = 0;
    public const int MONEY = 1;
    public const int SNAIL = 2;
    public const int BONE = 3;
    public const int FLOWER = 4;
    public const int NEEDLE = 5;
}

public class GridBox : MonoBehaviour
{
    public GameObject use;
    public GameObject nouse;
    public bool select;

    /// <summary>
    /// The four branches differ only in the GoodsID index they read; a slot with any other name
    /// does nothing on click.
    /// </summary>
    void ClickOn()
    {
#region 4个道具格子
        if (gameObject.name == "box")
        {
            if (Global.CRole.ToolsInfo[GoodsID.BOX].toolsCount == 0)
            {
                use.SetActive(false);
                nouse.SetActive(true);
            }
            else
            {
                use.SetActive(true);
                nouse.SetActive(false);
            }
            // The yellowbar is set from the old select value before the flag flips, so afterwards
            // it matches the new selection state.
            transform.FindChild("yellowbar").gameObject.SetActive(!select); //下面的黄色条
            select = !select;
            ChangeOthers();
        }
        else if (gameObject.name == "money")
        {
            if (Global.CRole.ToolsInfo[GoodsID.MONEY].toolsCount == 0)
            {
                use.SetActive(false);
                nouse.SetActive(true);
            }
            else
            {
                nouse.SetActive(false);
                use.SetActive(true);
            }
            transform.FindChild("yellowbar").gameObject.SetActive(!select); //下面的黄色条
            select = !select;
            ChangeOthers();
        }
        else if (gameObject.name == "snail")
        {
            if (Global.CRole.ToolsInfo[GoodsID.SNAIL].toolsCount == 0)
            {
                use.SetActive(false);
                nouse.SetActive(true);
            }
            else
            {
                nouse.SetActive(false);
                use.SetActive(true);
            }
            transform.FindChild("yellowbar").gameObject.SetActive(!select); //下面的黄色条
            select = !select;
            ChangeOthers();
        }
        else if (gameObject.name == "bone")
        {
            if (Global.CRole.ToolsInfo[GoodsID.BONE].toolsCount == 0)
            {
                use.SetActive(false);
                nouse.SetActive(true);
            }
            else
            {
                nouse.SetActive(false);
                use.SetActive(true);
            }
            transform.FindChild("yellowbar").gameObject.SetActive(!select); //下面的黄色条
            select = !select;
            ChangeOthers();
        }
#endregion
    }

    /// <summary>
    /// 切换其他
    /// </summary>
    void ChangeOthers()
    {
        // Every sibling under the same parent except this one is cleared, and each of them must
        // have a yellowbar child and a GridBox component.
        foreach (Transform child in transform.parent)
        {
            if (child.name != transform.name)
            {
                child.FindChild("yellowbar").gameObject.SetActive(false);
                child.gameObject.GetComponent<GridBox>().select = false;
            }
        }
    }
}
