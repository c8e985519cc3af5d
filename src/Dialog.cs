/*
 * Shows one guide dialog panel at a time and types its text out, one visible character per two
 * timer ticks, with a trailing "|" cursor. ShowDialog picks the panel by DialogType; for a
 * non-null carve list, the first entry's id adds one extra: a pointing hand, a hole cut into the
 * dim texture, or a tool card. ShowLabel runs on a repeating 0.07 s invoke until the text is done.
 * Presses arrive through DialogMessager at M_OnPressDown: one during typing shows the full text,
 * and a later one hides the panels and sends OnClickDialogReturn with the dialog id.
 */
using UnityEngine;
using System.Collections.Generic;

public  class Dialog : MonoBehaviour {
	public UILabel ToolsName;
	public UISprite ToolsSprite;
	public UILabel norName;
	public UISprite norSprite;
	public HandsToPos handsto;
	public HandsClick handsClick;
	public UISprite HideSp;
	public GameObject[] DialogItem;
	public UILabel[] label;
	public BoxCollider2D[] collider2D;
	public UITexture[] background;
	public UITexture[] texture;
	public Texture2D texture2DTemp,texture2DTemp2;
	[HideInInspector]
	public bool isTexture2;

	private GameObject messageObj;
	private byte ID;
	private string content = string.Empty;
	private int labelLength;
	private DialogType dialogType;
	private CarveFigureType carveType;
	private int count;
	private bool m_isHaveMethord;
	private bool isTvGuide;
	private bool isThrowMoney;

