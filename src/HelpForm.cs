/*
 * Runs a help screen with four menu cards. Each card opens a detail view: an NPC list, an item
 * list, a three-page comic, or an auto-scrolling text panel. Init resets the card layout and fills
 * the NPC and item entries, revealing them by the player's furthest passed level. A card click
 * starts a repeating slide, and Update polls positions to pass the motion from the cards to the
 * detail frame, and back again, through state, MenuToInfoState and InfoToMenuState. UIState tells
 * the return button whether to close the form through Global.HelpFormMgr or slide back to the
 * menu.
 */
using UnityEngine;

public class HelpForm : MonoBehaviour
{
    public UISprite frame1;
    public UISprite frame2;
    public UISprite frame3;
    public UISprite frame4;
    public GameObject ItemPanel;
    public GameObject NpcPanel;
    public UISprite[] ItemSArray;
    public UISprite[] NpcArray;
    public UISprite infoframe;
    public UISprite manhua;
    public UIButton upBtn;
    public UIButton downBtn;
    public UISprite upBlack;
    public UISprite downBlack;
    public UIPanel panelIntroduce;
    public UILabel ProductionInfo;
    /// <summary>
    /// Cleared once the introduction panel is seen to move by more than 1 between steps, which
    /// stops the automatic scroll until OnClickFrame4 sets it again.
    /// </summary>
    private bool isMove = true;
    /// <summary>
    /// Introduction panel y recorded on the last auto-scroll step; 0 means no step has been taken
    /// since OnClickFrame4 reset it.
    /// </summary>
    private float oldy;
    /// <summary>
    /// Only Update returns this to 0 when a slide ends; while it is 1 or 2, the matching sub-state
    /// says which object is currently moving.
    /// </summary>
    private byte state;   //0 静止 1 从菜单到详情 2 从详情到菜单
    private byte MenuToInfoState;  //0 nothing  1 chooseframe  2 infoframe
    private byte InfoToMenuState;  //0 nothing  1 infofame 2 chooseframe
    public UILabel[] NotUnlockNpcInfoArray;
    public UILabel[] NotUnlockItemInfoArray;
    bool isNpcUI = true;
    private byte UIState = 1;  //1 菜单 2 详情

    /// <summary>
    /// Puts the four cards at their menu positions and the detail frame off screen at x -800,
    /// clears every slide state and refills both lists, so each opening starts from the menu. Time
    /// scale is forced to 1 because the slides are driven by InvokeRepeating, which runs on scaled
    /// time.
    /// </summary>
    public void Init()
    {
        Time.timeScale = 1f;
        frame1.transform.localPosition = new Vector3(86f, 100f, 0);
        frame2.transform.localPosition = new Vector3(122f, -10f, 0);
        frame3.transform.localPosition = new Vector3(123f, -115f, 0);
        frame4.transform.localPosition = new Vector3(100f, -230f, 0);
        infoframe.transform.localPosition = new Vector3(-800f, 0, 0);
        state = 0;
        MenuToInfoState = 0;
        InfoToMenuState = 0;
        isNpcUI = true;
        UIState = 1;
        ItemInit();
		NpcInit();
    }

    /// <summary>
    /// Shows an entry's picture, name and description children and hides its locked-state children;
    /// SetFalse does the reverse. Children are looked up by name, so an entry missing one of the
    /// five throws.
    /// </summary>
    void SetTrue(UISprite sp)
    {
        sp.transform.FindChild("npc").gameObject.SetActive(true);
        sp.transform.FindChild("name").gameObject.SetActive(true);
        sp.transform.FindChild("info").gameObject.SetActive(true);
        sp.transform.FindChild("Label").gameObject.SetActive(false);
        sp.transform.FindChild("text").gameObject.SetActive(false);
    }
    
