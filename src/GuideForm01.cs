/*
 * Drives the opening guide steps by sending dialogs to the guide manager and reacting to their
 * returns. Init starts a step by id, and each dialog names this object as its receiver, so a
 * closing press comes back to OnClickDialogReturn with the dialog id, which may show the next
 * dialog. The hand tweens loop on their own callbacks while the joystick or scale objects are
 * active. RemoveGuide ends a step, sets its PlayerPrefs flag and destroys the object, whose
 * OnDestroy clears the manager's reference.
 */
using UnityEngine;
using System.Collections.Generic;
public class GuideForm01 : MonoBehaviour {
	public UISprite spBackground;
	public TweenPosition hand;
	public TweenAlpha AlphaHand;
	public Animator AnimHand;
	public GameObject clickPosition;
	public Camera uiCamera;
	public TweenPosition handLeft;
	public TweenPosition handRight;
	public TweenAlpha alphaLeft;
	public TweenAlpha alphaRight;
	public GameObject easyTouchObj;
	public GameObject sceneScale;
	public bool isGuideScale = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Steps 1, 2, 4 and 5 are handled; any other id does nothing.
	/// </summary>
	public void Init(int id){
		switch (id) {
			case 1:
				// Refreshes the main form's layout parts before their positions are read for the
				// shapes below.
				Global.MainFormMgr.mainform.adapt[0].OnEnable();
				Global.MainFormMgr.mainform.adapt[1].OnEnable();
				Global.MainFormMgr.mainform.adapt[2].OnEnable();
				Global.MainFormMgr.mainform.adapt[3].OnEnable();
				Global.MainFormMgr.mainform.adapt[4].OnEnable();
				isGuideScale = true;
				// Joystick point in screen pixels, scaled from an 800-pixel-wide reference on both
				// axes by width: at width 1600 it is (232, 230).
				Vector3 target = new Vector3(116f * Screen.width/800f,115f * Screen.width/800f);
				if(uiCamera == null){
					// Falls back to the camera of the first UICamera found under this object's
					// grandparent.
					uiCamera = transform.parent.parent.GetComponentInChildren<UICamera>().GetComponent<Camera>();
				}
				if(uiCamera != null){
					clickPosition.transform.position = uiCamera.ScreenToWorldPoint(target);
				}
				sceneScale.SetActive(false);
				// Six shapes are cut out around the joystick, tools, speed, pause, hidden bag and
				// timer. Their ids stay 0, so Dialog takes its cut-out texture path.
				List<CarveInfo> list = new List<CarveInfo>();
				CarveInfo info = new CarveInfo();
				info.carveType = CarveFigureType.Circle;
				info.widthOrRadius = 85;
				info.position = clickPosition.transform.position;
				list.Add(info);
				info = new CarveInfo();
				info.carveType = CarveFigureType.Rectangle;
				info.widthOrRadius = 78;
				info.height = 175;
				info.position = Global.MainFormMgr.mainform.GuideTools.transform.position;
				list.Add(info);
				info = new CarveInfo();
				info.carveType = CarveFigureType.Circle;
				info.widthOrRadius = 44;
				info.position = Global.MainFormMgr.mainform.GuideSpeed.transform.position;
				list.Add(info);
				info = new CarveInfo();
				info.carveType = CarveFigureType.Circle;
				info.widthOrRadius = 50;
				info.position = Global.MainFormMgr.mainform.GuidePause.transform.position;
				list.Add(info);
				info = new CarveInfo();
				info.carveType = CarveFigureType.Circle;
				info.widthOrRadius = 38;
				info.position = Global.MainFormMgr.mainform.GuideHidBag.transform.position;
				list.Add(info);
				info = new CarveInfo();
				info.carveType = CarveFigureType.Rectangle;
				info.widthOrRadius = 120;
				info.height = 68;
                info.position = Global.MainFormMgr.mainform.GuideTime.transform.position;
				list.Add(info);
				// A MaimForm dialog with empty text counts as finished at once, so the first press
				// returns id 1.
				Global.NewbinGuideMgr.ShowDialog( gameObject, "",1,DialogType.MaimForm,true,true,list);
				break;
			case 2:
				Global.MainFormMgr.RemoveToolBox(false,false);
				easyTouchObj.SetActive(false);
				sceneScale.SetActive(true);
                Global.MainFormMgr.RemoveToolBox(false, true);
				// isHaveMethord is false, so a press on this dialog never calls back here.
				Global.NewbinGuideMgr.ShowDialog( gameObject, "用两只手试试缩放吧!",1,DialogType.LeftUp,true,false,null);
				Hand2FlyLeft();
				Hand2FlyRight();
				break;
			case 4:
				//npc引导
                Global.NewbinGuideMgr.ShowDialog(gameObject, "性别：男\n能力：恩...没啥特别。快跑吧你还有机会 ", 6, DialogType.NpcNormal, true, true, null);
                // NPCs and the pause flag are stopped 0.12 s later; return id 6 restarts both.
                Invoke("SmallTimeLater", 0.12f);
				break;
			case 5:
				easyTouchObj.SetActive(true);
				sceneScale.SetActive(false);
				// Uses the same width-based scaling as step 1.
				Vector3 joystickTarget = new Vector3(116f * Screen.width/800f,115f * Screen.width/800f);
				if(uiCamera == null){
					uiCamera = transform.parent.parent.GetComponentInChildren<UICamera>().GetComponent<Camera>();
				}
				if(uiCamera != null){
					clickPosition.transform.position = uiCamera.ScreenToWorldPoint(joystickTarget);
				}
				List<CarveInfo> dpList = new List<CarveInfo>();
				CarveInfo dpInfo = new CarveInfo();
				dpInfo.carveType = CarveFigureType.Circle;
				dpInfo.widthOrRadius = 83;
				dpInfo.position = clickPosition.transform.position;
				dpList.Add(dpInfo);
                Global.NewbinGuideMgr.ShowDialog(gameObject, "現在,按住虛擬搖桿 ,前進", 7, DialogType.RightUp, true, false, dpList);
				Global.EasyTouchFormMgr.OpenForm(false,false);
				Global.NewbinGuideMgr.TreauresGuide.isEasyTouch = true;
				// Starts the hand loop, which runs only while easyTouchObj is active.
				HandFly();
				break;
		}
	}