	/// <summary>
	/// label, collider2D, background and texture run parallel to DialogItem, indexed by (int)type -
	/// 1, so each must be at least as long as DialogItem. CancelInvoke first stops a previous
	/// dialog that is still typing.
	/// </summary>
	public void ShowDialog(GameObject receiver,string text,byte id,DialogType type,bool isHaveBackground,bool isHaveMethord,List<CarveInfo> list){
		CancelInvoke("ShowLabel");
		Global.NewbinGuideMgr.isOpenGuideDialog = true;
		HideSp.gameObject.SetActive(false);
		ID = id;
		messageObj = receiver;
		m_isHaveMethord = isHaveMethord;
		count = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i].ToString() == "[")
            {
                count++;
            }
        }
        // Each pair of '[' is taken as an 8-character colour tag plus a 3-character "[-]". For
        // example, "[ff0000]Hi[-]" has length 13 and two '[', so 13 - 2 / 2 * 11 = 2 visible
        // characters.
        labelLength = text.Length - count / 2 * 11;
		content = text;
		dialogType = type;


		for (int i = 0 ; i < DialogItem.Length; i++) {
			DialogItem[i].SetActive(false);
			if(label[i] != null)
				label[i].text = string.Empty;
			if(collider2D[i] != null)
			collider2D[i].enabled = isHaveMethord;
		}


		DialogItem[((int)type - 1)].SetActive(true);
		if (list == null) {
			background [((int)type - 1)].gameObject.SetActive (isHaveBackground);
			texture [((int)type - 1)].gameObject.SetActive (false);
		}else{
            if (list[0].id > 6)
            {
                background[((int)type - 1)].gameObject.SetActive(isHaveBackground);
                texture[((int)type - 1)].gameObject.SetActive(false);
            }
			// Only list[0].id picks the extra; the other entries only add shapes to the cut-out
			// texture. Ids above 6, except 22, keep the plain background, and unlisted ids such as
			// 0 add nothing here.
			switch (list [0].id) {
			case 1:
				HideSp.gameObject.SetActive(true);
				// A main-camera world point, moved 0.4 to the right, is carried through viewport
				// space into the UI camera's world space.
				HideSp.transform.position = UICamera.currentCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(new Vector3(list[0].position.x + 0.4f,list[0].position.y,0f)));
				break;
			case 2:
				Vector3 clickPosition = Vector3.zero;
				if(list[0].isNGUI){
					clickPosition = list[0].position;
				}else{
					clickPosition = UICamera.currentCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(list[0].position));
				}
				// The press area is a square with a side of twice the radius, and it always uses
				// collider2D[7] whatever the panel type.
				collider2D [7].size = new Vector2 (list[0].widthOrRadius*2,list[0].widthOrRadius*2);
				collider2D[7].transform.position = new Vector3(clickPosition.x,clickPosition.y,-0.3f);
				handsClick.transform.position = clickPosition;
				handsClick.transform.localPosition = new Vector3(handsClick.transform.localPosition.x,handsClick.transform.localPosition.y,handsClick.transform.localPosition.z);
				handsClick.Init();
				break;
			case 3:
				handsto.Init();
				break;
			case 4:
				if(list[0].isNGUI){
					handsClick.transform.position = list[0].position;
				}else{
					handsClick.transform.position = UICamera.currentCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(new Vector3(list[0].position.x,list[0].position.y,0f)));
				}
				handsClick.Init();
				break;
			case 5:
				// The press area is twice the width by twice the height, centred on the position,
				// and keeps the collider's own z.
				collider2D [((int)type - 1)].size = new Vector2 (list[0].widthOrRadius*2,list[0].height*2);
				collider2D [((int)type - 1)].transform.position = new Vector3(list[0].position.x,list[0].position.y,(collider2D[((int)type - 1)]).transform.position.z);
				handsClick.transform.position = list[0].position;
				handsClick.Init();
				break;
			case 6:
				collider2D [((int)type - 1)].size = new Vector2 (list[0].widthOrRadius*2,list[0].height*2);
				collider2D [((int)type - 1)].transform.position = new Vector3(list[0].position.x,list[0].position.y,(collider2D[((int)type - 1)]).transform.position.z);
				handsClick.transform.position = list[0].position;
				handsClick.Init();
				break;
			case 7:
				ToolsName.text = "圖釘";
				ToolsSprite.spriteName = "item2";
				ToolsSprite.height = 70;
				ToolsSprite.width = 70;
				break;
			case 8:
				ToolsName.text = "毒针";
				ToolsSprite.spriteName = "item8";
				ToolsSprite.height = 50;
				ToolsSprite.width = 70;
				break;
			case 9:
				ToolsName.text = "花";
				ToolsSprite.spriteName = "item5";
				ToolsSprite.height = 70;
				ToolsSprite.width = 70;
				break;
			case 10:
				ToolsName.text = "偽裝";
				ToolsSprite.spriteName = "item7";
				ToolsSprite.height = 70;
				ToolsSprite.width = 70;
				break;
			case 11:
				ToolsName.text = "隱身藥水";
				ToolsSprite.spriteName = "item3";
				ToolsSprite.height = 60;
				ToolsSprite.width = 70;
				break;
			case 12:
				ToolsName.text = "狗";
				ToolsSprite.spriteName = "npc5";
				ToolsSprite.height = 70;
				ToolsSprite.width = 70;
				break;
			case 13:
				ToolsName.text = "骨頭";
				ToolsSprite.spriteName = "item1";
				ToolsSprite.height = 50;
				ToolsSprite.width = 70;
				break;
			case 14:
				ToolsName.text = "攝像機";
				ToolsSprite.spriteName = "npc6";
				ToolsSprite.height = 50;
				ToolsSprite.width = 70;
				break;
			case 15:
				ToolsName.text = "鑰匙";
				ToolsSprite.spriteName = "key";
				ToolsSprite.height = 70;
				ToolsSprite.width = 70;
				break;
			case 16:
				ToolsName.text = "電視機";
				ToolsSprite.spriteName = "001";
				ToolsSprite.height = 70;
				ToolsSprite.width = 70;
				// The animation is added the first time this id is shown, and switched on again
				// (closing switches it off) each later time.
				if(ToolsSprite.GetComponent<UISpriteAnimation>() == null)
					ToolsSprite.gameObject.AddComponent<UISpriteAnimation>();
				UISpriteAnimation sp = ToolsSprite.GetComponent<UISpriteAnimation>();
				if(sp != null){
					sp.enabled = true;
					sp.framesPerSecond = 15;
					sp.namePrefix = "0";
				}
				// Closing the dialog checks this flag to switch the animation off.
				isTvGuide = true;
				break;
			case 17:
				ToolsName.text = "女人";
				ToolsSprite.spriteName = "npc4";
				ToolsSprite.height = 75;
				ToolsSprite.width = 70;
				break;
			case 18:
				ToolsName.text = "偵察兵";
				ToolsSprite.spriteName = "npc2";
				ToolsSprite.height = 75;
				ToolsSprite.width = 50;
				break;
			case 19:
				ToolsName.text = "機器人";
				ToolsSprite.spriteName = "npc3";
				ToolsSprite.height = 75;
				ToolsSprite.width = 60;
				break;
			case 20:
				ToolsName.text = "大木箱";
				ToolsSprite.spriteName = "box";
				ToolsSprite.height = 70;
				ToolsSprite.width = 70;
				break;
			case 22:
                // Id 22 shows the bobbing arrow instead of the pulsing hand.
                handsClick.tweenPos.transform.position = list[0].position;
                handsClick.Init(false);
				break;
			}
			
			if (list [0].id <= 6 || list[0].id == 22) {
				background [((int)type - 1)].gameObject.SetActive (false);
				// The template becomes a material with holes for every shape in the list.
				// isTexture2 picks the second template for this one call only and is then reset.
				texture [((int)type - 1)].material = Global.NewbinGuideMgr.ChangeAlphaByPixel(isTexture2 ? texture2DTemp2 : texture2DTemp,list);
				isTexture2 = false;
				texture [((int)type - 1)].gameObject.SetActive (true);
				texture [((int)type - 1)].MakePixelPerfect ();
			}
		}
		// pos indexes content, isDouble means a cursor is waiting to be removed, and isShowColor
		// means a colour tag is open.
		pos = 0;
		isDouble = false;
		isShowColor = false;
		// These types type nothing and count as finished at once, so the first press closes the
		// dialog if it has a method.
		if(type == DialogType.None || type == DialogType.MaimForm){
			isOver = true;
			isShowOver = true;
		}
		else{
			isOver = false;
			isShowOver = false;
			// With no visible characters nothing is typed, and isOver stays false, so presses are
			// ignored.
			if(labelLength == 0)
				return;
			InvokeRepeating("ShowLabel",0,0.07f);
		}
    }
	private int pos;
	private bool isDouble;
	private bool isShowOver;
	private bool isShowColor;
	private bool isOver;
	/// <summary>
	/// Tags are copied whole within the same tick. Trace for "[ff0000]Hi[-]": tick 1 gives
	/// "[ff0000]H[-]|", tick 2 "[ff0000]H", tick 3 "[ff0000]Hi[-]|", tick 4 "[ff0000]Hi", and tick
	/// 5 copies "[-]" and stops at pos 13.
	/// </summary>
	void ShowLabel(){
		if(isShowOver)
			return;
		if (isDouble) {
			if(isShowColor){
				// Inside a colour the cursor was added as "[-]|", so four characters come off;
				// otherwise only the "|" does.
				label [((int)dialogType - 1)].text = label [((int)dialogType - 1)].text.Remove (label [((int)dialogType - 1)].text.Length-1);
				label [((int)dialogType - 1)].text = label [((int)dialogType - 1)].text.Remove (label [((int)dialogType - 1)].text.Length-1);
				label [((int)dialogType - 1)].text = label [((int)dialogType - 1)].text.Remove (label [((int)dialogType - 1)].text.Length-1);
				label [((int)dialogType - 1)].text = label [((int)dialogType - 1)].text.Remove (label [((int)dialogType - 1)].text.Length-1);
			}else{
				label [((int)dialogType - 1)].text = label [((int)dialogType - 1)].text.Remove (label [((int)dialogType - 1)].text.Length-1);
			}
			isOver = true;
			isDouble = false;
			// labelLength + count / 2 * 11 is the full text length when the tags pair up.
			if(pos == labelLength + count/2*11){
				isShowOver = true;
				CancelInvoke("ShowLabel");
			}
			return;
		}
        if (pos == labelLength + count / 2 * 11)
        {
            // The text ended with a tag, which takes no step of its own.
            isShowOver = true;
            CancelInvoke("ShowLabel");
            return;
        }
		if(content[pos].ToString() == "["){
			// A ']' two places on marks the 3-character "[-]"; anything else is read as an
			// 8-character tag such as "[ff0000]". The recursive call then handles the next
			// character in the same tick.
			if(content[pos + 2].ToString() != "]"){
				isShowColor = true;
				for (int i = 0; i < 8; i++) {
					label [((int)dialogType - 1)].text += content [pos];
					pos++;
				}
				ShowLabel();
			}else{
				isShowColor = false;
				for (int i = 0; i < 3; i++) {
					label [((int)dialogType - 1)].text += content [pos];
					pos++;
				}
				ShowLabel();
			}
        }
        else
        {
			if(isShowColor){
				// Closing the colour before the cursor lets "[-]|" be removed as one block.
				label [((int)dialogType - 1)].text += content [pos] + "[-]|";
			}else{
				label [((int)dialogType - 1)].text += content [pos] + "|";
			}
            pos++;
            isDouble = true;
        }
    }

    /// <summary>
    /// Presses are ignored until the first character has shown. A press during typing shows the
    /// whole text; after that, a press closes the dialog only when it has a method.
    /// </summary>
    void M_OnPressDown() {
		if(!isOver)
			return;
		if (!isShowOver && !isThrowMoney) {
			isShowOver = true;
			CancelInvoke("ShowLabel");
			label [((int)dialogType - 1)].text = content;
		} else {
            if (!m_isHaveMethord)
                return;
          
			Global.NewbinGuideMgr.isOpenGuideDialog = false;
			if(isTvGuide){
				UISpriteAnimation
				sp = ToolsSprite.GetComponent<UISpriteAnimation>();
				if(sp != null){
					sp.enabled = false;
				}
			}
			for (int i = 0; i < DialogItem.Length; i++) {
				DialogItem[i].SetActive(false);
			}
			messageObj.SendMessage("OnClickDialogReturn",ID);
		}
    }
	
	/// <summary>
	/// Hides every panel without calling the receiver back.
	/// </summary>
	public void CloseDialogForm(){
		Global.NewbinGuideMgr.isOpenGuideDialog = false;
		for (int i = 0; i < DialogItem.Length; i++) {
			DialogItem[i].SetActive(false);
		}
	}
}
