/*
 * Runs a shop screen with two scrolling carousels. One is an item panel paid for with in-game
 * money. The other is a top-up panel whose entries, including one-off gift boxes tracked in
 * PlayerPrefs, are bought through StoreManager. GoodsInit builds the layout and unlocks item slots
 * by the player's highest passed level. The arrow buttons and Update scroll the frames 220 units
 * per tap or 5 units per frame while held, and Check snaps the frame nearest x = 0 to the centre,
 * hides it and mirrors it in a large detail frame that sets the unit price. Quantity buttons
 * update costLabel, OnDeal confirms and EnsureBugItem charges and grants; StoreManager's static
 * events reach OK and NOTOK, and OnClickDialogReturn scripts a newcomer walkthrough over the same
 * handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopForm : MonoBehaviour
{
    //buy sp
    public UISprite[] GoodsArray;
    public UISprite[] MoneyIOSArray;
    /// <summary>
    /// Replaced in GoodsInit by an array filled from MoneyANDROIDPanel's children, so whatever the
    /// Inspector assigns here is discarded once GoodsInit runs.
    /// </summary>
    public UISprite[] MoneyANDROIDArray;
    //big frame
    public UISprite BigGoodsFrame;
    public UISprite BigMoneyIOSFrame;
    public UISprite BigMoneyANDROIDFrame;
    //label
    public UILabel haveMoney;
    /// <summary>
    /// Total price as text. OnDeal and EnsureBugItem parse it back into an int, so it must always
    /// hold a plain integer.
    /// </summary>
    public UILabel costLabel;
    /// <summary>
    /// Unit price of the centred entry, written by Change and copied into costLabel by Check. The
    /// arrow buttons set it to "0" while scrolling.
    /// </summary>
    public UILabel perCost;
    //sp
    public UISprite SmallIcon;
    public UISprite BigIcon;
    //panel
    public GameObject GoodsPanel;
    public GameObject MoneyIOSPanel;
    public GameObject MoneyANDROIDPanel;
    //bg
    public UISprite GoodsFrame2;
    public UISprite MoneyIOSFrame2;
    /// <summary>
    /// Reference frame for the top-up scroll limits. GoodsInit reassigns it to the panel's index-1
    /// child ("frameWall" or "frame2"), and it stays at x = 0 at the left stop.
    /// </summary>
    public UISprite MoneyANDROIDFrame2;
    //bool
    private bool isGoodsOpen = true;
    /// <summary>
    /// Hold flags for the arrow buttons, set on press and cleared on release. Update only scrolls
    /// continuously while one of them is set and CountTime has reached 50.
    /// </summary>
    private bool isRight;
    private bool isLeft;
    /// <summary>
    /// Cleared on button press and set by AddNum. If it is still false at release, the repeating
    /// invoke never fired, so the press counts as a single tap.
    /// </summary>
    private bool isAdd;
    private bool isReduce;
    /// <summary>
    /// Colliders of the arrow buttons. Pressing one arrow deactivates the other arrow's collider
    /// until release, so both cannot be held at once.
    /// </summary>
    public BoxCollider2D RBtnCol;
    public BoxCollider2D LBtnCol;
    /// <summary>
    /// Set in Check from the centred top-up frame's "num" label and reset to 0 by OnMoney and OK.
    /// </summary>
    private int AllGetMoney = 0;
    /// <summary>
    /// Ticks of PressTimer since the current arrow press. A value of 50 or more marks a long press;
    /// at 0.02 s per tick, with the first tick immediate, that takes about one second.
    /// </summary>
    private int CountTime = 0;

    /// <summary>
    /// Filled in Awake from the main camera. OnDeal, VitaulMoneyInit and CheckClientProductsIsExist
    /// use it for the product list and purchases.
    /// </summary>
    public StoreManager StoreMgr;
	public UISprite[] GiftArrayIOS;
	public UISprite[] GiftArrayANDROID;

	public UILabel[] NotUnlockItemLabel;
	public UILabel[] NotUnlockMoneyIOSLabel;
	public UILabel[] NotUnlockMoneyANDROIDLabel;

	public UIButton CancleBtn;
	public UISprite GreyBtn;
	public UITexture GreyBg;

	//gift array
	private ArrayList GiftArrayList = new ArrayList();
	private float IOSOffset;
	/// <summary>
	/// Shift added to every top-up right scroll limit: -220 when the extra "frameWall" entry is
	/// laid out, 0 otherwise. It widens the range by one frame width.
	/// </summary>
	private float AndroidOffset;
    //limi
    private bool isShowIOSLimei;
    /// <summary>
    /// Chooses the 11-frame top-up layout that includes "frameWall" instead of the 10-frame layout.
    /// It is true by default and is not changed by the code shown.
    /// </summary>
    private bool isShowAndroidLimei = true;
	//新手引导部分
	public GameObject GuideNext;
	/// <summary>
	/// Enabled while the walkthrough is active (steps 1 to 7 of OnClickDialogReturn) and disabled
	/// at its end.
	/// </summary>
	public BoxCollider2D formCollider;
	public GameObject ownMoney;
	public GameObject buyAdd;
	public GameObject btnOK;
	public GameObject goodChoose;
	public GameObject goodInfo;
	public GameObject goodInfo2;
	public GameObject goodBuy;
	/// <summary>
	/// While set, the quantity buttons and the info toggle return immediately. Walkthrough steps
	/// clear it briefly when they drive those handlers themselves.
	/// </summary>
	private bool isGuide;
	/// <summary>
	/// Set by walkthrough step 5 and cleared in step 6. While it is set, OnDeal skips the heart,
	/// speed and confirmation checks and calls EnsureBugItem directly.
	/// </summary>
	private bool isGuideBuy;

    //选中的道具
    string selected_item = "heart";
    /// <summary>
    /// Rebuilds GiftArrayList from the four ANDROIDGift flags (0 means still on offer) and fills
    /// the GiftArrayANDROID slots in list order. Slots past the list length show their "Label"
    /// child and a "0" count instead of an icon. It is called from GoodsInit and again from OK
    /// after a gift purchase.
    /// </summary>
    private void GiftInit()
    {
        // A fresh list is made on every call, so repeated calls from OK never duplicate entries.
        GiftArrayList = new ArrayList();
        //init
        if(!PlayerPrefs.HasKey("ANDROIDGift1"))
        {
            PlayerPrefs.SetInt("ANDROIDGift1", 0);
        }
        if (!PlayerPrefs.HasKey("ANDROIDGift2"))
        {
            PlayerPrefs.SetInt("ANDROIDGift2", 0);
        }
        if (!PlayerPrefs.HasKey("ANDROIDGift3"))
        {
            PlayerPrefs.SetInt("ANDROIDGift3", 0);
        }
        if (!PlayerPrefs.HasKey("ANDROIDGift4"))
        {
            PlayerPrefs.SetInt("ANDROIDGift4", 0);
        }
        //MainForm领取陪玩礼包，并且没有解锁时显示
        if (Global.CRole.MaxLevelPass >= 16 && PlayerPrefs.GetInt("ANDROIDGift3Get") == 0)
        {
            // ANDROIDGift3 is rewritten on every call. It is 0 (offered) only when MaxLevelPass is
            // at least 16 and ANDROIDGift3Get is 0, and 1 otherwise, so the stored value from
            // before this point does not decide box3.
            PlayerPrefs.SetInt("ANDROIDGift3",0);
        }
        else
        {
            PlayerPrefs.SetInt("ANDROIDGift3", 1);
        }
        
        //Check ANDROIDGift1
        if(PlayerPrefs.GetInt("ANDROIDGift1") == 0)
        {
            // Entries are appended in fixed order box1, box2, box3, box4, each with its coin
            // count. For example, with box2 already bought and box3 not offered, the list is box1
            // then box4, and slots 0 and 1 show them.
            GiftArrayList.Add(new GiftInfo("box1", "", 4669));
        }
        //Check ANDROIDGift2
        if (PlayerPrefs.GetInt("ANDROIDGift2") == 0)
        {
            GiftArrayList.Add(new GiftInfo("box2", "", 3999));
        }
        //Check ANDROIDGift3
        if (PlayerPrefs.GetInt("ANDROIDGift3") == 0)
        {
            GiftArrayList.Add(new GiftInfo("box3", "", 4790));
        }
        //Check ANDROIDGift4
        if (PlayerPrefs.GetInt("ANDROIDGift4") == 0)
        {
            GiftArrayList.Add(new GiftInfo("box4", "", 5998));
        }
        //display
        //四个都显示
        if (GiftArrayList.Count == 4)
        {
            // All four gifts are on offer, so each slot shows its gift's icon and coin count.
            GiftInfo[] t = new GiftInfo[]
		    {
			    (GiftInfo)GiftArrayList[0],
			    (GiftInfo)GiftArrayList[1],
			    (GiftInfo)GiftArrayList[2],
                (GiftInfo)GiftArrayList[3],
		    };
		    GiftArrayANDROID[0].transform.FindChild("icon").GetComponent<UISprite>().spriteName = t[0].g_name;
		    GiftArrayANDROID[0].transform.FindChild("num").GetComponent<UILabel>().text = t[0].g_num.ToString();

		    GiftArrayANDROID[1].transform.FindChild("icon").GetComponent<UISprite>().spriteName = t[1].g_name;
		    GiftArrayANDROID[1].transform.FindChild("num").GetComponent<UILabel>().text = t[1].g_num.ToString();

		    GiftArrayANDROID[2].transform.FindChild("icon").GetComponent<UISprite>().spriteName = t[2].g_name;
		    GiftArrayANDROID[2].transform.FindChild("num").GetComponent<UILabel>().text = t[2].g_num.ToString();

            GiftArrayANDROID[3].transform.FindChild("icon").GetComponent<UISprite>().spriteName = t[3].g_name;
            GiftArrayANDROID[3].transform.FindChild("num").GetComponent<UILabel>().text = t[3].g_num.ToString();
        }
        else if (GiftArrayList.Count == 3)
        {
            GiftInfo[] t = new GiftInfo[]
		    {
			    (GiftInfo)GiftArrayList[0],
			    (GiftInfo)GiftArrayList[1],
			    (GiftInfo)GiftArrayList[2],
		    };
            GiftArrayANDROID[0].transform.FindChild("icon").GetComponent<UISprite>().spriteName = t[0].g_name;
            GiftArrayANDROID[0].transform.FindChild("num").GetComponent<UILabel>().text = t[0].g_num.ToString();

            GiftArrayANDROID[1].transform.FindChild("icon").GetComponent<UISprite>().spriteName = t[1].g_name;
            GiftArrayANDROID[1].transform.FindChild("num").GetComponent<UILabel>().text = t[1].g_num.ToString();

            GiftArrayANDROID[2].transform.FindChild("icon").GetComponent<UISprite>().spriteName = t[2].g_name;
            GiftArrayANDROID[2].transform.FindChild("num").GetComponent<UILabel>().text = t[2].g_num.ToString();

            // A slot with no gift left hides its icon, shows its "Label" child and displays "0".
            GiftArrayANDROID[3].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[3].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[3].transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }
        else if (GiftArrayList.Count == 2)
        {
            GiftInfo[] t = new GiftInfo[]
		    {
			    (GiftInfo)GiftArrayList[0],
			    (GiftInfo)GiftArrayList[1],
		    };
            GiftArrayANDROID[0].transform.FindChild("icon").GetComponent<UISprite>().spriteName = t[0].g_name;
            GiftArrayANDROID[0].transform.FindChild("num").GetComponent<UILabel>().text = t[0].g_num.ToString();

            GiftArrayANDROID[1].transform.FindChild("icon").GetComponent<UISprite>().spriteName = t[1].g_name;
            GiftArrayANDROID[1].transform.FindChild("num").GetComponent<UILabel>().text = t[1].g_num.ToString();

            GiftArrayANDROID[2].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[2].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[2].transform.FindChild("num").GetComponent<UILabel>().text = "0";

            GiftArrayANDROID[3].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[3].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[3].transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }
        else if (GiftArrayList.Count == 1)
        {
            GiftInfo[] t = new GiftInfo[]
		    {
			    (GiftInfo)GiftArrayList[0],
		    };

            GiftArrayANDROID[0].transform.FindChild("icon").GetComponent<UISprite>().spriteName = t[0].g_name;
            GiftArrayANDROID[0].transform.FindChild("num").GetComponent<UILabel>().text = t[0].g_num.ToString();

            GiftArrayANDROID[1].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[1].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[1].transform.FindChild("num").GetComponent<UILabel>().text = "0";

            GiftArrayANDROID[2].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[2].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[2].transform.FindChild("num").GetComponent<UILabel>().text = "0";

            GiftArrayANDROID[3].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[3].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[3].transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }
        else if(GiftArrayList.Count == 0)
        {
            GiftArrayANDROID[0].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[0].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[0].transform.FindChild("num").GetComponent<UILabel>().text = "0";

            GiftArrayANDROID[1].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[1].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[1].transform.FindChild("num").GetComponent<UILabel>().text = "0";

            GiftArrayANDROID[2].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[2].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[2].transform.FindChild("num").GetComponent<UILabel>().text = "0";

            GiftArrayANDROID[3].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[3].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[3].transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }
    }
	// Use this for initialization
    public void GoodsInit()
    {
        // When an enabled TapjoyAd component sits on the main camera, its ExchangeGoldFormLimei is
        // called before the shop is laid out; otherwise this step is skipped.
        TapjoyAd tapjoy = Camera.main.GetComponent<TapjoyAd>();
        if (tapjoy != null && (tapjoy.enabled == true))
        {
            tapjoy.ExchangeGoldFormLimei();
        }
        //limi init
        if (isShowAndroidLimei)
        {
            //Android
            MoneyANDROIDArray = new UISprite[11];
            // The index-1 entry is "frameWall" in this layout and "frame2" in the other. Index 1
            // therefore always becomes MoneyANDROIDFrame2, the frame that MoveMoneyFrame and the
            // scroll limits measure against.
            MoneyANDROIDArray[0] = MoneyANDROIDPanel.transform.FindChild("frame1").GetComponent<UISprite>();
            MoneyANDROIDArray[1] = MoneyANDROIDPanel.transform.FindChild("frameWall").GetComponent<UISprite>();
            MoneyANDROIDArray[2] = MoneyANDROIDPanel.transform.FindChild("frame2").GetComponent<UISprite>();
            MoneyANDROIDArray[3] = MoneyANDROIDPanel.transform.FindChild("frame3").GetComponent<UISprite>();
            MoneyANDROIDArray[4] = MoneyANDROIDPanel.transform.FindChild("frame4").GetComponent<UISprite>();
            MoneyANDROIDArray[5] = MoneyANDROIDPanel.transform.FindChild("frame5").GetComponent<UISprite>();
            MoneyANDROIDArray[6] = MoneyANDROIDPanel.transform.FindChild("frame6").GetComponent<UISprite>();
            MoneyANDROIDArray[7] = MoneyANDROIDPanel.transform.FindChild("frame7").GetComponent<UISprite>();
            MoneyANDROIDArray[8] = MoneyANDROIDPanel.transform.FindChild("frame8").GetComponent<UISprite>();
            MoneyANDROIDArray[9] = MoneyANDROIDPanel.transform.FindChild("frame9").GetComponent<UISprite>();
            MoneyANDROIDArray[10] = MoneyANDROIDPanel.transform.FindChild("frame10").GetComponent<UISprite>();
            for(int i = 0;i<MoneyANDROIDArray.Length;i++)
            {
                // Frames are laid out 220 units apart, starting at -220: index 0 sits at -220,
                // index 1 at 0, index 2 at 220, up to index 10 at 1980.
                MoneyANDROIDArray[i].transform.localPosition = new Vector3(i * 220f - 220f,-11f,-0.3f);
            }

            //Android
            MoneyANDROIDFrame2 = MoneyANDROIDPanel.transform.FindChild("frameWall").GetComponent<UISprite>();

            // The extra wall frame adds one 220-unit step to the scroll range, so every right
            // limit moves 220 further left.
            AndroidOffset = -220;
        }
        else
        {
            //Android
            MoneyANDROIDArray = new UISprite[10];
            MoneyANDROIDArray[0] = MoneyANDROIDPanel.transform.FindChild("frame1").GetComponent<UISprite>();
            MoneyANDROIDArray[1] = MoneyANDROIDPanel.transform.FindChild("frame2").GetComponent<UISprite>();
            MoneyANDROIDArray[2] = MoneyANDROIDPanel.transform.FindChild("frame3").GetComponent<UISprite>();
            MoneyANDROIDArray[3] = MoneyANDROIDPanel.transform.FindChild("frame4").GetComponent<UISprite>();
            MoneyANDROIDArray[4] = MoneyANDROIDPanel.transform.FindChild("frame5").GetComponent<UISprite>();
            MoneyANDROIDArray[5] = MoneyANDROIDPanel.transform.FindChild("frame6").GetComponent<UISprite>();
            MoneyANDROIDArray[6] = MoneyANDROIDPanel.transform.FindChild("frame7").GetComponent<UISprite>();
            MoneyANDROIDArray[7] = MoneyANDROIDPanel.transform.FindChild("frame8").GetComponent<UISprite>();
            MoneyANDROIDArray[8] = MoneyANDROIDPanel.transform.FindChild("frame9").GetComponent<UISprite>();
            MoneyANDROIDArray[9] = MoneyANDROIDPanel.transform.FindChild("frame10").GetComponent<UISprite>();

            for (int i = 0; i < MoneyANDROIDArray.Length; i++)
            {
                MoneyANDROIDArray[i].transform.localPosition = new Vector3(i * 220f - 220f, -11f, -0.3f);
            }

            //Android
            MoneyANDROIDFrame2 = MoneyANDROIDPanel.transform.FindChild("frame2").GetComponent<UISprite>();

            AndroidOffset = 0;
        }
		// Every "not unlocked" label on all three panels gets the shared text, whether or not its
		// slot ends up locked.
		foreach (UILabel ul in NotUnlockItemLabel) {
			ul.text = CConstString.Shop_NoUnlock;
		}
		foreach (UILabel ul in NotUnlockMoneyIOSLabel) {
			ul.text = CConstString.Shop_NoUnlock;
		}
		foreach (UILabel ul in NotUnlockMoneyANDROIDLabel) {
			ul.text = CConstString.Shop_NoUnlock;
		}
		// Slots 2 to 8 start locked (icon hidden, label shown), and the level checks below unlock
		// a prefix of them.
		SetFalse (GoodsArray[2]);
		SetFalse (GoodsArray[3]);
		SetFalse (GoodsArray[4]);
		SetFalse (GoodsArray[5]);
		SetFalse (GoodsArray[6]);
		SetFalse (GoodsArray[7]);
		SetFalse (GoodsArray[8]);

		// The level used is MaxLevelPass + 1. For example, MaxLevelPass 5 gives lv 6, which falls
		// in the 4 to 8 band and unlocks slots 2 to 5; lv 13 or more unlocks slots 2 to 7.
		int lv = Global.CRole.MaxLevelPass + 1 ;
		if(lv <= 1)
		{
			SetTrue(GoodsArray[2]);
			SetTrue(GoodsArray[3]);
		}
		else if(lv >= 2 && lv < 4)
		{
			SetTrue(GoodsArray[2]);
			SetTrue(GoodsArray[3]);
			SetTrue(GoodsArray[4]);
		}
		else if(lv >= 4 && lv < 9)
		{
			SetTrue(GoodsArray[2]);
			SetTrue(GoodsArray[3]);
			SetTrue(GoodsArray[4]);
			SetTrue(GoodsArray[5]);
			
		}
		else if(lv >= 9 && lv < 13)
		{
			SetTrue(GoodsArray[2]);
			SetTrue(GoodsArray[3]);
			SetTrue(GoodsArray[4]);
			SetTrue(GoodsArray[5]);
			SetTrue(GoodsArray[6]);
		}
		else if(lv >= 13)
		{
			SetTrue(GoodsArray[2]);
			SetTrue(GoodsArray[3]);
			SetTrue(GoodsArray[4]);
			SetTrue(GoodsArray[5]);
			SetTrue(GoodsArray[6]);
			SetTrue(GoodsArray[7]);
		}
        // Gifts are rebuilt before Check so the top-up slots match the PlayerPrefs flags.
        GiftInit();
        Check();
        // Shows the player's current money balance.
        haveMoney.text = Global.DataMgr.IM.MoneyValue + "";


        costLabel.text = "0";
        GoodsPanel.gameObject.SetActive(true);
        MoneyIOSPanel.gameObject.SetActive(false);
        MoneyANDROIDPanel.gameObject.SetActive(false);

        isGoodsOpen = true;

        SmallIcon.spriteName = "gold1";
        BigIcon.spriteName = "gold2";

        foreach (UISprite it in GoodsArray)
        {
            // Clearing "yes" and "num" on every frame removes the selection Check just made. The
            // second Check below restores it, because the centred frame is still at x = 0.
            it.transform.FindChild("yes").gameObject.SetActive(false);
        }
        //set num
        foreach (UISprite it in GoodsArray)
        {
            it.transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }
        //init bigframe

        BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(false);
        BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = "0";

        //get per cost
        foreach (UISprite it in GoodsArray)
        {
            // Only the frame Check hid is inactive, so this loop reads the price of the centred
            // item only.
            if (it.gameObject.activeSelf == false)
            {
                int temp = 0;
                // The slot number comes from the GameObject name after its first five characters.
                // A six-character name yields one digit, for example "goods3" gives 3 and a price
                // of 98. A seven-character name yields two digits, and any other length gives 0.
                if (it.name.Length == 6)
                {
                    string num = it.name.Substring(5, 1);
                    temp = int.Parse(num);
                }
                else if (it.name.Length == 7)
                {
                    string num = it.name.Substring(5, 2);
                    temp = int.Parse(num);
                }
                perCost.text = CheckGoodsPerCost(temp).ToString();
            }
        }

        // Runs again to reselect the centred item after the resets above, which also copies its
        // unit price into costLabel.
        Check();

		// When the goods form opened the shop with isOpenShop set, the flag is consumed and the
		// walkthrough starts at step 1.
		if(Global.GoodsFormMgr.goodForm != null && Global.GoodsFormMgr.goodForm.isOpenShop)
		{
			Global.GoodsFormMgr.goodForm.isOpenShop = false;
			OnClickDialogReturn(1);
		}

   }
	// Update is called once per frame
	void Update () {
        // Applies continuous 5-unit scrolling while an arrow is held past the long-press
        // threshold. The goods panel's right limit depends on level: lv up to 1 gives -440, then
        // -660, -880, -1100 for lv 9 to 17, and -1320 from lv 18.
        if (isGoodsOpen == true)
        {
            //right frame moving right
            int i = Global.CRole.MaxLevelPass + 1;
            if (i <= 1)
            {
                PressMove(-440f);
            }
            else if (i >= 2 && i < 4)
            {
                PressMove(-660f);
            }
            else if (i >= 4 && i < 9)
            {
                PressMove(-880f);
            }
            else if (i >= 9 && i < 18)
            {
                PressMove(-1100f);
            }
            else if (i >= 18)
            {
                PressMove(-1320f);
            }
        }
        //time > 0.5s ,long click
        else
        {
            // Holding left moves every top-up frame 5 units right per frame, and stops once
            // MoneyANDROIDFrame2 would pass x = 0.
            if (isLeft == true && CountTime >= 50)
            {
                if(MoneyANDROIDFrame2.transform.localPosition.x + 5f > 0)//- (-220)
                {
                    return;
                }
                foreach (UISprite it in MoneyANDROIDArray)
                {
                    it.transform.localPosition += new Vector3(5, 0, 0);
                }
            }
            else if (isRight == true && CountTime >= 50)
            {
                // The right limit grows by 220 per gift still on offer. For example, with four
                // gifts and the wall frame, the limit is -1320 - 220 - 220 = -1760.
                if (GiftArrayList.Count == 4)
                {
                    if(MoneyANDROIDFrame2.transform.localPosition.x - 5f < (-1320 - 220 + AndroidOffset))
                    {
                        return;
                    }
                }
                else if (GiftArrayList.Count == 3)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < (-1100 - 220 + AndroidOffset))
                    {
                        return;
                    }
                }
                else if (GiftArrayList.Count == 2)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < (-880 - 220 + AndroidOffset))
                    {
                        return;
                    }
                }
                else if (GiftArrayList.Count == 1)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < (-660 - 220 + AndroidOffset))
                    {
                        return;
                    }
                }
                else if (GiftArrayList.Count == 0)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < (-440 - 220 + AndroidOffset))
                    {
                        return;
                    }
                }
                foreach (UISprite it in MoneyANDROIDArray)
                {
                    it.transform.localPosition += new Vector3(-5, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Reports whether any iOS top-up frame is marked selected by an active "yes" child. It returns
    /// false for an empty array.
    /// </summary>
    bool IsSelectProduct()
    {
        foreach (UISprite it in MoneyIOSArray)
        {
            if (it.transform.FindChild("yes").gameObject.activeSelf)
            {
                return true;
            }
        }

        return false;
    }

   
    /// <summary>
    /// Handles the deal button. On the item panel it checks the balance against costLabel and then
    /// either asks for confirmation, with EnsureBugItem named as the confirm handler, or buys at
    /// once during the walkthrough. On the top-up panel it starts a store purchase for the selected
    /// frame.
    /// </summary>
    void OnDeal()
    { 
		Global.audioMgr.PlayAudio("Deal");  
        if (isGoodsOpen)
        {  //check money
            // If the balance cannot cover costLabel, the tip's confirm handler "GoRMB" switches to
            // the top-up panel.
            if (!Global.DataMgr.IM.CanDelMoney(int.Parse(costLabel.text)))
            {
                Global.TipsFormMgr.OpenForm(this.gameObject, CConstString.Shop_Tip1, true, CConstString.Shop_Yes, "GoRMB", CConstString.Shop_No, "default");
            }
            else
            {
			// During the walkthrough's purchase step, the heart and speed checks and the
			// confirmation dialog are all bypassed.
			if(isGuideBuy == true)
			{
				EnsureBugItem();
			}
			else
			{
				if (selected_item == "heart")
                {
                    // Power is capped at 10. For example, with PowerValue 7 there is room for 3,
                    // so asking for 4 opens a warning and nothing is bought.
                    int num = 10 - Global.CRole.PowerValue;

                    string num2 = BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text;

                    if (int.Parse(num2) > num)
                    {
                        Global.TipsFormMgr.OpenForm(null, "您購買的體力值已超上限！", false, "確定", "OnClickYes", "取消", "OnClickNo");
                        return;
                    }
                }
				
				// A stored speed stage of "d" is the last one, so further speed purchases are
				// refused here.
				if(selected_item == "speed" && PlayerPrefs.GetString("asd") == "d")
				{
					
					Global.TipsFormMgr.OpenForm(this.gameObject, "加速等級已經達到最高！", false, "確定", "OnClickYes", "取消", "OnClickNo");
					return;
				}
			
			
                    // The tip text is the cost wrapped in Shop_Tip2 and Shop_Tip3. Confirming
                    // calls EnsureBugItem, which charges and grants the items.
                    Global.TipsFormMgr.OpenForm(this.gameObject, CConstString.Shop_Tip2 + costLabel.text + CConstString.Shop_Tip3, true, CConstString.Shop_Ensure, "EnsureBugItem", CConstString.Shop_Cancel, "default");
            }
			}

       
        }
        else
        {
            // Top-ups only proceed when Unity reports ReachableViaLocalAreaNetwork (Wi-Fi or
            // cable); carrier data or no connection shows Shop_Tip4 instead.
            if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                Global.TipsFormMgr.OpenForm(this.gameObject, CConstString.Shop_Tip4, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
            }
            else
            {
                // The selected frame's icon sprite name picks the store product ID passed to
                // StoreMgr.BuyProduct with quantity 1. The result arrives later through the
                // BuySuccess or BuyFailed events, handled by OK and NOTOK.
                foreach (UISprite it in MoneyANDROIDArray)
                {
                    if (it.transform.FindChild("yes").gameObject.activeSelf)
                    {
                        string name = it.transform.FindChild("icon").GetComponent<UISprite>().spriteName;

                        switch (name)
                        {
                            case "rmb1":
                                StoreMgr.BuyProduct("648_2", 1);
                                break;
                            case "rmb2":
                                StoreMgr.BuyProduct("1318_2", 1);
                                break;
                            case "rmb3":
                                StoreMgr.BuyProduct("1998_2", 1);
                                break;
                            case "rmb4":
                                StoreMgr.BuyProduct("7688_2", 1);
                                break;
                            case "box1":
                                StoreMgr.BuyProduct("lb_1_2", 1);
                                break;
                            case "box2":
                                StoreMgr.BuyProduct("lb_2_2", 1);
                                break;
                            case "box3":
                                StoreMgr.BuyProduct("lb_3_2", 1);
                                break;
                            case "box4":
                                StoreMgr.BuyProduct("lb_4_2", 1);
                               
                                break;
                            case "free":
                                // The "free" entry opens the TapjoyAd offers on the main camera
                                // instead of a purchase.
                                Camera.main.GetComponent<TapjoyAd>().mShowOffers();
                                break;
                        }


                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the current selection marks and zeroes costLabel. On the item panel it also zeroes
    /// every quantity label. It does not move any frame.
    /// </summary>
    void OnCancel()
    {
		Global.audioMgr.PlayAudio ("Close");
        if (isGoodsOpen)
        {
            //init cost
            costLabel.text = "0";

            //init sprite
            foreach (UISprite it in GoodsArray)
            {
                it.transform.FindChild("yes").gameObject.SetActive(false);
            }
            //set num
            foreach (UISprite it in GoodsArray)
            {
                it.transform.FindChild("num").GetComponent<UILabel>().text = "0";
            }

            BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(false);
            BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }
        else
        {
            costLabel.text = "0";
            //set all yes false
            foreach (UISprite it in MoneyANDROIDArray)
            {
                it.transform.FindChild("yes").gameObject.SetActive(false);
            }

            BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Switches to the item panel and resets quantities and marks. It then reselects the centred
    /// item through Check.
    /// </summary>
    void OnGoods()
    {
		Global.audioMgr.PlayAudio ("btn");
        //change panel
        GoodsPanel.gameObject.SetActive(true);
        MoneyIOSPanel.gameObject.SetActive(false);
        MoneyANDROIDPanel.gameObject.SetActive(false);

        isGoodsOpen = true;

        //change sprite
        SmallIcon.spriteName = "gold1";
        BigIcon.spriteName = "gold2";

        costLabel.text = "0";
        foreach (UISprite it in GoodsArray)
        {
            it.transform.FindChild("yes").gameObject.SetActive(false);
        }

        //set num
        foreach (UISprite it in GoodsArray)
        {
            it.transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }

        //init bigframe

        BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(false);
        BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = "0";

        //get per cost
        foreach (UISprite it in GoodsArray)
        {
            if (it.gameObject.activeSelf == false)
            {
                int temp = 0;
                if (it.name.Length == 6)
                {
                    string num = it.name.Substring(5, 1);
                    temp = int.Parse(num);
                }
                else if (it.name.Length == 7)
                {
                    string num = it.name.Substring(5, 2);
                    temp = int.Parse(num);
                }

                perCost.text = CheckGoodsPerCost(temp).ToString();
            }
        }

        //set move
        Check();
    }

    /// <summary>
    /// Switches to the top-up panel, clears its selection marks, and lets Check pick and centre the
    /// frame at x = 0.
    /// </summary>
    void OnMoney()
    {
		Global.audioMgr.PlayAudio ("btn");
        //change panel
        GoodsPanel.gameObject.SetActive(false);
        MoneyANDROIDPanel.gameObject.SetActive(true);

        isGoodsOpen = false;

        //change sprite
        SmallIcon.spriteName = "rmbicon1";
        BigIcon.spriteName = "rmbicon1";

        // The displayed total is cleared here; Check then sets costLabel from perCost when it
        // selects a frame.
        AllGetMoney = 0;
        costLabel.text = "0";
        foreach (UISprite it in MoneyANDROIDArray)
        {
            it.transform.FindChild("yes").gameObject.SetActive(false);
        }
        BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.SetActive(false);

        //get per cost
        foreach (UISprite it in MoneyANDROIDArray)
        {
            if (it.gameObject.activeSelf == false)
            {
                string name = it.transform.FindChild("icon").GetComponent<UISprite>().spriteName;

                perCost.text = CheckMoneyPerCostRMB(name).ToString();
            }
        }

        //set move
        Check();
    }

    /// <summary>
    /// Closes the shop and returns to the screen named by Global.ShopFormMgr.retureId.
    /// </summary>
    void OnClose()
    {
		Global.audioMgr.PlayAudio ("Close");
		// Return code 2 is reset to 0 before the current scene is reinitialised. Codes 1 and 3
		// open the level form and the level-info form, and any other value opens the start form.
		if (Global.ShopFormMgr.retureId == 2) {
			Global.ShopFormMgr.retureId = 0;
			Global.ShopFormMgr.CloseForm();
			Global.SceneMgr.SceneInit(Global.SceneMgr.SceneNameNow,new Vector3(100.0f,100.0f,100.0f),true);
			return;
			//close
		} else if (Global.ShopFormMgr.retureId == 1) {
            Global.ShopFormMgr.CloseForm();
            Global.LevelFormMgr.OpenForm();
            //close

        }
        else if (Global.ShopFormMgr.retureId == 3)
        {
            Global.ShopFormMgr.CloseForm();
            Global.LevelInfoFormMgr.OpenForm();
        }
        else
        {
            Global.ShopFormMgr.CloseForm();
            Global.StartFormMgr.OpenForm();

        }

    }

    /// <summary>
    /// Starts a left-arrow press. The shared CountTime timer begins at 0, every frame is shown
    /// again and the detail frame is hidden until release, when Check picks the new centre.
    /// </summary>
    void OnClickLeftBtn()
    {
        // Blocks the opposite arrow during the press; its collider is re-enabled on release.
        RBtnCol.gameObject.SetActive(false);
        CountTime = 0;
        // Ticks CountTime every 0.02 s until release, so the release handler can tell a tap from a
        // long press.
        InvokeRepeating("PressTimer", 0, 0.02f);
        isLeft = true;
        // Reactivates the frame that Check had hidden, so it scrolls along with the rest.
        SetTrue();
        SetBigFrameFalse();
        //init cost
        perCost.text = "0";
    }

    void OnClickRightBtn()
    {
        LBtnCol.gameObject.SetActive(false);
        CountTime = 0;
        InvokeRepeating("PressTimer", 0, 0.02f);
        isRight = true;
        SetTrue();
        SetBigFrameFalse();
        //init cost
        perCost.text = "0";
    }

    /// <summary>
    /// Ends a left-arrow press. A tap shifts every frame 220 units right, one slot. A long press
    /// has already scrolled in Update, so only Check is needed to snap the nearest frame to the
    /// centre.
    /// </summary>
    void OnReleaseLeftBtn()
    {
		Global.audioMgr.PlayAudio ("btn");
        isLeft = false;
        CancelInvoke("PressTimer");

        if (isGoodsOpen)
        {
            // A tap at the left edge, where the reference frame would pass x = 0, does no shift
            // and only re-runs Check.
            if (CountTime < 50)
            {
                if (GoodsFrame2.transform.localPosition.x + 5f > 0)
                {
                    Check();
                    RBtnCol.gameObject.SetActive(true);
                    return;
                }
                foreach (UISprite it in GoodsArray)
                {
                    it.transform.localPosition += new Vector3(220, 0, 0);
                }

            }
        }
        else
        {
            if (CountTime < 50)
            {
                if (MoneyANDROIDFrame2.transform.localPosition.x + 5f > 0)
                {
                    Check();
                    RBtnCol.gameObject.SetActive(true);
                    return;
                }
                foreach (UISprite it in MoneyANDROIDArray)
                {
                    it.transform.localPosition += new Vector3(220, 0, 0);
                }

            }
        }
        // CountTime is reset for the next press, Check snaps and reselects, and the right arrow is
        // re-enabled.
        CountTime = 0;
        Check();
        RBtnCol.gameObject.SetActive(true);
    }

    /// <summary>
    /// Ends a right-arrow press, mirroring OnReleaseLeftBtn. A tap shifts frames 220 units left
    /// unless the reference frame would pass the right limit; that limit depends on level on the
    /// item panel and on the gift count on the top-up panel.
    /// </summary>
    void OnReleaseRightBtn()
    {
		Global.audioMgr.PlayAudio ("btn");
        isRight = false;
        CancelInvoke("PressTimer");

        if (isGoodsOpen)
        {//220 ,55
            // The same level bands as Update. For example, with lv 3 the reference frame can move
            // to -660, three taps from 0, before ClickMove refuses further steps.
            int lv = Global.CRole.MaxLevelPass + 1;
            if (lv <= 1)
            {
                ClickMove(-440f);
            }
            else if (lv >= 2 && lv < 4)
            {
                ClickMove(-660f);
            }
            else if (lv >= 4 && lv < 9)
            {
                ClickMove(-880f);
            }
            else if (lv >= 9 && lv < 18)
            {
                ClickMove(-1100f);
            }
            else if (lv >= 18)
            {
                ClickMove(-1320f);
            }

        }
        else
        {
            if (CountTime < 50)
            {
                // The top-up limit is -(440 + 220 × gifts on offer) - 220 + AndroidOffset. For
                // example, one gift with the wall frame gives -660 - 220 - 220 = -1100.
                if (GiftArrayList.Count == 4)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < (-1320 - 220 + AndroidOffset))
                    {
                        Check();
                        LBtnCol.gameObject.SetActive(true);
                        return;
                    }
                }
                else if (GiftArrayList.Count == 3)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < (-1100 - 220 + AndroidOffset))
                    {
                        Check();
                        LBtnCol.gameObject.SetActive(true);
                        return;
                    }
                }
                else if (GiftArrayList.Count == 2)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < (-880 - 220 + AndroidOffset))
                    {
                        Check();
                        LBtnCol.gameObject.SetActive(true);
                        return;
                    }
                }
                else if (GiftArrayList.Count == 1)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < (-660 - 220 + AndroidOffset))
                    {
                        Check();
                        LBtnCol.gameObject.SetActive(true);
                        return;
                    }
                }
                else if (GiftArrayList.Count == 0)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < (-440 - 220 + AndroidOffset))
                    {
                        Check();
                        LBtnCol.gameObject.SetActive(true);
                        return;
                    }
                }

                foreach (UISprite it in MoneyANDROIDArray)
                {
                    it.transform.localPosition += new Vector3(-220, 0, 0);
                }


            }
        }
        CountTime = 0;
        Check();
        LBtnCol.gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts the add press. After 1.5 s AddNum repeats every 0.1 s until release, so holding for 2
    /// s adds six times; isAdd is cleared so the release can tell whether any repeat happened.
    /// </summary>
    void OnClickAddBtn()
    {
		if (isGuide) {
			return;
		}
        isAdd = false;
        // The first repeat is delayed 1.5 s so that a short tap adds exactly one, through
        // OnReleasedAddBtn.
        InvokeRepeating("AddNum", 1.5f, 0.1f);
    }

    void OnClickReduceBtn()
    {
		if (isGuide) {
			return;
		}
        isReduce = false;
        InvokeRepeating("ReduceNum", 1.5f, 0.1f);
    }

    /// <summary>
    /// If AddNum already ran from the repeating invoke, releasing only stops it. Otherwise the
    /// press was a tap and adds one now.
    /// </summary>
    void OnReleasedAddBtn()
    {
        if (isAdd)
        {
            CancelInvoke("AddNum");
        }
        else
        {
            CancelInvoke("AddNum");
            AddNum();
        }
    }

    /// <summary>
    /// Same tap-or-hold handling as OnReleasedAddBtn, using ReduceNum.
    /// </summary>
    void OnReleasedReduceBtn()
    {
        if (isReduce)
        {
            CancelInvoke("ReduceNum");
        }
        else
        {
            CancelInvoke("ReduceNum");
            ReduceNum();
        }
    }

    /// <summary>
    /// Tapping the large item frame acts as one tap on the add button, so it is also ignored while
    /// isGuide is set.
    /// </summary>
    void OnClickBigItemFrame()
    {
		OnClickAddBtn();
        OnReleasedAddBtn();
    }

    void OnClickBigMoneyFrame()
    {
    }
    /// <summary>
    /// Toggles the large item frame between icon view and info view. The "symbol" sprite name
    /// ("icon1" or "icon2") serves as the toggle state.
    /// </summary>
    void OnClicGoodsBall()
    {
		if (isGuide) {
			return;
		}
        string ball = BigGoodsFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName;

        if (ball == "icon1")
        {
            BigGoodsFrame.transform.FindChild("best").gameObject.SetActive(false);
            BigGoodsFrame.transform.FindChild("info").gameObject.SetActive(true);
            BigGoodsFrame.transform.FindChild("icon").gameObject.SetActive(false);
            BigGoodsFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon2";
        }
        else
        {
			// Returning to the icon view re-shows the "best" badge when the selected speed item is
			// at stage "d".
			if(selected_item == "speed" && PlayerPrefs.GetString("asd") == "d")
			{
				BigGoodsFrame.transform.FindChild("best").gameObject.SetActive(true);
			}
            BigGoodsFrame.transform.FindChild("info").gameObject.SetActive(false);
            BigGoodsFrame.transform.FindChild("icon").gameObject.SetActive(true);
            BigGoodsFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon1";
        }
    }

    /// <summary>
    /// Same icon/info toggle for the large top-up frame, with no guide check.
    /// </summary>
    void OnClickMoneyBall()
    {
        string ball = BigMoneyANDROIDFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName;

        if (ball == "icon1")
        {
            BigMoneyANDROIDFrame.transform.FindChild("info").gameObject.SetActive(true);
            BigMoneyANDROIDFrame.transform.FindChild("icon").gameObject.SetActive(false);
            BigMoneyANDROIDFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon2";
        }
        else
        {
            BigMoneyANDROIDFrame.transform.FindChild("info").gameObject.SetActive(false);
            BigMoneyANDROIDFrame.transform.FindChild("icon").gameObject.SetActive(true);
            BigMoneyANDROIDFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon1";
        }
    }
    /// <summary>
    /// Shows or hides the grey overlay texture; these are public so other code can dim the shop.
    /// </summary>
    public void OpenGrayBG()
    {
        GreyBg.gameObject.SetActive(true);
    }
    public void CloseGrayBG()
    {
        GreyBg.gameObject.SetActive(false);
    }
    /// <summary>
    /// Subscribes to StoreManager's static purchase and initialisation events each time the
    /// component is enabled. OnDisable removes the same three handlers, so the two must stay in
    /// step or a disabled form would keep receiving callbacks.
    /// </summary>
    void OnEnable()
    {
		//购买成功和失败事件
        StoreManager.BuySuccess += OK;
        StoreManager.BuyFailed += NOTOK;
        //金券初始化事件
        StoreManager.InitFinish += VitaulMoneyInit;
    }
    /// <summary>
    /// Unsubscribes exactly what OnEnable added.
    /// </summary>
    void OnDisable()
    {
		//购买成功和失败事件
        StoreManager.BuySuccess -= OK;
        StoreManager.BuyFailed -= NOTOK;
        //金券初始化事件
        StoreManager.InitFinish -= VitaulMoneyInit;
    }
    /// <summary>
    /// Runs before OnEnable and GoodsInit, so the store reference is ready before any purchase
    /// handler needs it.
    /// </summary>
    void Awake()
    {
        StoreMgr = Camera.main.transform.GetComponent<StoreManager>();
    }
    /// <summary>
    /// 初始化完成回调参数,设置金券数值
    /// </summary>
    /// <param name="status">返回1或-1 代表回调成功或者失败</param>
    void VitaulMoneyInit(int status)
    {
        // On a failed initialisation, a tip is shown once for each iOS top-up frame that is
        // currently marked selected. None is shown if nothing is selected.
        if (status < 0)
        {
            foreach (UISprite it in MoneyIOSArray)
            {
                if (it.transform.FindChild("yes").gameObject.activeSelf)
                {
                    Global.TipsFormMgr.OpenForm(this.gameObject, CConstString.Shop_Tip4, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");

                }
            }
        }
        else
        {
            // On success, each known product ID in StoreMgr's list gets its VitaulMoney value, and
            // unknown IDs are left as they are.
            for (int i = 0; i < StoreMgr.GetProductsList().Count; i++)
            {
                if (StoreMgr.GetProductsList()[i].ID == "HNN_648J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 648;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_1318J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 1318;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_1998J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 1998;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_3398J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 3398;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_7688J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 7688;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_14688J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 14688;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_LB1")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 3998;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_LB2")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 4790;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_LB3")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 6666;
                }
            }

        }
    }
    //购买成功回调
    void OK(string ID, int Count)
    {
        //获得的游戏币数量
        int Money = 0;
        // Maps the purchased product ID to the amount of money granted. An ID not listed leaves
        // Money at 0, so AddMoney adds nothing.
        switch (ID)
        {
            case "648_2":
                Money = 758;
                break;
            case "1318_2":
                Money = 1318;
                break;
            case "1998_2":
                Money = 2228;
                break;
            case "7688_2":
                Money = 7688;
                break;
            case "lb_1_2":
                Money = 4669;
                break;
            case "lb_2_2":
                Money = 3999;
                break;
            case "lb_3_2":
                Money = 4790;
                break;
            case "lb_4_2":
                Money = 5998;
                break;
        }
        // Money is credited before the gift bookkeeping, so the balance shown below already
        // includes it.
        Global.DataMgr.IM.AddMoney(Money);

        //remove gift array
        foreach (UISprite it in MoneyANDROIDArray)
        {
            // Only the frame marked selected when the store callback arrives is treated as bought.
            // Its icon name decides which gift flag to set.
            if (it.transform.FindChild("yes").gameObject.activeSelf)
            {
                if (it.transform.FindChild("icon").GetComponent<UISprite>().spriteName == "box1")
                {
                    // GiftInit adds each box name at most once, so this loop removes at most one
                    // entry and sets the flag GiftInit reads on its next rebuild.
                    for (int i = 0; i < GiftArrayList.Count;i++ )
                    {
                        GiftInfo gift_info = (GiftInfo)GiftArrayList[i];
                        if (gift_info.g_name == "box1")
                        {
                            GiftArrayList.Remove(GiftArrayList[i]);
                            PlayerPrefs.SetInt("ANDROIDGift1", 1);
                        }
                    }
                }
                else if (it.transform.FindChild("icon").GetComponent<UISprite>().spriteName == "box2")
                {
                    for (int i = 0; i < GiftArrayList.Count; i++)
                    {
                        GiftInfo gift_info = (GiftInfo)GiftArrayList[i];
                        if (gift_info.g_name == "box2")
                        {
                            GiftArrayList.Remove(GiftArrayList[i]);
                            PlayerPrefs.SetInt("ANDROIDGift2", 1);
                        }
                    }
                }
                else if (it.transform.FindChild("icon").GetComponent<UISprite>().spriteName == "box3")
                {
                    // For box3 the flag is written even when box3 is no longer in the list.
                    PlayerPrefs.SetInt("ANDROIDGift3", 1);
                    for (int i = 0; i < GiftArrayList.Count; i++)
                    {
                        GiftInfo gift_info = (GiftInfo)GiftArrayList[i];
                        if (gift_info.g_name == "box3")
                        {
                            GiftArrayList.Remove(GiftArrayList[i]);
                            PlayerPrefs.SetInt("ANDROIDGift3", 1);
                        }
                    }
                }
                else if (it.transform.FindChild("icon").GetComponent<UISprite>().spriteName == "box4")
                {
                    for (int i = 0; i < GiftArrayList.Count; i++)
                    {
                        GiftInfo gift_info = (GiftInfo)GiftArrayList[i];
                        if (gift_info.g_name == "box4")
                        {
                            GiftArrayList.Remove(GiftArrayList[i]);
                            PlayerPrefs.SetInt("ANDROIDGift4", 1);
                        }
                    }
                }
            }
        }


        // Rebuilds the gift list and slot display from the updated flags.
        GiftInit();
        // Resets the top-up carousel so the index-1 frame is back at x = 0. Then all frames are
        // reactivated, the large frame is hidden and Check reselects that frame.
        MoveMoneyFrame();
        SetTrue();
        SetBigFrameFalse();
        Check();
        int m = Global.DataMgr.IM.MoneyValue;
        haveMoney.text = m.ToString();

        //init cost
        AllGetMoney = 0;
        costLabel.text = "0";
        //set all yes false

        foreach (UISprite it in MoneyANDROIDArray)
        {
            it.transform.FindChild("yes").gameObject.SetActive(false);
        }
        BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.SetActive(false);


    }


    //购买失败回调
    /// <summary>
    /// 购买失败回调,FailedType 为0 是mycar中不存在商品，1为支付失败！2为获取ios商品信息异常
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="Count"></param>
    /// <param name="FailedType"></param>
    void NOTOK(string ID, int Count, int FailedType)
    {
        // Shows a retry tip with FailedType appended on a new line. The comment above lists 0, 1
        // and 2 as the failure kinds.
        string content = "購買狀態異常，請重新購買！\n " + FailedType.ToString();
        Global.TipsFormMgr.OpenForm(this.gameObject, content, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
    }

    /// <summary>
    /// Unit price of an item slot from the number parsed out of its frame name; unknown numbers
    /// cost 0. For example, slot number 7 costs 398.
    /// </summary>
    int CheckGoodsPerCost(int state)
    {
        switch (state)
        {
            case 2:
                return 128;
            case 3:
                return 98;
            case 4:
                return 68;
            case 5:
                return 58;
            case 6:
                return 48;
            case 7:
                return 398;
            case 8:
                return 188;
            case 9:
                return 158;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Unit price of a top-up entry keyed by its icon sprite name; unknown names, including "free",
    /// give 0.
    /// </summary>
    int CheckMoneyPerCostRMB(string name)
    {
        switch (name)
        {
            case "rmb1":
                return 7;
            case "rmb2":
                return 12;
            case "rmb3":
                return 20;
            case "rmb4":
                return 68;
            case "box1":
                return 7;
            case "box2":
                return 10;
            case "box3":
                return 12;
            case "box4":
                return 16;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Multiplies the quantity in the big frame by the selected item's unit price and writes the
    /// result to costLabel. For example, "bone" with quantity 3 gives 3 × 48 = 144.
    /// </summary>
    void CountTotalItemCost()
    {
        string numstr = BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text;
        int num = int.Parse(numstr);
        int cost = 0;
        switch (selected_item)
        {
            case "money":
                cost = num * 128;
                break;
            case "box":
                cost = num * 98;
                break;
            case "flower":
                cost = num * 188;
                break;
            case "makeup":
                cost = num * 68;
                break;
            case "bone":
                cost = num * 48;
                break;
            case "heart":
                cost = num * 10;
                break;
			case "speed":
				// Speed ignores the quantity: stage "a" costs 199 and "s" costs 499. Stage "d", or
				// any other stored value, leaves cost at 0.
				if(PlayerPrefs.GetString("asd") == "a")
				{
					cost = 199;
				}
				else if(PlayerPrefs.GetString("asd") == "s")
				{
					cost = 499;
				}
				else if(PlayerPrefs.GetString("asd") == "d")
				{
					cost = 0;
				}
				break;
        }
        costLabel.text = cost.ToString();
    }

    /// <summary>
    /// Increments the quantity in the big frame and copies it to the hidden, centred small frame.
    /// It then marks both as selected and recalculates the total.
    /// </summary>
    void AddNum()
    {
		Global.audioMgr.PlayAudio ("btn");
        isAdd = true;
        //change big frame
        string numstr = BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text;
        int num = int.Parse(numstr);
        num++;
        BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = num.ToString();
        //change little frame
        foreach (UISprite it in GoodsArray)
        {
            // The inactive frame is the one Check centred and hid, so only the current selection
            // gets the new count.
            if (it.gameObject.activeSelf == false)
            {
                it.transform.FindChild("yes").gameObject.SetActive(true);
                it.transform.FindChild("num").GetComponent<UILabel>().text = num.ToString();
            }
        }

        BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(true);
        //count total num
        CountTotalItemCost();
    }

    /// <summary>
    /// Decrements the quantity and recalculates the total; unlike AddNum, it does not set any "yes"
    /// mark.
    /// </summary>
    void ReduceNum()
    {
		Global.audioMgr.PlayAudio ("btn");
        isReduce = true;
        //change big frame
        string numstr = BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text;
        int num = int.Parse(numstr);
        num--;
        // The quantity never drops below 1: from 1, it goes to 0 and is reset to 1.
        if (num <= 0)
        {
            num = 1;
        }
        BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = num.ToString();
        //change little frame
        foreach (UISprite it in GoodsArray)
        {
            if (it.gameObject.activeSelf == false)
            {
                it.transform.FindChild("num").GetComponent<UILabel>().text = num.ToString();
            }
        }
        CountTotalItemCost();
    }

    /// <summary>
    /// Grants the quantity shown in the big frame. Most items go through IM.AddItme with a per-item
    /// code, and hearts go to MainFormMgr.AddPower. "speed" has no case here; its effect is the
    /// stage change in EnsureBugItem.
    /// </summary>
    void AddPlayerItemNum()
    {
        string numstr = BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text;
        int num = int.Parse(numstr);
        int cost = 0;
        switch (selected_item)
        {
            case "money":
                Global.DataMgr.IM.AddItme(num, 3);
                break;
            case "box":
                Global.DataMgr.IM.AddItme(num, 6);
                break;
            case "flower":
                Global.DataMgr.IM.AddItme(num, 7);
                break;
            case "makeup":
                Global.DataMgr.IM.AddItme(num, 8);
                break;
            case "bone":
                Global.DataMgr.IM.AddItme(num, 9);
                break;
            case "heart":
                Global.MainFormMgr.AddPower(num);
                break;
        }
    }

    /// <summary>
    /// Reactivates every small frame of the open panel, including the one Check hid, so the whole
    /// strip can scroll.
    /// </summary>
    void SetTrue()
    {
        if (isGoodsOpen)
        {
            foreach (UISprite it in GoodsArray)
            {
                it.gameObject.SetActive(true);
            }
        }
        else
        {
            foreach (UISprite it in MoneyANDROIDArray)
            {
                it.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides the large frame of the open panel while scrolling; Check shows it again once a frame
    /// is centred.
    /// </summary>
    void SetBigFrameFalse()
    {
        if (isGoodsOpen)
        {
            BigGoodsFrame.gameObject.SetActive(false);
        }
        else
        {
            BigMoneyANDROIDFrame.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Repeating tick started by the arrow press handlers and cancelled on release.
    /// </summary>
    void PressTimer()
    {
        CountTime++;
    }

    /// <summary>
    /// Fills the open panel's large frame with icon and info text and sets the unit price. Only the
    /// top-up frame also gets the coin count in num, because the item frame's num is the quantity.
    /// </summary>
    void Change(string name, string cost, string info, string num = "0")
    {
        if (isGoodsOpen)
        {
            BigGoodsFrame.transform.FindChild("icon").GetComponent<UISprite>().spriteName = name;
            BigGoodsFrame.transform.FindChild("info").GetComponent<UILabel>().text = info;
        }
        else
        {
            BigMoneyANDROIDFrame.transform.FindChild("icon").GetComponent<UISprite>().spriteName = name;
            BigMoneyANDROIDFrame.transform.FindChild("info").GetComponent<UILabel>().text = info;
            BigMoneyANDROIDFrame.transform.FindChild("num").GetComponent<UILabel>().text = num;
        }

        perCost.text = cost;
    }

    /// <summary>
    /// Configures the large item frame for the centred item's icon name and records selected_item,
    /// which drives pricing, granting and the OnDeal checks. Icon names not listed leave the
    /// previous selection in place.
    /// </summary>
    void ChangeItemBigFrame(string item_name)
    {
        // Quantity controls are restored first because the "speed" case below hides them, and a
        // later item must get them back.
        BigGoodsFrame.transform.FindChild("right").gameObject.SetActive(true);
        BigGoodsFrame.transform.FindChild("left").gameObject.SetActive(true);
        BigGoodsFrame.transform.FindChild("bar").gameObject.SetActive(true);
        BigGoodsFrame.transform.FindChild("num").gameObject.SetActive(true);

        BigGoodsFrame.transform.FindChild("bg").gameObject.SetActive(false);
        BigGoodsFrame.transform.FindChild("best").gameObject.SetActive(false);
        switch (item_name)
        {
            case "goods6":
                Change("goods6", 128.ToString(), CConstString.Shop_MoneyInfo, "");
                selected_item = "money";
                break;
            case "goods4":
                Change("goods4", 98.ToString(), CConstString.Shop_BoxInfo, "");
                selected_item = "box";
                break;
            case "goods5":
                Change("goods5", 188.ToString(), CConstString.Shop_FlowerInfo, "");
                selected_item = "flower";
                break;
            case "goods7":
                Change("goods7", 68.ToString(), CConstString.Shop_MakeupInfo, "");
                selected_item = "makeup";
                break;
            case "goods1":
                Change("goods1", 48.ToString(), CConstString.Shop_BoneInfo, "");
                selected_item = "bone";
                break;
        case "heart":
                Change("heart", 10.ToString(), CConstString.Shop_HeartInfo, "");
                selected_item = "heart";
                break;
			
			// Speed is bought one stage at a time, so the quantity controls are hidden and a level
			// badge shows the next stage. At "d" the price is 0 and the "best" badge is shown on
			// both frames.
			case "speed":
                selected_item = "speed";
				BigGoodsFrame.transform.FindChild("right").gameObject.SetActive(false);
                BigGoodsFrame.transform.FindChild("left").gameObject.SetActive(false);
                BigGoodsFrame.transform.FindChild("bar").gameObject.SetActive(false);
                BigGoodsFrame.transform.FindChild("num").gameObject.SetActive(false);
                BigGoodsFrame.transform.FindChild("bg").gameObject.SetActive(true);
                if (PlayerPrefs.GetString("asd") == "a")
					{
						Change("speed", 199.ToString(), CConstString.Shop_SpeedLv2Info, "");
						BigGoodsFrame.transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level2";
						GoodsArray[2].transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level2";
					}
					else if(PlayerPrefs.GetString("asd") == "s")
					{
						Change("speed", 499.ToString(), CConstString.Shop_SpeedLv3Info, "");
						BigGoodsFrame.transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level3";
						GoodsArray[2].transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level3";
					}
					else if(PlayerPrefs.GetString("asd") == "d")
					{
						Change("speed", 0.ToString(), CConstString.Shop_SpeedLv3Info, "");
						BigGoodsFrame.transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level3";
						GoodsArray[2].transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level3";
						BigGoodsFrame.transform.FindChild("best").gameObject.SetActive(true);
					GoodsArray[2].transform.FindChild("best").gameObject.SetActive(true);
					}
				
				break;
        }
    }

    /// <summary>
    /// Fills the large top-up frame from the entry's icon name with its unit price, info text and
    /// coin amount; unknown names leave the frame unchanged.
    /// </summary>
    void ChangeMoneyBigFrame(string name)
    {
        switch (name)
        {
            case "free":
                Change("free", 0.ToString(), CConstString.Shop_WallInfo, 100.ToString());
                break;
            case "rmb1":
                Change("rmb1", 7.ToString(), CConstString.Shop_RMBInfo1, 758.ToString());
                break;
            case "rmb2":
                Change("rmb2", 12.ToString(), CConstString.Shop_RMBInfo2, 1318.ToString());
                break;
            case "rmb3":
                Change("rmb3", 20.ToString(), CConstString.Shop_RMBInfo3, 2228.ToString());
                break;
            case "rmb4":
                Change("rmb4", 68.ToString(), CConstString.Shop_RMBInfo4, 7688.ToString());
                break;
            case "box1":
                Change("box1", 7.ToString(), CConstString.Shop_GiftInfo1, 4669.ToString());
                break;
            case "box2":
                Change("box2", 10.ToString(), CConstString.Shop_GiftInfo2, 3999.ToString());
                break;
            case "box3":
                Change("box3", 12.ToString(), CConstString.Shop_GiftInfo4, 4790.ToString());
                break;
            case "box4":
                Change("box4", 16.ToString(), CConstString.Shop_GiftInfo3, 5998.ToString());
                break;
        }
    }

    /// <summary>
    /// Selects the frame nearest the centre of the open panel and snaps the strip so it sits
    /// exactly at x = 0. It hides that small frame, fills the large frame from it and copies its
    /// unit price into costLabel.
    /// </summary>
    void Check()
    {
        if (isGoodsOpen)
        {
            foreach (UISprite it in GoodsArray)
            {
                // The ±110 window is half the 220 spacing, so after any 5-unit long-press scroll
                // it catches the nearest frame. At exactly ±110 two frames qualify and the first
                // in array order wins; if none qualifies nothing changes.
                if (it.transform.localPosition.x >= -110 && it.transform.localPosition.x <= 110)
                {
                    // All marks and counts are cleared so only the centred frame ends up selected,
                    // with quantity 1.
                    foreach (UISprite ti in GoodsArray)
                    {
                        ti.transform.FindChild("yes").gameObject.SetActive(false);
                        ti.transform.FindChild("num").GetComponent<UILabel>().text = "0";
                    }
                    it.transform.FindChild("yes").gameObject.SetActive(true);
                    it.transform.FindChild("num").GetComponent<UILabel>().text = "1";
                    BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(true);
                    string num = int.Parse(it.transform.FindChild("num").GetComponent<UILabel>().text).ToString();
                    BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = num;
                    //change small frame
                    it.gameObject.SetActive(false);

                    // The centred frame's offset is read before the shift below, which moves every
                    // frame by its negative. For example, a frame at 35 puts the strip 35 units
                    // further left.
                    float temp = it.transform.localPosition.x;
                    string str = it.transform.FindChild("icon").GetComponent<UISprite>().spriteName;
                    ChangeItemBigFrame(str);

                    foreach (UISprite t in GoodsArray)
                    {
                        t.transform.localPosition += new Vector3(-temp, 0, 0);
                    }
                    //init big frame
                    BigGoodsFrame.transform.FindChild("info").gameObject.SetActive(false);
                    BigGoodsFrame.transform.FindChild("icon").gameObject.SetActive(true);
                    BigGoodsFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon1";
                    BigGoodsFrame.gameObject.SetActive(true);
                    // perCost was just set by ChangeItemBigFrame, so the total starts at one
                    // unit's price.
                    costLabel.text = perCost.text;
                    return;
                }
            }
        }
        else
        {
            // Same centring for the top-up strip, with the coin count taken from the frame's "num"
            // label.
            foreach (UISprite it in MoneyANDROIDArray)
            {
                if (it.transform.localPosition.x >= -110 && it.transform.localPosition.x <= 110)
                {
                    //set all to false
                    foreach (UISprite t in MoneyANDROIDArray)
                    {
                        t.transform.FindChild("yes").gameObject.SetActive(false);
                    }
                    BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.SetActive(true);
                    it.transform.FindChild("yes").gameObject.SetActive(true);
                    it.gameObject.SetActive(false);

                    string name = it.transform.FindChild("icon").GetComponent<UISprite>().spriteName;
                    ChangeMoneyBigFrame(name);

                    string num = it.transform.FindChild("num").GetComponent<UILabel>().text;
                    // Parses the frame's "num" text, so that label must hold an integer.
                    AllGetMoney = int.Parse(num);
                    it.gameObject.SetActive(false);

                    //move to center
                    float temp = it.transform.localPosition.x;
                    foreach (UISprite t in MoneyANDROIDArray)
                    {
                        t.transform.localPosition += new Vector3(-temp, 0, 0);
                    }


                    //init big frame
                    BigMoneyANDROIDFrame.transform.FindChild("info").gameObject.SetActive(false);
                    BigMoneyANDROIDFrame.transform.FindChild("icon").gameObject.SetActive(true);
                    BigMoneyANDROIDFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon1";
                    BigMoneyANDROIDFrame.gameObject.SetActive(true);
                    costLabel.text = perCost.text;
                    return;
                }
            }
        }


    }
    //限时礼包
    /*
     * 1.MainForm中领取礼包
     * 2.MainForm没有领取，LevelForm中解锁
     * 3.可到Shop购买
     */
    bool CheckClientProductsIsExist(string name)
    {

        // Starts a purchase only if a product with this ID is in StoreMgr's list. It returns
        // whether one was found; an empty list gives false.
        for (int i = 0; i < StoreMgr.GetProductsList().Count; i++)
        {
            if (StoreMgr.GetProductsList()[i].ID == name)
            {
                StoreMgr.BuyProduct(name, 1);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Shifts the strip so the index-1 frame sits at x = 0. For example, if it is at -440, every
    /// frame moves 440 units right.
    /// </summary>
    void MoveMoneyFrame()
    {
        float temp = MoneyANDROIDArray[1].transform.localPosition.x;
        foreach (UISprite it in MoneyANDROIDArray)
        {
            it.transform.localPosition -= new Vector3(temp, 0, 0);
        }
    }

    /// <summary>
    /// One 220-unit step left for a right-arrow tap. If the reference frame would pass pos, it
    /// re-runs Check and does not move; long presses (CountTime 50 or more) are ignored.
    /// </summary>
    void ClickMove(float pos)
    {
        if (CountTime < 50)
        {
            if (GoodsFrame2.transform.localPosition.x - 5f < pos)
            {
                Check();
                return;
            }
            foreach (UISprite it in GoodsArray)
            {
                it.transform.localPosition += new Vector3(-220, 0, 0);
            }
        }
    }

    /// <summary>
    /// Per-frame 5-unit scroll of the item strip during a long press, stopping at x = 0 on the left
    /// and at pos on the right.
    /// </summary>
    void PressMove(float pos)
    {
        if (isLeft == true && CountTime >= 50)
        {
            if (GoodsFrame2.transform.localPosition.x + 5f > 0)
            {
                return;
            }
            foreach (UISprite it in GoodsArray)
            {
                it.transform.localPosition += new Vector3(5, 0, 0);
            }
        }
        else if (isRight == true && CountTime >= 50)
        {
            if (GoodsFrame2.transform.localPosition.x - 5f < pos)
            {
                return;
            }
            foreach (UISprite it in GoodsArray)
            {
                it.transform.localPosition += new Vector3(-5, 0, 0);
            }
        }
    }

	/// <summary>
	/// Shows a slot as unlocked (icon visible, lock label hidden).
	/// </summary>
	void SetTrue(UISprite sp)
	{
		sp.transform.FindChild ("icon").gameObject.SetActive (true);
		sp.transform.FindChild ("Label").gameObject.SetActive (false);
	}

	/// <summary>
	/// Shows a slot as locked (icon hidden, lock label visible).
	/// </summary>
	void SetFalse(UISprite sp)
	{
		sp.transform.FindChild ("icon").gameObject.SetActive (false);
		sp.transform.FindChild ("Label").gameObject.SetActive (true);
	}

	/// <summary>
	/// Confirm handler named in OnDeal's "not enough money" tip; it switches to the top-up panel.
	/// </summary>
	void GoRMB()
	{
		OnMoney ();
	}

	/// <summary>
	/// Named as the confirm handler in the network, initialisation and failure tips; it does
	/// nothing, so confirming only closes the tip.
	/// </summary>
	void yes(){
	}
	/// <summary>
	/// Completes an item purchase. It reports the selected slot through
	/// TalkingDataManager.MoneyBuyItme, grants the items, deducts costLabel and advances the speed
	/// stage if needed. It then resets quantities and reselects through Check.
	/// </summary>
	void EnsureBugItem()
	{
		foreach (UISprite it in GoodsArray)
		{
			// The selected small frame is the one with an active "yes" mark. Its own num label
			// gives the count reported, and that count times the unit price gives the amount.
			if (it.transform.FindChild("yes").gameObject.activeSelf)
			{
				string name = it.transform.FindChild("icon").GetComponent<UISprite>().spriteName;

				string numstr = it.transform.FindChild ("num").GetComponent<UILabel> ().text;
				int numStr = int.Parse (numstr);
				switch (name)
				{
				case "goods1":
					TalkingDataManager.MoneyBuyItme("骨头", numStr, numStr * 48, Global.SceneMgr.SceneNameNow + "关");
					break;
				case "goods2":
					TalkingDataManager.MoneyBuyItme("图钉", numStr, numStr * 58, Global.SceneMgr.SceneNameNow + "关");
					break;
				case "goods3":
					TalkingDataManager.MoneyBuyItme("无敌药水", numStr, numStr * 398, Global.SceneMgr.SceneNameNow + "关");
					break;
				case "goods4":
					TalkingDataManager.MoneyBuyItme("箱子", numStr, numStr * 98, Global.SceneMgr.SceneNameNow + "关");
					break;
				case "goods5":
					TalkingDataManager.MoneyBuyItme("花", numStr, numStr * 188, Global.SceneMgr.SceneNameNow + "关");
					break;
				case "goods6":
					TalkingDataManager.MoneyBuyItme("钱", numStr, numStr * 128, Global.SceneMgr.SceneNameNow + "关");
					break;
				case "goods7":
					TalkingDataManager.MoneyBuyItme("伪装", numStr, numStr * 68, Global.SceneMgr.SceneNameNow + "关");
					break;
				case "goods8":
					TalkingDataManager.MoneyBuyItme("毒针", numStr, numStr * 158, Global.SceneMgr.SceneNameNow + "关");
					break;
				}
			}
		}
		
		// Granting reads the big frame's quantity, so it must run before the resets below zero it.
		AddPlayerItemNum();
		
		// Deducts the confirmed total. OnDeal checked CanDelMoney against the same costLabel value
		// before this runs.
		Global.DataMgr.IM.DelMoney(int.Parse(costLabel.text));

		// Advances the stored speed stage a → s → d, then refreshes the speed frame to show the
		// next stage. At "d" the stage stays and the "best" badge is shown.
		if(selected_item == "speed")
		{
			if(PlayerPrefs.GetString("asd")== "a")
			{
				PlayerPrefs.SetString("asd","s");
			}
			else if(PlayerPrefs.GetString("asd")== "s")
			{
				PlayerPrefs.SetString("asd","d");
			}
			
			
			
			if(PlayerPrefs.GetString("asd") == "a")
			{
				Change("speed", 199.ToString(), CConstString.Shop_SpeedLv2Info, "");
				BigGoodsFrame.transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level2";
				GoodsArray[2].transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level2";
			}
			else if(PlayerPrefs.GetString("asd") == "s")
			{
				Change("speed", 499.ToString(), CConstString.Shop_SpeedLv3Info, "");
				BigGoodsFrame.transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level3";
				GoodsArray[2].transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level3";
			}
			else if(PlayerPrefs.GetString("asd") == "d")
			{
				Change("speed", 0.ToString(), CConstString.Shop_SpeedLv3Info, "");
				BigGoodsFrame.transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level3";
				GoodsArray[2].transform.FindChild("bg").transform.FindChild("level").GetComponent<UISprite>().spriteName = "level3";
				BigGoodsFrame.transform.FindChild("best").gameObject.SetActive(true);
				GoodsArray[2].transform.FindChild("best").gameObject.SetActive(true);
			}
		}
		
		// Refreshes the balance after the deduction.
		haveMoney.text = Global.DataMgr.IM.MoneyValue.ToString();
		
		//init cost
		costLabel.text = "0";
		//init sprite
		foreach (UISprite it in GoodsArray)
		{
			it.transform.FindChild("yes").gameObject.SetActive(false);
		}
		//set num
		foreach (UISprite it in GoodsArray)
		{
			it.transform.FindChild("num").GetComponent<UILabel>().text = "0";
		}
		
		BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(false);
		BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = "0";
		// Reselects the centred item so the frame shows quantity 1 and its unit price again.
		Check ();
	}
	/// <summary>
	/// Refreshes the balance label if it has been assigned; public so other code can update the
	/// shown amount.
	/// </summary>
	public void AddShowMoney()
	{
		if (haveMoney != null) {
			haveMoney.text = Global.DataMgr.IM.MoneyValue.ToString();
		}
	}
	/// <summary>
	/// Offers a bonus tip whose confirm handler, DefaultMoney, adds 500 to the balance.
	/// </summary>
	public void FirstNotice()
	{
		Global.TipsFormMgr.OpenForm (this.gameObject, "恭喜您獲得500金幣", false, CConstString.Shop_Ensure, "DefaultMoney", "取消", "OnClickNo");
	}
	void DefaultMoney()
	{
		Global.DataMgr.IM.AddMoney(500);
		AddShowMoney ();
	}
	/// <summary>
	/// Walkthrough state machine. Each case highlights a control with CarveInfo shapes and calls
	/// ShowDialog with the id of another case of this switch; following those ids, the steps run 1,
	/// 2, 3, 8, 4, 5, 6, 7.
	/// </summary>
	public void OnClickDialogReturn(byte id)
	{
		switch (id) {
		// Step 1 marks the walkthrough active, enables the form collider and moves straight on to
		// step 2.
		case 1://1-2
			isGuide = true; 
			formCollider.enabled = true;
			OnClickDialogReturn(2);
			break;
		case 2://shopform ownmoney
			// Step 2 highlights the balance with a 240 by 62 rectangle.
			List<CarveInfo> carveInfoList2 = new List<CarveInfo>();
			CarveInfo carve2 = new CarveInfo();
			carve2.carveType = CarveFigureType.Rectangle;
			carve2.widthOrRadius = 240;
			carve2.height = 62;
			carve2.position = ownMoney.transform.position;
			carve2.id = 22;
			carveInfoList2.Add(carve2);
			
			Global.NewbinGuideMgr.dialog.isTexture2 = true;
			
			Global.NewbinGuideMgr.ShowDialog(this.gameObject,"一分钱没有怎么行，这些钱拿去，快去买个道具吧!",3,DialogType.LeftUp,true,true,carveInfoList2);
			// Enlarges the dialog's collider at index 2 to 850 by 500.
			Global.NewbinGuideMgr.dialog.collider2D[2].size = new Vector2(850,500);
			break;
		// Step 3 highlights GuideNext with a circle of radius 40.
		case 3://shopForm Next
			List<CarveInfo> carveInfoList3 = new List<CarveInfo>();
			CarveInfo carve3 = new CarveInfo();
			carve3.carveType = CarveFigureType.Circle;
			carve3.widthOrRadius = 40;
			carve3.height = 40;
			carve3.position = GuideNext.transform.position;
			carve3.id = 5;
			carveInfoList3.Add(carve3);
			
			Global.NewbinGuideMgr.dialog.isTexture2 = true;
			
			Global.NewbinGuideMgr.ShowDialog(this.gameObject,"切换到新工具看看吧",8,DialogType.MiddleDown,true,true,carveInfoList3);
			break;
		case 4://shopForm goodInfo
			// Step 4 resizes and recentres the dialog collider at index 5 and closes the hand
			// hint. It opens the item info view, clearing isGuide briefly because OnClicGoodsBall
			// returns while it is set.
			Global.NewbinGuideMgr.dialog.collider2D[5].size = new Vector2(820,480);
			Global.NewbinGuideMgr.dialog.collider2D[5].transform.localPosition = new Vector3(0,0,-0.3f);
			Global.NewbinGuideMgr.dialog.handsClick.Close();
			isGuide = false;
			OnClicGoodsBall();
			isGuide = true;
			List<CarveInfo> carveInfoList4 = new List<CarveInfo>();
			CarveInfo carve4 = new CarveInfo();
			carve4.carveType = CarveFigureType.Circle;
			carve4.widthOrRadius = 30;
			carve4.height = 30;
			carve4.position = buyAdd.transform.position;
			carve4.id = 6;
			carveInfoList4.Add(carve4);
			// A second CarveInfo is created for the rectangle so the first shape already in the
			// list is not overwritten.
			carve4 = new CarveInfo();
			carve4.carveType = CarveFigureType.Rectangle;
			carve4.widthOrRadius = 210;
			carve4.height = 160;
			carve4.position = goodInfo2.transform.position;
			carveInfoList4.Add(carve4);
			
			Global.NewbinGuideMgr.dialog.isTexture2 = true;
			
			Global.NewbinGuideMgr.ShowDialog(this.gameObject,"购买一个吧。",5,DialogType.MiddleDown,true,true,carveInfoList4);
			break;
		case 5://judge buftipform ok 
			// Step 5 adds one to the quantity the same way a tap would, with isGuide cleared
			// around the calls. It then highlights the deal button and sets isGuideBuy for step 6.
			Global.NewbinGuideMgr.dialog.collider2D[0].size = new Vector2(820,480);
			Global.NewbinGuideMgr.dialog.collider2D[0].transform.localPosition = new Vector3(0,0,-0.3f);
			Global.NewbinGuideMgr.dialog.handsClick.Close();
			isGuide = false;
			OnClickAddBtn();
			OnReleasedAddBtn();
			isGuide = true;

			List<CarveInfo> carveInfoList5 = new List<CarveInfo>();
			CarveInfo carve5 = new CarveInfo();
			carve5.carveType = CarveFigureType.Rectangle;
			carve5.widthOrRadius = 150;
			carve5.height = 50;
			carve5.position = btnOK.transform.position;
			carve5.id = 5;
			carveInfoList5.Add(carve5);
			carve5 = new CarveInfo();
			carve5.carveType = CarveFigureType.Rectangle;
			carve5.widthOrRadius = 450;
			carve5.height = 60;
			carve5.position = goodBuy.transform.position;
			carveInfoList5.Add(carve5);
			
			Global.NewbinGuideMgr.dialog.isTexture2 = true;
			
			Global.NewbinGuideMgr.ShowDialog(this.gameObject,"手指点击成交按钮。",6,DialogType.LeftUp,true,true,carveInfoList5);
			// Makes the next OnDeal buy directly without the confirmation dialog.
			isGuideBuy = true;
			break;
		case 6://ok guide finished
			// Step 6 performs the deal while isGuideBuy is still set, so EnsureBugItem runs at
			// once if the balance suffices, and then clears the flag.
			Global.NewbinGuideMgr.dialog.collider2D[2].size = new Vector2(820,480);
			Global.NewbinGuideMgr.dialog.collider2D[2].transform.localPosition = new Vector3(0,0,-0.3f);
			Global.NewbinGuideMgr.dialog.handsClick.Close();

			// Still subject to the CanDelMoney check in OnDeal.
			OnDeal() ;
			isGuideBuy = false ;
			Global.NewbinGuideMgr.dialog.isTexture2 = true;
			
			Global.NewbinGuideMgr.ShowDialog(this.gameObject,"现在道具到手了咱们回去吧!以后在闯关前先准备好道具!",7,DialogType.LeftUp,true,true,null);
			break;
		case 7://first guide finished				
			// Step 7 ends the walkthrough, closes the shop and opens the goods form with "2-1".
			formCollider.enabled = false;
			isGuide = false;
			Global.ShopFormMgr.CloseForm();
			Global.GoodsFormMgr.OpenForm("2-1",true);
			break;
		case 8:
			// Step 8 simulates a right-arrow tap. CountTime stays below 50, so the strip moves one
			// slot and Check selects the next item before the info button is highlighted.
			OnClickRightBtn(); 
			OnReleaseRightBtn();
			List<CarveInfo> carveInfoList8 = new List<CarveInfo>();
			CarveInfo carve8 = new CarveInfo();
			carve8.carveType = CarveFigureType.Circle;
			carve8.widthOrRadius = 30;
			carve8.height = 30;
			carve8.position = goodInfo.transform.position;
			carve8.id = 5;
			carveInfoList8.Add(carve8);
			carve8 = new CarveInfo();
			carve8.carveType = CarveFigureType.Rectangle;
			carve8.widthOrRadius = 210;
			carve8.height = 160;
			carve8.position = goodInfo2.transform.position;
			carveInfoList8.Add(carve8);
			
			Global.NewbinGuideMgr.dialog.isTexture2 = true;
			
			Global.NewbinGuideMgr.ShowDialog(this.gameObject,"看看它是干什么的吧！",4,DialogType.MiddleDown,true,true,carveInfoList8);
			break;
		}
	}

	/// <summary>
	/// One gift entry: g_name matches the icon sprite name ("box1" to "box4") used in the slot
	/// display and in OK, and g_num is the coin count shown in the slot.
	/// </summary>
	public class GiftInfo{
		public string g_name;
		public string g_info;
		public int g_num;
		public GiftInfo(string name,string info,int num)
		{
			g_name = name;
			g_info = info;
			g_num = num;
		}
	}
}