	void SmallTimeLater(){
		Global.NpcMgr.SetAllNpcStop(true);
		Pause.isStop = true;
	}

	/// <summary>
	/// Chain of returns: 1 shows dialog 4, 2 shows 3, 3 shows 4, and 4 starts the scale hint as
	/// dialog 5. 6 resumes play, and 7 closes the dialog and destroys this guide.
	/// </summary>
	public void OnClickDialogReturn(byte id){
		switch (id) {
		case 1:
			Global.EasyTouchFormMgr.CloseNewjoystick();
			Global.MainFormMgr.mainform.PauseBtn.SetActive(false);
			Global.MainFormMgr.mainform.hidObj.SetActive(false);
			Global.MainFormMgr.mainform.toolsBags.SetActive(false);
			Global.MainFormMgr.mainform.addSpeedBtn.SetActive(false);
			Global.NewbinGuideMgr.ShowDialog(gameObject, "唔, 大俠,先學最基本的吧",4,DialogType.RightUp,true,true,null);
			break;
		case 2:
			Global.NewbinGuideMgr.ShowDialog(gameObject, "我就大发慈悲来帮帮你好了!",3,DialogType.RightUp,true,true,null);
			break;
		case 3:
			Global.NewbinGuideMgr.ShowDialog(gameObject, "好好跟着我练习下吧!",4,DialogType.RightUp,true,true,null);
			break;
		case 4:
			sceneScale.SetActive(true);
			easyTouchObj.SetActive(false);
			Hand2FlyLeft();
			Hand2FlyRight();
			Global.NewbinGuideMgr.ShowDialog(gameObject, "首先,縮放螢幕看看情況。",5,DialogType.RightUp,true,false,null);
			Global.NewbinGuideMgr.isCanScale = true;
			break;
		case 6:
			Global.MainFormMgr.RemoveToolBox(true,true);
            Pause.isStop = false;
			Global.NpcMgr.SetAllNpcStop(false);
			Global.EasyTouchFormMgr.OpenForm(false,false);
			break;
		case 7:
			Global.MainFormMgr.RemoveToolBox(false,true);
			Global.NewbinGuideMgr.CloseDialog();
			Destroy(gameObject);
			break;
	    }
    }
	/// <summary>
	/// Loop: a 1 s move, then a 0.5 s fade that starts 0.7 s in, then HandOver2 calls this again,
	/// which resets alpha to 1. The loop stops once easyTouchObj is inactive.
	/// </summary>
	private void HandFly(){
		if(!easyTouchObj.activeSelf)
			return;
		hand.GetComponent<UISprite>().alpha = 1;
		// Begin returns the tweener it restarts on that object, so the field is reassigned to it.
		hand = UITweener.Begin<TweenPosition>(hand.gameObject,1f);
		hand.duration = 1f;
        hand.ignoreStop = true;
		hand.Play();
		Invoke("HandOver",0.7f);
	}
	void HandOver(){
		AlphaHand = UITweener.Begin<TweenAlpha>(AlphaHand.gameObject,0.5f);
		AlphaHand.duration = 0.5f;
        AlphaHand.eventReceiver = gameObject;
		AlphaHand.callWhenFinished = "HandOver2";
        AlphaHand.ignoreStop = true;
		AlphaHand.Play();
	}
	void HandOver2(){
		HandFly();
	}

