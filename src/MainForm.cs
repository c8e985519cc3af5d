/*
 * Runs the in-level HUD: two tool slots, a four-icon bag of found items, pause and option buttons,
 * a pick-up button, an off-screen marker, an add-time animation and the beginner-guide steps tied
 * to tools. Init fills the slots for each new scene. UseTools spends a tool through DealToolsData,
 * which also records the use in RoleMgr. RepayToolsForPlayer and OnPickUp give uses back through
 * PickUpDisplay. Guide steps pass this object and a number to NewbinGuideMgr.ShowDialog;
 * OnClickDialogReturn handles 1, 2, 3, 4 and 100, numbers this class also passes there. Invoke and
 * tween callWhenFinished call methods by string name, so renaming any of them breaks their chains.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainForm : MonoBehaviour {
    /// <summary>
    /// Tool slots. Init fills them by position from the chosen list, and PickUpDisplay only
    /// searches indices 0 and 1.
    /// </summary>
    public ToolInfo[] usingTools;

    public GameObject HidBags;
    /// <summary>
    /// Four bag icons. AddHidToBags picks the index from the last digit of an item name, so that
    /// digit must be 1 to 4.
    /// </summary>
    public UISprite[] HidSprite;
    public UISprite spPower;
    public GameObject PauseBtn;
    public GameObject hidObj;
    public Timer time;

    public GameObject tool;
    public GameObject option;
    public GameObject pause;
    public GameObject timer;

    public GameObject pickup;
    /// <summary>
    /// The last object passed to ShowPickUp. OnPickUp acts on it when the pick-up button is
    /// pressed.
    /// </summary>
    private GameObject destroyobj;

    public MainFormGrid[] fixGrid;
    public MainFormGrid[] nofixGrid;

    private List<ToolInfo> ChooseTools = new List<ToolInfo>();

    public GameObject GuidePause;
    public GameObject GuideInstall;
    public GameObject GuidePickUpHand;

    public ScreenAdapt[] adapt;

    public GameObject toolsBags;
    public GameObject addSpeedBtn;
    public GameObject GuideHidBag;
    public GameObject GuideTime;
    public GameObject GuideTools;
    public GameObject GuideSpeed;
    public BoxCollider2D toolsCollider;
    public BoxCollider2D boxCollider;
    /// <summary>
    /// The pulsing guide highlight. Change01 and Change02 replace it with the tween that
    /// TweenScale.Begin returns.
    /// </summary>
    public TweenScale ts;
    public GameObject GuideBox;
    public GameObject guideMoney;
    /// <summary>
    /// Four tool colliders. The guide turns all of them off to block input, then turns them back on
    /// one at a time or all together.
    /// </summary>
    public BoxCollider2D[] toolsBoxCollider;

    [HideInInspector]
    public bool isOpenGuideBox = false;

    /// <summary>
    /// Guide step 2 presses this grid down and then up, as if the player had tapped it.
    /// </summary>
    public MainFormGrid mainGrid;

    /// <summary>
    /// spSign is the off-screen marker. spSign2 is its arrow, whose local rotation and offset
    /// GiveASignForPlayer sets.
    /// </summary>
    public UISprite spSign;
    public UISprite spSign2;

    /// <summary>
    /// Tweens for the add-time effect started by FailedAddTime.
    /// </summary>
    public TweenPosition addtimeTwpos;
    public TweenScale addtimeTwsca;
    public TweenAlpha addtimeAlp;

    /// <summary>
    /// Sets the HUD up for a scene. On a new scene it resets the timer and power, runs the guide
    /// check and loads up to two chosen tools into the slots. For any scene it then sets the touch
    /// form and tool collider, based on whether the scene is "0-1".
    /// </summary>
    public void Init(List<ToolInfo> chooseTools, bool isNewScene = false)
    {
        pickup.gameObject.SetActive(false);
        HidBags.SetActive(false);
        PauseBtn.SetActive(true);
        hidObj.SetActive(true);
        string sceneName = Global.SceneMgr.SceneNameNow;

        if (isNewScene)
        {
            // The timer is reset only when isNewScene is true, so a call with false keeps the
            // running time.
            timer.GetComponent<Timer>().Reset();
        }

        if (isNewScene)
        {
            spPower.fillAmount = 1;

            // The empty argument makes GuideDialog switch on the current scene. Each path through
            // it opens the EasyTouch form.
            GuideDialog("");

            // Both labels are hidden first, and the loop shows one per chosen tool. With one
            // chosen tool, slot 0 shows its count and slot 1 stays hidden.
            usingTools[0].label.gameObject.SetActive(false);
            usingTools[1].label.gameObject.SetActive(false);

            for (int i = 0; i < chooseTools.Count; i++)
            {
                usingTools[i].label.gameObject.SetActive(true);
                usingTools[i].toolId = chooseTools[i].toolId;
                usingTools[i].toolCount = chooseTools[i].toolCount;
                usingTools[i].label.text = chooseTools[i].toolCount.ToString();
                usingTools[i].isBought = chooseTools[i].isBought;
                usingTools[i].sprite.spriteName = chooseTools[i].name;
                // The 0.6 scale is set after MakePixelPerfect, so it is the size the icon keeps.
                usingTools[i].sprite.MakePixelPerfect();
                usingTools[i].sprite.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            }

            // Clears all four bag icons, so items found in an earlier scene no longer show.
            HidSprite[0].spriteName = "";
            HidSprite[1].spriteName = "";
            HidSprite[2].spriteName = "";
            HidSprite[3].spriteName = "";
        }
        else
        {
        }

        // In scene "0-1" the touch form is closed and reopened with (false, true). This replaces
        // the form GuideDialog opened with (false, false), and the tools collider is turned off.
        // ShowPickUp also does nothing in this scene.
        if (Global.SceneMgr.SceneNameNow == "0-1")
        {
            Global.EasyTouchFormMgr.CloseForm();
            Global.EasyTouchFormMgr.OpenForm(false, true);
            toolsCollider.enabled = false;
        }
        else
        {
            toolsCollider.enabled = true;
        }
    }

    /// <summary>
    /// Spends one use of the tool in slot index. It returns without change if the slot is empty or
    /// RoleMgr's matching isCan...Next flag is false. In each case DealToolsData runs before the
    /// RoleMgr call, so the use is counted and recorded before the effect starts.
    /// </summary>
    public void UseTools(byte index)
    {
        if (usingTools[index].toolCount <= 0)
            return;

        switch (usingTools[index].toolId)
        {
            case ToolsID.box1:
                if (!Global.RoleMgr.isCanBoxNext)
                    return;

                DealToolsData(index);
                // The three box cases differ only in the last argument: 1, 2 or 3 for box1, box2
                // and box3.
                Global.RoleMgr.UseToolsByBox(usingTools[index].isBought, false, false, 1);
                break;
            case ToolsID.box2:
                if (!Global.RoleMgr.isCanBoxNext)
                    return;

                DealToolsData(index);
                Global.RoleMgr.UseToolsByBox(usingTools[index].isBought, false, false, 2);
                break;
            case ToolsID.box3:
                if (!Global.RoleMgr.isCanBoxNext)
                    return;

                DealToolsData(index);
                Global.RoleMgr.UseToolsByBox(usingTools[index].isBought, false, false, 3);
                break;
            case ToolsID.powder:
                if (!Global.RoleMgr.isCanPowderNext)
                    return;

                DealToolsData(index);
                Global.RoleMgr.UseToolsByKind(usingTools[index].toolId, usingTools[index].isBought);
                break;
            case ToolsID.drug:
                if (!Global.RoleMgr.isCanDrugNext)
                    return;

                DealToolsData(index);
                Global.RoleMgr.UseToolsByKind(usingTools[index].toolId, usingTools[index].isBought);
                break;
            default:
                // Any other tool is placed on the floor. Every collider under the role's x/y
                // position is checked, and the first one tagged "Floor" gets the tool.
                Collider2D[] colliders = Physics2D.OverlapPointAll(new Vector2(Global.RoleMgr.RoleModel.transform.position.x, Global.RoleMgr.RoleModel.transform.position.y));
                for (int i = 0; i < colliders.Length; i++)
                {
                    if (colliders[i].transform.CompareTag("Floor"))
                    {
                        DealToolsData(index);
                        colliders[i].transform.GetComponent<FloorMessager>().target.GetComponent<Floor>().FloorOnMouseDown(colliders[i].transform.position, usingTools[index]);
                        // Returns after the first floor, so only one use is spent. If no floor is
                        // found, nothing is spent.
                        return;
                    }
                }
                break;
        }

        
    }
    /// <summary>
    /// Takes one use from a slot and refreshes its label. A bought tool is also removed from the
    /// inventory, one at a time. NoteToolsData records the id and bought flag so
    /// RepayToolsForPlayer or OnPickUp can undo it later.
    /// </summary>
    private void DealToolsData(byte index)
    {
        usingTools[index].toolCount--;
        usingTools[index].label.text = usingTools[index].toolCount.ToString();
        if (usingTools[index].isBought)
        {
            Global.DataMgr.IM.DelItme(1, usingTools[index].toolId);
        }

        Global.RoleMgr.NoteToolsData(usingTools[index].toolId, usingTools[index].isBought);
    }

    /// <summary>
    /// Gives back every recorded use, one PickUpDisplay call each. For example, two recorded bone
    /// uses raise the matching slot count by 2. The record list is then replaced with an empty one,
    /// so a second call gives nothing.
    /// </summary>
    public void RepayToolsForPlayer()
    {
        int nums = Global.RoleMgr.useToolsData.Count;

        if (nums > 0)
        {
            for (int i = 0; i < nums; i++)
            {
                PickUpDisplay(Global.RoleMgr.useToolsData[i].toolId, Global.RoleMgr.useToolsData[i].isBought);
            }
        }

        Global.RoleMgr.useToolsData = new List<ToolInfo>();
    }

    /// <summary>
    /// Reverses one DealToolsData call. The first of the two slots whose id and bought flag both
    /// match gets one count back, and bought tools go back to the inventory. If neither slot
    /// matches, nothing changes.
    /// </summary>
    private void PickUpDisplay(ToolsID id, bool isBrought)
    {
        for (int i = 0; i < 2; i++)
        {
            if (id == usingTools[i].toolId && isBrought == usingTools[i].isBought)
            {
                if (isBrought)
                {
                    Global.DataMgr.IM.AddItme(1, usingTools[i].toolId);
                }
                usingTools[i].toolCount++;
                usingTools[i].label.text = usingTools[i].toolCount.ToString();

                // Stops at the first match, so if both slots hold the same id and flag, only slot
                // 0 gets the count back.
                break;
            }
        }
    }

    /// <summary>
    /// Press handler: it acts only on release (isDown false). The bag opens right away, but
    /// BagIsOpen is set one second later through OpenBag2.
    /// </summary>
    private void OpenBags(bool isDown)
    {
        if (!isDown)
        {
            HidBags.SetActive(true);
            Invoke("OpenBag2", 1f);
        }
    }

    private void OpenBag2()
    {
        Global.MainFormMgr.BagIsOpen = true;
    }

    /// <summary>
    /// Puts a found item's icon in the bag. A "0" is inserted before the last digit and that digit
    /// picks the icon. For example, "A12" becomes "A102", digit 2 gives HidSprite[1], and the
    /// sprite is "ITEM0A102". A four-character "AB12" becomes "AB102", with sprite "ITEMAB102".
    /// int.Parse throws if the last character is not a digit.
    /// </summary>
    public void AddHidToBags(string name)
    {
        if (name.Length == 3)
        {
            name = name.Insert(2, "0");
            HidSprite[int.Parse(name.Substring(3)) - 1].spriteName = "ITEM0" + name;
        }
        else
        {
            name = name.Insert(3, "0");
            HidSprite[int.Parse(name.Substring(4)) - 1].spriteName = "ITEM" + name;
        }
    }

    /// <summary>
    /// Passes both press and release to RoleMgr.AddSpeed.
    /// </summary>
    private void OnPressAdd(bool isDown)
    {
        Global.RoleMgr.AddSpeed(isDown);
    }

    private void OnPause()
    {
        // The static pause flag is set before the pause form opens.
        Pause.isPause = true;
        Global.PauseFormMgr.OpenForm();
        Global.audioMgr.PlayAudio("btn", true, false);
    }

    /// <summary>
    /// Does nothing unless the treasure guide exists. Each of its two flags is cleared before the
    /// guide moves on, so each step runs only once. The second flag closes the hand hint and starts
    /// GuideToolsBar.
    /// </summary>
    public void OpenBag()
    {
        if (Global.NewbinGuideMgr.TreauresGuide != null)
        {
            if (Global.NewbinGuideMgr.TreauresGuide.isToolBoxAnother)
            {
                Global.NewbinGuideMgr.TreauresGuide.isToolBoxAnother = false;
                Global.NewbinGuideMgr.TreauresGuide.OnClickDialogReturn(16);
            }

            if (Global.NewbinGuideMgr.TreauresGuide.isOpenToolsBox)
            {
                Global.NewbinGuideMgr.TreauresGuide.isOpenToolsBox = false;

                Global.NewbinGuideMgr.dialog.handsClick.Close();
                GuideToolsBar();
            }
        }
    }

    private void ThrowTools()
    {
        // Lets the Main component on the main camera take clicks again.
        Camera.main.GetComponent<Main>().isCanClick = true;
    }

    private void OnSteal()
    {
        Global.StealMgr.OpenForm(false);
    }

    /// <summary>
    /// CloseBagIcon and OpenBagIcon hide and show the tool, option and pause buttons together.
    /// </summary>
    public void CloseBagIcon()
    {
        tool.SetActive(false);
        option.SetActive(false);
        pause.SetActive(false);
    }

    public void OpenBagIcon()
    {
        tool.SetActive(true);
        option.SetActive(true);
        pause.SetActive(true);
    }

    public void OpenOption()
    {
        // isBlack is set to false before the option form opens.
        Global.OptionFormMgr.isBlack = false;
        Global.OptionFormMgr.OpenForm();
        Global.audioMgr.PlayAudio("btn", true, false);
    }

    /// <summary>
    /// Shows the pick-up button over a world object and remembers the object for OnPickUp. The
    /// position goes from world to screen with the main camera, then from screen to UI world with
    /// UICamera.currentCamera. The button keeps its own z.
    /// </summary>
    public void ShowPickUp(GameObject obj)
    {
        if (Global.SceneMgr.SceneNameNow == "0-1")
            return;

        destroyobj = obj;
        pickup.gameObject.SetActive(true);
        Vector3 uiPosition = UICamera.currentCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(obj.transform.position));
        pickup.transform.position = new Vector3(uiPosition.x, uiPosition.y, pickup.transform.position.z);
    }

    public void HidePickUp()
    {
        pickup.gameObject.SetActive(false);
    }



    /// <summary>
    /// Picks up the object from ShowPickUp. It notifies and destroys the item, then for a tool type
    /// removes its use record and returns the count to the matching slot. Finally it removes its
    /// shadow.
    /// </summary>
    public void OnPickUp()
    {
        if (destroyobj != null)
        {
            destroyobj.GetComponent<PickUpItem>().sendToNpc();
            PickUpItem PUI = destroyobj.GetComponent<PickUpItem>();
            PUI.onDestroy();

            // vertigoNail maps to ToolsID.duzhen and needle maps to ToolsID.tuding. Other item
            // types skip the slot refund but are still destroyed.
            switch (PUI.type)
            {
                case PickUpItem.toolsType.bone:
                    // In each case the record is removed before PickUpDisplay adds the count back.
                    Global.RoleMgr.RemoveToolsDate(ToolsID.bone, PUI.toolsIsBought);
                    PickUpDisplay(ToolsID.bone, PUI.toolsIsBought);
                    break;
                case PickUpItem.toolsType.money1:
                    Global.RoleMgr.RemoveToolsDate(ToolsID.money1, PUI.toolsIsBought);
                    PickUpDisplay(ToolsID.money1, PUI.toolsIsBought);
                    break;
                case PickUpItem.toolsType.money2:
                    Global.RoleMgr.RemoveToolsDate(ToolsID.money2, PUI.toolsIsBought);
                    PickUpDisplay(ToolsID.money2, PUI.toolsIsBought);
                    break;
                case PickUpItem.toolsType.money3:
                    Global.RoleMgr.RemoveToolsDate(ToolsID.money3, PUI.toolsIsBought);
                    PickUpDisplay(ToolsID.money3, PUI.toolsIsBought);
                    break;
                case PickUpItem.toolsType.vertigoNail:
                    Global.RoleMgr.RemoveToolsDate(ToolsID.duzhen, PUI.toolsIsBought);
                    PickUpDisplay(ToolsID.duzhen, PUI.toolsIsBought);
                    break;
                case PickUpItem.toolsType.needle:
                    Global.RoleMgr.RemoveToolsDate(ToolsID.tuding, PUI.toolsIsBought);
                    PickUpDisplay(ToolsID.tuding, PUI.toolsIsBought);
                    break;
                default:
                    break;
            }

            Global.NpcMgr.DestroyShadow(destroyobj);
        }

        // The button is hidden even when no object was stored.
        HidePickUp();

        // Advances the treasure guide once, with return id 12, if its pick-up flag is set.
        if (Global.NewbinGuideMgr.TreauresGuide != null)
        {
            if (Global.NewbinGuideMgr.TreauresGuide.isPickUpBack)
            {
                Global.NewbinGuideMgr.TreauresGuide.isPickUpBack = false;
                Global.NewbinGuideMgr.TreauresGuide.OnClickDialogReturn(12);
            }
        }
    }

    /// <summary>
    /// Starts the tool-bar part of the guide. All four tool colliders and the box collider are
    /// turned off so only guided taps work. DialogTool then runs 0.21 s after the current dialog
    /// closes.
    /// </summary>
    public void GuideToolsBar()
    {
        for (int i = 0; i < 4; i++)
        {
            toolsBoxCollider[i].enabled = false;
        }

        Global.NewbinGuideMgr.CloseDialog();

        boxCollider.enabled = false;

        Invoke("DialogTool", 0.21f);
    }

    /// <summary>
    /// Cuts a circle of radius 40 around guideMoney out of the guide overlay and shows a dialog
    /// that returns id 1 to OnClickDialogReturn.
    /// </summary>
    private void DialogTool()
    {
        List<CarveInfo> carves = new List<CarveInfo>();
        CarveInfo carve = new CarveInfo();
        carve.carveType = CarveFigureType.Circle;
        carve.widthOrRadius = 40;
        carve.position = guideMoney.transform.position;
        carve.isNGUI = true;
        carves.Add(carve);
        Global.NewbinGuideMgr.ShowDialog(this.gameObject, "为了安全,每关都赠道具哦。", 1, DialogType.LeftUp, true, true, carves);
    }

    /// <summary>
    /// Moves the guide on by dialog id: 1 → 2 → 3 opens, uses and ends the box tutorial, 4 shows
    /// another tool info dialog, and 100 only reopens the touch form.
    /// </summary>
    public void OnClickDialogReturn(byte id)
    {
        switch (id)
        {
            case 1:
                List<CarveInfo> carves = new List<CarveInfo>();
                CarveInfo carve = new CarveInfo();
                carve.carveType = CarveFigureType.Circle;
                carve.widthOrRadius = 40;
                carve.position = guideMoney.transform.position;
                carve.isNGUI = true;
                // Same circle as DialogTool, but with carve id 4 and return id 2. Only the first
                // tool collider is enabled again, so the player can tap just that slot.
                carve.id = 4;
                carves.Add(carve);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "钞票人人爱~点击拿出来吧。", 2, DialogType.LeftUp, true, false, carves);

                isOpenGuideBox = true;
                toolsBoxCollider[0].enabled = true;
                break;
            case 2:
                Global.NewbinGuideMgr.dialog.handsClick.Close();
                Global.NewbinGuideMgr.CloseDialog();

                // A press followed by a release on mainGrid acts like one tap. ShowBoxInfo then
                // runs 0.21 s later.
                mainGrid.OnPress(true);
                mainGrid.OnPress(false);

                Invoke("ShowBoxInfo", 0.21f);
                break;
            case 3:
                // Ends the box guide. It removes the tool box, clears isBoxGuide, enables all four
                // tool colliders and the box collider again, and reopens the touch form.
                Global.NewbinGuideMgr.isGuidingForScale = false;
                Global.NewbinGuideMgr.CloseDialog();

                Global.MainFormMgr.RemoveToolBox(true, true);

                Global.RoleMgr.isBoxGuide = false;

                toolsBoxCollider[0].enabled = true;
                toolsBoxCollider[1].enabled = true;
                toolsBoxCollider[2].enabled = true;
                toolsBoxCollider[3].enabled = true;

                boxCollider.enabled = true;

                Global.EasyTouchFormMgr.OpenForm(false, false);
                break;
            case 4:
                List<CarveInfo> carves4 = new List<CarveInfo>();
                CarveInfo carve4 = new CarveInfo();
                // The carve has only an id, with no shape or position. The dialog returns 100,
                // which reopens the touch form.
                carve4.id = 13;
                carves4.Add(carve4);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：投擲型道具\n功能：" + CConstString.ItemInfo_Bone, 100, DialogType.ToolsAny, true, true, carves4);
                break;
            case 100:
                Global.EasyTouchFormMgr.OpenForm(false, false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// An empty scene means the current scene. Each guided level shows its info dialog only when
    /// CheckGuide passes. Otherwise it recurses with "openEasyTouch", which matches no case and
    /// falls to the default. The guided branch opens the touch form with true, the default with
    /// false.
    /// </summary>
    private void GuideDialog(string scene = "")
    {
        switch (scene == "" ? Global.SceneMgr.SceneNameNow : scene)
        {
            // Guide numbers 2 to 14 go with these scenes in order. Every case but "13-1" returns
            // 100, which reopens the touch form without input.
            case "2-1":
                if (!Global.NewbinGuideMgr.CheckGuide(2, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves = new List<CarveInfo>();
                CarveInfo carve = new CarveInfo();
                carve.id = 20;
                carves.Add(carve);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：即時型道具\n功能：" + CConstString.ItemInfo_Box3, 100, DialogType.ToolsAny, true, true, carves);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "77-1":
                if (!Global.NewbinGuideMgr.CheckGuide(3, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves2 = new List<CarveInfo>();
                CarveInfo carve2 = new CarveInfo();
                carve2.id = 7;
                carves2.Add(carve2);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：投擲型道具\n功能：" + CConstString.ItemInfo_Snail, 100, DialogType.ToolsAny, true, true, carves2);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "78-1":
                if (!Global.NewbinGuideMgr.CheckGuide(4, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves3 = new List<CarveInfo>();
                CarveInfo carve3 = new CarveInfo();
                carve3.id = 8;
                carves3.Add(carve3);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：投擲型道具\n功能：" + CConstString.ItemInfo_Needle, 100, DialogType.ToolsAny, true, true, carves3);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "4-1":
                if (!Global.NewbinGuideMgr.CheckGuide(5, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves4 = new List<CarveInfo>();
                CarveInfo carve4 = new CarveInfo();
                carve4.id = 9;
                carves4.Add(carve4);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：投擲型道具\n功能：" + CConstString.ItemInfo_Flower, 100, DialogType.ToolsAny, true, true, carves4);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "9-1":
                if (!Global.NewbinGuideMgr.CheckGuide(6, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves5 = new List<CarveInfo>();
                CarveInfo carve5 = new CarveInfo();
                carve5.id = 10;
                carves5.Add(carve5);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：即時型道具\n功能：" + CConstString.ItemInfo_MakeUp, 100, DialogType.ToolsAny, true, true, carves5);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "79-1":
                if (!Global.NewbinGuideMgr.CheckGuide(7, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves6 = new List<CarveInfo>();
                CarveInfo carve6 = new CarveInfo();
                carve6.id = 11;
                carves6.Add(carve6);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：即時型道具\n功能：" + CConstString.ItemInfo_Medicine, 100, DialogType.ToolsAny, true, true, carves6);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "13-1":
                if (!Global.NewbinGuideMgr.CheckGuide(8, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves7 = new List<CarveInfo>();
                CarveInfo carve7 = new CarveInfo();
                carve7.id = 12;
                carves7.Add(carve7);
                // This case returns 4 instead of 100, so closing it shows the case 4 info dialog
                // next, and only that dialog returns 100.
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, CConstString.NPCInfo_Dog, 4, DialogType.ToolsAny, true, true, carves7);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "8-1":
                if (!Global.NewbinGuideMgr.CheckGuide(9, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves8 = new List<CarveInfo>();
                CarveInfo carve8 = new CarveInfo();
                carve8.id = 14;
                carves8.Add(carve8);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, CConstString.NPCInfo_Vidicon, 100, DialogType.ToolsAny, true, true, carves8);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "15-1":
                if (!Global.NewbinGuideMgr.CheckGuide(10, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves9 = new List<CarveInfo>();
                CarveInfo carve9 = new CarveInfo();
                carve9.id = 15;
                carves9.Add(carve9);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：觸發型道具\n功能：一把鑰匙開一把鎖。", 100, DialogType.ToolsAny, true, true, carves9);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "20-1":
                if (!Global.NewbinGuideMgr.CheckGuide(11, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves10 = new List<CarveInfo>();
                CarveInfo carve10 = new CarveInfo();
                carve10.id = 16;
                carves10.Add(carve10);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：觸發型道具\n功能：聲東擊西，全靠它了。", 100, DialogType.ToolsAny, true, true, carves10);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "18-1":
                if (!Global.NewbinGuideMgr.CheckGuide(12, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves11 = new List<CarveInfo>();
                CarveInfo carve11 = new CarveInfo();
                carve11.id = 17;
                carves11.Add(carve11);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, CConstString.NPCInfo_Woman, 100, DialogType.ToolsAny, true, true, carves11);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "7-1":
                if (!Global.NewbinGuideMgr.CheckGuide(13, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves12 = new List<CarveInfo>();
                CarveInfo carve12 = new CarveInfo();
                carve12.id = 18;
                carves12.Add(carve12);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, CConstString.NPCInfo_Scout, 100, DialogType.ToolsAny, true, true, carves12);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            case "24-1":
                if (!Global.NewbinGuideMgr.CheckGuide(14, Global.SceneMgr.SceneNameNow))
                {
                    GuideDialog("openEasyTouch");
                    break;
                }
                List<CarveInfo> carves13 = new List<CarveInfo>();
                CarveInfo carve13 = new CarveInfo();
                carve13.id = 19;
                carves13.Add(carve13);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, CConstString.NPCInfo_Robot, 100, DialogType.ToolsAny, true, true, carves13);

                Global.EasyTouchFormMgr.OpenForm(true, false);
                break;
            default:
                Global.EasyTouchFormMgr.OpenForm(false, false);
                break;
        }
    }

    /// <summary>
    /// With true it shows the box info dialog (return id 10, which no case handles), shows GuideBox
    /// and starts the pulse 0.21 s later. With false it closes everything and enables tool
    /// colliders 1 to 3. Collider 0 keeps its current state.
    /// </summary>
    public void UseBoxForGuide(bool isTrue = true)
    {
        if (isTrue)
        {
            Global.NewbinGuideMgr.dialog.ToolsName.text = "金條";
            Global.NewbinGuideMgr.dialog.ToolsSprite.spriteName = "box";
            Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：投擲型道具\n功能：" + CConstString.ItemInfo_Money, 10, DialogType.ToolsAny, true, true, null);

            GuideBox.SetActive(true);
            Invoke("change", 0.21f);
        }
        else
        {
            Global.NewbinGuideMgr.CloseDialog();
            GuideBox.SetActive(false);
            ts.gameObject.SetActive(false);

            toolsBoxCollider[1].enabled = true;
            toolsBoxCollider[2].enabled = true;
            toolsBoxCollider[3].enabled = true;
        }
    }

    /// <summary>
    /// The highlight is activated before the pulse starts, so the first tween runs on a visible
    /// object.
    /// </summary>
    private void change()
    {
        ts.gameObject.SetActive(true);
        Change01();
    }


    /// <summary>
    /// Change01, Change02 and HandOverRe form a loop. The scale goes from 1 to 0.8 in 0.6 s, back
    /// to 1 in 0.6 s, then waits 0.2 s, so each pulse lasts 1.4 s.
    /// </summary>
    public void Change01()
    {
        ts = TweenScale.Begin(ts.gameObject, 0.6f);
        ts.eventReceiver = gameObject;
        ts.callWhenFinished = "Change02";
        ts.method = UITweener.Method.EaseInOut;
        ts.from = new Vector3(1, 1, 1);
        ts.to = new Vector3(0.8f, 0.8f, 1f);
        ts.Play();
    }

    private void Change02()
    {
        ts = TweenScale.Begin(ts.gameObject, 0.6f);
        ts.eventReceiver = gameObject;
        ts.callWhenFinished = "HandOverRe";
        ts.method = UITweener.Method.EaseInOut;
        ts.from = new Vector3(0.8f, 0.8f, 1);
        ts.to = new Vector3(1f, 1f, 1f);
        ts.Play();
    }

    private void HandOverRe()
    {
        Invoke("Change01", 0.2f);
    }
    /// <summary>
    /// Moves the guide to using a tool. It removes the tool box with (true, false), turns off all
    /// colliders, closes the dialog and runs OpenBag for its guide flags. ShowTools then runs 0.21
    /// s later.
    /// </summary>
    public void IntroduceBox()
    {
        Global.MainFormMgr.RemoveToolBox(true, false);

        toolsBoxCollider[0].enabled = false;
        toolsBoxCollider[1].enabled = false;
        toolsBoxCollider[2].enabled = false;
        toolsBoxCollider[3].enabled = false;

        boxCollider.enabled = false;

        Global.NewbinGuideMgr.CloseDialog();

        OpenBag();

        Invoke("ShowTools", 0.21f);
    }

    /// <summary>
    /// Cuts a 40 by 40 circle at the second tool collider (carve id 5). The dialog returns 2, which
    /// taps mainGrid and shows the box info.
    /// </summary>
    private void ShowTools()
    {
        List<CarveInfo> carves = new List<CarveInfo>();
        CarveInfo carve = new CarveInfo();
        carve.carveType = CarveFigureType.Circle;
        carve.widthOrRadius = 40;
        carve.height = 40;
        carve.position = toolsBoxCollider[1].transform.position;
        carve.id = 5;
        carves.Add(carve);
        Global.NewbinGuideMgr.ShowDialog(this.gameObject, "手指点击使用。", 2, DialogType.LeftUp, true, true, carves);

    }

    /// <summary>
    /// 使用BOX
    /// </summary>
    private void ShowBoxInfo()
    {
        // Marks the box guide as active in RoleMgr. The dialog lists the three box durations and
        // returns 3, which ends the box guide.
        OpenBag();
        Global.RoleMgr.isBoxGuide = true;
        List<CarveInfo> carves = new List<CarveInfo>();
        CarveInfo carve = new CarveInfo();
        carve.id = 20;
        carves.Add(carve);
        Global.NewbinGuideMgr.ShowDialog(this.gameObject, "类型：即時型道具\n有效时间：" + ConstPreference.USE_BOX_LASTTIME_FIRST + "/" + ConstPreference.USE_BOX_LASTTIME_SECOND
                                      + "/" + ConstPreference.USE_BOX_LASTTIME_THREE + "秒\n功能：" + CConstString.ItemInfo_Box, 3, DialogType.ToolsAny, true, true, carves);
    }

    /// <summary>
    /// 给玩家一个指示标志
    /// </summary>
    public void GiveASignForPlayer(Vector3 position)
    {
        // Vector3.zero means no target, so the marker is hidden.
        if (position == Vector3.zero)
        {
            spSign.gameObject.SetActive(false);
        }
        else
        {
            Vector3 viewport = Camera.main.WorldToViewportPoint(position);
            spSign.gameObject.SetActive(true);
            // A target inside the viewport ([0,1] on both axes) needs no marker. A target outside
            // it is pinned to a frame at x 0.05/0.95 and y 0.08/0.92, and the arrow turns toward
            // it.
            if (viewport.x <= 1 && viewport.x >= 0 && viewport.y <= 1 && viewport.y >= 0)
            {
                spSign.gameObject.SetActive(false);
            }
            else if (viewport.x < 0.05f)
            {
                if (viewport.y < 0.92f && viewport.y > 0.08f)
                {
                    spSign2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90f));
                    spSign2.transform.localPosition = new Vector3(-29, 0, 0);
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(0.05f, viewport.y, 0));
                }
                else if (viewport.y >= 0.92f)
                {
                    spSign2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 45f));
                    spSign2.transform.localPosition = new Vector3(-22, 20, 0);
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(0.05f, 0.92f, 0));
                }
                else
                {
                    spSign2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 135f));
                    spSign2.transform.localPosition = new Vector3(-22, -20, 0);
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(0.05f, 0.08f, 0));
                }
            }
            else if (viewport.x > 0.95f)
            {
                if (viewport.y < 0.92f && viewport.y > 0.08f)
                {
                    spSign2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90f));
                    spSign2.transform.localPosition = new Vector3(29, 0, 0);
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(0.95f, viewport.y, 0));
                }
                else if (viewport.y >= 0.92f)
                {
                    spSign2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -45));
                    spSign2.transform.localPosition = new Vector3(22, 20, 0);
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(0.95f, 0.92f, 0));
                }
                else
                {
                    spSign2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -135f));
                    spSign2.transform.localPosition = new Vector3(22, -20, 0);
                    spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(0.95f, 0.08f, 0));
                }
            }
            else if (viewport.y > 1)
            {
                spSign2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0f));
                spSign2.transform.localPosition = new Vector3(-2, 29, 0);
                spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(viewport.x, 0.92f, 0));
            }
            else if (viewport.y < 0)
            {
                spSign2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                spSign2.transform.localPosition = new Vector3(2, -29, 0);
                spSign.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(viewport.x, 0.08f, 0));
            }
        }
    }

    /// <summary>
    /// Plays the add-time effect. It resets the effect, fades in over 0.02 s, grows from 0.7 to 1.2
    /// over 0.8 s, then shrinks to 0.2 while moving to (240, 177) and fading to 0.4 over 0.9 s. It
    /// ends in ParticleEffect about 1.72 s after the start.
    /// </summary>
    public void FailedAddTime()
    {
        addtimeTwpos.gameObject.SetActive(true);
        addtimeTwsca.transform.localPosition = Vector3.zero;
        addtimeTwsca.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        AddTimeToAlpha();
    }

    private void AddTimeToScale()
    {
        addtimeTwsca = TweenScale.Begin(addtimeTwsca.gameObject, 0.8f);
        addtimeTwsca.from = new Vector3(0.7f, 0.7f, 1);
        addtimeTwsca.to = new Vector3(1.2f, 1.2f, 1);
        addtimeTwsca.eventReceiver = gameObject;
        addtimeTwsca.callWhenFinished = "AddTimeToScale2";
        addtimeTwsca.method = UITweener.Method.EaseOut;
        addtimeTwsca.Play();
    }

    private void AddTimeToScale2()
    {
        addtimeTwsca = TweenScale.Begin(addtimeTwsca.gameObject, 0.9f);
        addtimeTwsca.from = new Vector3(1.2f, 1.2f, 1);
        addtimeTwsca.to = new Vector3(0.2f, 0.2f, 1);
        addtimeTwsca.method = UITweener.Method.EaseIn;
        addtimeTwsca.Play();
        // The shrink, the move and the fade all start together with the same 0.9 s length, so they
        // end together. Only the move has a finish callback.
        AddTimeToPos();
    }

    private void AddTimeToPos()
    {
        addtimeTwpos = TweenPosition.Begin(addtimeTwpos.gameObject, 0.9f);
        addtimeTwpos.from = Vector3.zero;
        addtimeTwpos.to = new Vector3(240, 177, 0);
        addtimeTwpos.eventReceiver = gameObject;
        addtimeTwpos.callWhenFinished = "ParticleEffect";
        addtimeTwpos.method = UITweener.Method.EaseIn;
        addtimeTwpos.Play();

        addtimeAlp = TweenAlpha.Begin(addtimeAlp.gameObject, 0.9f);
        addtimeAlp.from = 1;
        addtimeAlp.to = 0.4f;
        addtimeAlp.Play();

    }

    private void AddTimeToAlpha()
    {
        addtimeAlp = TweenAlpha.Begin(addtimeAlp.gameObject, 0.02f);
        addtimeAlp.from = 0;
        addtimeAlp.to = 1;
        addtimeAlp.eventReceiver = gameObject;
        addtimeAlp.callWhenFinished = "AddTimeToScale";
        addtimeAlp.Play();
    }

    private void ParticleEffect()
    {
        // At the end of the animation the effect is hidden and time.SetTime runs.
        addtimeTwpos.gameObject.SetActive(false);
        time.SetTime();
    }
}