    void SetFalse(UISprite sp)
    {
        sp.transform.FindChild("npc").gameObject.SetActive(false);
        sp.transform.FindChild("name").gameObject.SetActive(false);
        sp.transform.FindChild("info").gameObject.SetActive(false);
        sp.transform.FindChild("Label").gameObject.SetActive(true);
        sp.transform.FindChild("text").gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Fills names and descriptions for six NPC entries, then locks entries 1 to 5 and unlocks a
    /// leading run of them by level; entry 0 is never locked.
    /// </summary>
    void NpcInit()
    {
        NpcArray[0].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Man;
		NpcArray[1].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Scout;
		NpcArray[2].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Vidicon;
		NpcArray[3].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Dog;
		NpcArray[4].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Woman;
		NpcArray[5].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Robot;
		NpcArray[0].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Man;
		NpcArray[1].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Scout;
		NpcArray[2].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Vidicon;
		NpcArray[3].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Dog;
        NpcArray[4].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Woman;
        NpcArray[5].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Robot;
        SetFalse(NpcArray[1]);
        SetFalse(NpcArray[2]);
        SetFalse(NpcArray[3]);
        SetFalse(NpcArray[4]);
        SetFalse(NpcArray[5]);
        // leve is the first level not yet passed. Each band also unlocks every entry of the lower
        // bands. Example: MaxLevelPass 12 gives leve 13, which falls in 13 to 17 and unlocks
        // entries 1, 2 and 3; a leve below 7 leaves only entry 0 visible.
        int leve = Global.CRole.MaxLevelPass + 1;
        if (leve >= 7 && leve < 8)
        {
            SetTrue(NpcArray[1]);
        }
        else if (leve >= 8 && leve < 13)
        {
            SetTrue(NpcArray[1]);
            SetTrue(NpcArray[2]);
        }
        else if (leve >= 13 && leve < 18)
        {
            SetTrue(NpcArray[1]);
            SetTrue(NpcArray[2]);
            SetTrue(NpcArray[3]);
        }
        else if (leve >= 18 && leve < 24)
        {
            SetTrue(NpcArray[1]);
            SetTrue(NpcArray[2]);
            SetTrue(NpcArray[3]);
            SetTrue(NpcArray[4]);
        }
        else if (leve >= 24)
        {
            SetTrue(NpcArray[1]);
            SetTrue(NpcArray[2]);
            SetTrue(NpcArray[3]);
            SetTrue(NpcArray[4]);
            SetTrue(NpcArray[5]);
        }
    }
    
    /// <summary>
    /// Puts the locked text on every placeholder label of both lists, then fills nine item entries.
    /// Entries 0 to 2 are always shown; 3 to 8 start locked and unlock in groups at the
    /// ConstPreference thresholds.
    /// </summary>
    void ItemInit()
    {
        foreach (UILabel label in NotUnlockNpcInfoArray)
        {
            label.text = CConstString.Help_NoUnlock;
        }
        foreach (UILabel label in NotUnlockItemInfoArray)
        {
            label.text = CConstString.Help_NoUnlock;
        }
        ItemSArray[0].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Money;
        ItemSArray[1].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Money2;
        ItemSArray[2].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Money3;
        ItemSArray[3].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Box;
        ItemSArray[4].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Box2;
        ItemSArray[5].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Box3;
        ItemSArray[6].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Flower;
        ItemSArray[7].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_MakeUp;
        ItemSArray[8].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Bone;
        ItemSArray[0].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Money;
        ItemSArray[1].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Money2;
        ItemSArray[2].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Money3;
        ItemSArray[3].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Box;
        ItemSArray[4].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Box2;
        ItemSArray[5].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Box3;
        ItemSArray[6].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Flower;
        ItemSArray[7].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_MakeUp;
        ItemSArray[8].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Bone;
        SetFalse(ItemSArray[3]);
        SetFalse(ItemSArray[4]);
        SetFalse(ItemSArray[5]);
        SetFalse(ItemSArray[6]);
        SetFalse(ItemSArray[7]);
        SetFalse(ItemSArray[8]);
        // Entries 3 to 5 unlock together at Box1Appear, then one more entry at each of
        // FlowerAppear, PowderAppear and BoneAppear; each branch repeats the earlier unlocks. A
        // level under Box1Appear leaves all six locked.
        int leve = Global.CRole.MaxLevelPass + 1;
        if (leve >= ConstPreference.Box1Appear && leve < ConstPreference.FlowerAppear)
        {
            SetTrue(ItemSArray[3]);
            SetTrue(ItemSArray[4]);
            SetTrue(ItemSArray[5]);
        }
        else if (leve >= ConstPreference.FlowerAppear && leve < ConstPreference.PowderAppear)
        {
            SetTrue(ItemSArray[3]);
            SetTrue(ItemSArray[4]);
            SetTrue(ItemSArray[5]);
            SetTrue(ItemSArray[6]);
        }
        else if (leve >= ConstPreference.PowderAppear && leve < ConstPreference.BoneAppear)
        {
            SetTrue(ItemSArray[3]);
            SetTrue(ItemSArray[4]);
            SetTrue(ItemSArray[5]);
            SetTrue(ItemSArray[6]);
            SetTrue(ItemSArray[7]);
        }
        else if (leve >= ConstPreference.BoneAppear)
        {
            SetTrue(ItemSArray[3]);
            SetTrue(ItemSArray[4]);
            SetTrue(ItemSArray[5]);
            SetTrue(ItemSArray[6]);
            SetTrue(ItemSArray[7]);
            SetTrue(ItemSArray[8]);
        }
    }
    
    /// <summary>
    /// The repeating invokes only move objects; Update decides when a phase has gone far enough,
    /// cancels its invoke and starts the next. It also runs the introduction auto-scroll.
    /// </summary>
    void Update()
    {
        if (state == 1)
        {
            switch (MenuToInfoState)
            {
                case 1:
                    // The cards leave one after another, so the last card passing -400 means all
                    // have gone; only then does the detail frame start moving in.
                    if (frame4.transform.localPosition.x < -400f)
                    {
                        CancelInvoke("ChooseFrameChange1");
                        InvokeRepeating("InfoFrameChange1", 0.1f, 0.0001f);
                        MenuToInfoState = 2;
                    }
                    break;
                case 2:
                    // The frame moves 20 per call from -800, so it first passes 0 at 20 and is
                    // snapped back to 0 before the view is marked as the detail state.
                    if (infoframe.transform.localPosition.x > 0f)
                    {
                        infoframe.transform.localPosition = new Vector3(0, 0, 0);
                        CancelInvoke("InfoFrameChange1");
                        MenuToInfoState = 0;
                        state = 0;
                        UIState = 2;
                    }
                    break;
            }

        }
        if (state == 2)
        {
            switch (InfoToMenuState)
            {
                case 1:
                    // The detail frame moves 20 left per call from 0; once past -800 the cards
                    // start sliding back.
                    if (infoframe.transform.localPosition.x < -800f)
                    {
                        CancelInvoke("InfoFrameChange2");
                        InvokeRepeating("ChooseFrameChange2", 0.1f, 0.0001f);
                        InfoToMenuState = 2;
                    }
                    break;
                case 2:
                    // Frame 1 is the only card not clamped in ChooseFrameChange2, so it marks the
                    // end: once past 86 it is snapped home and the menu state is restored.
                    if (frame1.transform.localPosition.x > 86f)
                    {
                        frame1.transform.localPosition = new Vector3(86f, 100f, 0);
                        CancelInvoke("ChooseFrameChange2");
                        InfoToMenuState = 0;
                        state = 0;
                        UIState = 1;
                    }
                    break;
            }
        }
        if (panelIntroduce.gameObject.activeSelf)
        {
            // A change of more than 1 since the last step cannot come from the 0.5 step alone, so
            // the panel was moved some other way and auto-scroll stops. The oldy check skips the
            // first frame after OnClickFrame4 sets it to 0.
            if (panelIntroduce.transform.localPosition.y - oldy > 1f || panelIntroduce.transform.localPosition.y - oldy < -1f)
            {
                if (oldy != 0f)
                {
                    isMove = false;
                }
            }
            //正常滚动未拉倒边缘
            if (panelIntroduce.transform.localPosition.y < 500f && isMove == true)
            {
                // Moving the panel up by 0.5 while moving clipOffset down by 0.5 keeps the clipped
                // area still on screen and scrolls the content inside it. From -690 the scroll
                // reaches 500 after 2380 frames.
                oldy = panelIntroduce.transform.localPosition.y;
                panelIntroduce.transform.localPosition += new Vector3(0f, 0.5f, 0f);
                panelIntroduce.clipOffset += new Vector2(0, -0.5f);
            }
        }
    }


    /// <summary>
    /// The four card handlers share one pattern: cancel pending invokes, set state 1 with
    /// MenuToInfoState 1, start the card slide, then show only that card's detail content. This one
    /// shows the NPC panel and hides the comic paging controls.
    /// </summary>
    void OnClickFrame1()
    {
        Global.audioMgr.PlayAudio("HelpFormMain", true);
        // Stops a return slide still running, so only the new slide moves the cards.
        CancelInvoke();
        state = 1;
        MenuToInfoState = 1;
        InvokeRepeating("ChooseFrameChange1", 0.1f, 0.0001f);
        isNpcUI = true;
        manhua.gameObject.SetActive(false);
        panelIntroduce.gameObject.SetActive(false);
        NpcPanel.SetActive(true);
        ItemPanel.SetActive(false);
		upBtn.gameObject.SetActive(false);
        downBtn.gameObject.SetActive(false);
        upBlack.gameObject.SetActive(false);
        downBlack.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same as OnClickFrame1, but shows the item panel.
    /// </summary>
    void OnClickFrame2()
    {
        Global.audioMgr.PlayAudio("HelpFormMain", true);
        CancelInvoke();
        state = 1;
        MenuToInfoState = 1;
        InvokeRepeating("ChooseFrameChange1", 0.1f, 0.0001f);
        isNpcUI = false;
        manhua.gameObject.SetActive(false);
        panelIntroduce.gameObject.SetActive(false);
        NpcPanel.SetActive(false);
        ItemPanel.SetActive(true);
		upBtn.gameObject.SetActive(false);
        downBtn.gameObject.SetActive(false);
        upBlack.gameObject.SetActive(false);
        downBlack.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the comic and sets the paging buttons from the page its sprite already shows, which
    /// Init never resets. The page is the single digit at index 7 of the sprite name: a
    /// seven-character prefix followed by 2 means page 2.
    /// </summary>
    void OnClickFrame3()
    {
        Global.audioMgr.PlayAudio("HelpFormMain", true);
        CancelInvoke();
        state = 1;
        MenuToInfoState = 1;
        InvokeRepeating("ChooseFrameChange1", 0.1f, 0.0001f);
        manhua.gameObject.SetActive(true);
        panelIntroduce.gameObject.SetActive(false);
        NpcPanel.SetActive(false);
        ItemPanel.SetActive(false);
		upBtn.gameObject.SetActive(true);
        downBtn.gameObject.SetActive(true);
        // Page 1 covers the up button with its black sprite, page 3 covers the down button, and
        // page 2 enables both.
        int page = int.Parse(manhua.spriteName.Substring(7, 1));
        switch (page)
        {
            case 1:
                upBlack.gameObject.SetActive(true);
                upBtn.gameObject.SetActive(false);
                break;
            case 2:
                upBlack.gameObject.SetActive(false);
                upBtn.gameObject.SetActive(true);
                downBlack.gameObject.SetActive(false);
                downBtn.gameObject.SetActive(true);
                break;
            case 3:
                downBlack.gameObject.SetActive(true);
                downBtn.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Opens the introduction text and rewinds its auto-scroll: the panel goes to y -690 with a
    /// matching clip offset of 690, isMove is set and oldy is cleared, so Update scrolls it from
    /// the start.
    /// </summary>
    void OnClickFrame4()
    {
        Global.audioMgr.PlayAudio("HelpFormMain", true);
        CancelInvoke();
        ProductionInfo.text = CConstString.Help_ProductionInfo;
        state = 1;
        MenuToInfoState = 1;
        InvokeRepeating("ChooseFrameChange1", 0.1f, 0.0001f);
        manhua.gameObject.SetActive(false);
        panelIntroduce.gameObject.SetActive(true);
        panelIntroduce.transform.localPosition = new Vector3(0f, -690f, 0f);
        panelIntroduce.clipOffset = new Vector2(0f,690f);
        isMove = true;
        oldy = 0f;
        NpcPanel.SetActive(false);
        ItemPanel.SetActive(false);
        upBtn.gameObject.SetActive(false);
        downBtn.gameObject.SetActive(false);
        upBlack.gameObject.SetActive(false);
        downBlack.gameObject.SetActive(false);
    }

    /// <summary>
    /// Steps the comic back one page by rewriting the digit after the seven-character prefix, then
    /// updates the buttons; reaching page 1 disables up. Example: page 3 becomes 2, which enables
    /// both directions.
    /// </summary>
    void OnClickUpBtn()
    {
        if (manhua.gameObject.activeSelf)
        {
            int page = int.Parse(manhua.spriteName.Substring(7, 1));
            // On the first page, page becomes 0, so the sprite name is unchanged and no case matches.
            page--;
            if (page >= 1)
            {
                manhua.spriteName = manhua.spriteName.Substring(0, 7) + page.ToString();
            }
            switch (page)
            {
                case 1:
                    upBlack.gameObject.SetActive(true);
                    upBtn.gameObject.SetActive(false);
                    break;
                case 2:
                    upBlack.gameObject.SetActive(false);
                    upBtn.gameObject.SetActive(true);
                    downBlack.gameObject.SetActive(false);
                    downBtn.gameObject.SetActive(true);
                    break;
                case 3:
                    break;
            }
        }
    }
    /// <summary>
    /// Steps the comic forward one page, up to page 3, where the down button is covered. From page
    /// 3 the page becomes 4, so the name is unchanged and no case matches.
    /// </summary>
    void OnClickDownBtn()
    {
        if (manhua.gameObject.activeSelf)
        {
            int page = int.Parse(manhua.spriteName.Substring(7, 1));
            page++;
            if (page <= 3)
            {
                manhua.spriteName = manhua.spriteName.Substring(0, 7) + page.ToString();
            }
            switch (page)
            {
                case 1:
                    break;
                case 2:
                    downBlack.gameObject.SetActive(false);
                    downBtn.gameObject.SetActive(true);
                    upBlack.gameObject.SetActive(false);
                    upBtn.gameObject.SetActive(true);
                    break;
                case 3:
                    downBlack.gameObject.SetActive(true);
                    downBtn.gameObject.SetActive(false);
                    break;
            }
        }
    }
    /// <summary>
    /// On the menu (UIState 1) this closes the whole form. On a detail view it starts the return
    /// slide, which Update finishes by setting UIState back to 1.
    /// </summary>
    void OnClickReturnBtn()
    {
        Global.audioMgr.PlayAudio("Close", true);
        if (UIState == 1)
        {
			Global.HelpFormMgr.CloseForm();
        }
        else
        {
            state = 2;
            InfoToMenuState = 1;
            InvokeRepeating("InfoFrameChange2", 0.1f, 0.0001f);
        }
    }

    /// <summary>
    /// Each call moves frame 1 left by 30, and each later card follows once the one before it is
    /// past -50, which staggers the exit. Example: frame 1 goes 86, 56, 26, -4, -34, -64, so frame
    /// 2 first moves on the fifth call. Nothing stops the cards here; Update cancels this invoke.
    /// </summary>
    void ChooseFrameChange1()
    {
        frame1.transform.localPosition += new Vector3(-30f, 0f, 0f);
        if (frame1.transform.localPosition.x < -50f)
        {
            frame2.transform.localPosition += new Vector3(-30f, 0f, 0f);
        }
        if (frame2.transform.localPosition.x < -50f)
        {
            frame3.transform.localPosition += new Vector3(-30f, 0f, 0f);
        }
        if (frame3.transform.localPosition.x < -50f)
        {
            frame4.transform.localPosition += new Vector3(-30f, 0f, 0f);
        }
    }

    /// <summary>
    /// Moves all four cards right by 30 together. Cards 2 to 4 are clamped to their menu positions,
    /// y included, while frame 1 is left for Update to stop.
    /// </summary>
    void ChooseFrameChange2()
    {
        frame1.transform.localPosition += new Vector3(30f, 0f, 0f);
        frame2.transform.localPosition += new Vector3(30f, 0f, 0f);
        frame3.transform.localPosition += new Vector3(30f, 0f, 0f);
        frame4.transform.localPosition += new Vector3(30f, 0f, 0f);
        if (frame2.transform.localPosition.x > 122f)
        {
            frame2.transform.localPosition = new Vector3(122f, -10f, 0f);
        }
        if (frame3.transform.localPosition.x > 123f)
        {
            frame3.transform.localPosition = new Vector3(123f, -115f, 0f);
        }
        if (frame4.transform.localPosition.x > 100f)
        {
            frame4.transform.localPosition = new Vector3(100f, -230f, 0f);
        }
    }

    /// <summary>
    /// Moves the detail frame right by 20 per call; Update stops it once it passes 0.
    /// </summary>
    void InfoFrameChange1()
    {
        infoframe.transform.localPosition += new Vector3(20f, 0f, 0f);
    }

    /// <summary>
    /// Moves the detail frame left by 20 per call; Update stops it once it passes -800.
    /// </summary>
    void InfoFrameChange2()
    {
        infoframe.transform.localPosition += new Vector3(-20f, 0f, 0f);
    }
}