	/// <summary>
	/// The two hands move together. Only the right hand schedules Hand2Over, which fades both and
	/// restarts them 0.4 s after the fade ends.
	/// </summary>
	private void Hand2FlyLeft(){
		if(!sceneScale.activeSelf)
			return;
		handLeft.GetComponent<UISprite>().alpha = 1;
		handLeft = UITweener.Begin<TweenPosition>(handLeft.gameObject,1f);
		handLeft.duration = 1f;
        handLeft.ignoreStop = true;
		handLeft.Play();
	}
	private void Hand2FlyRight(){
		if(!sceneScale.activeSelf)
			return;
		handRight.GetComponent<UISprite>().alpha = 1;
		handRight = UITweener.Begin<TweenPosition>(handRight.gameObject,1f);
		handRight.duration = 1f;
		handRight.ignoreStop = true;
        handRight.Play();
		Invoke("Hand2Over",0.7f);
	}
	void Hand2Over(){
		alphaLeft = UITweener.Begin<TweenAlpha>(alphaLeft.gameObject,0.5f);
		alphaLeft.duration = 0.5f;
		alphaLeft.ignoreStop = true;
		alphaLeft.Play();
		alphaRight = UITweener.Begin<TweenAlpha>(alphaRight.gameObject,0.5f);
		alphaRight.duration = 0.5f;
        alphaRight.eventReceiver = gameObject;
		alphaRight.callWhenFinished = "Hand2Over2";
        alphaRight.ignoreStop = true;
		alphaRight.Play();
	}
	void Hand2Over2(){
		Invoke("Hand2Over2Later", 0.4f);
	}
	void Hand2Over2Later(){
		Hand2FlyLeft();
		Hand2FlyRight();
	}
	/// <summary>
	/// Steps 1 and 2 set their PlayerPrefs flag to 1 and destroy this object; step 4 does nothing.
	/// </summary>
	public void RemoveGuide(int id){
		switch (id) {
		case 1:
			easyTouchObj.SetActive(false);
			Global.MainFormMgr.RemoveToolBox(false,false);
			Global.NewbinGuideMgr.CloseDialog();
			PlayerPrefs.SetInt("Guide1",1);
			Destroy(gameObject);
			break;
		case 2:
			sceneScale.SetActive(false);
			Global.MainFormMgr.RemoveToolBox(true,true);
			MapScale refreshScale = Camera.main.GetComponent<MapScale>();
			Global.NewbinGuideMgr.CloseDialog();
			PlayerPrefs.SetInt("Guide2",1);
			Destroy(gameObject);
			break;
        case 4:
            break;
		}
	}
	/// <summary>
	/// Clears the manager's reference to this form once it is destroyed.
	/// </summary>
	void OnDestroy(){
		Global.NewbinGuideMgr.guideForm01 = null;
	}
}
