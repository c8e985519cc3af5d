/*
 * Runs the treasure-level tutorial as a chain of dialogs that each pass a byte id to the shared
 * guide manager. OnClickDialogReturn switches on those same ids to start the next step. Its cases
 * move the role, toggle the joystick and tool box, make road signs flash, and build CarveInfo
 * targets that the dialog highlights. Some steps continue through methods called by name: Invoke,
 * and the callback string given to MoveToPosition. Renaming ArrivalNpc, ArrivalSafe, PickUpReturn,
 * RuntoSafe, showAddSpeed, ChooseMoney or MissDialog breaks the chain. The public flags record
 * which steps have been reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureGuide : MonoBehaviour {
	public PolygonCollider2D HideTreasure2D;
	public GameObject RoadSignObj;
	public RoadSignItem[] SignItem;
	public GameObject RoadSignBackObj;
	public RoadSignItem[] SignBackItem;
	public TreasureItem[] treasureItem;
	public GameObject HidePosition;
	public GameObject HidePos;
	public GameObject TreasurePosition;
	public GameObject BaoxiangPosition;
	public GameObject BaowuPosition;

	[HideInInspector]
	public bool isFirstGuide;
	[HideInInspector]
	public bool isFirstHide;
	[HideInInspector]
	public bool isThrowMoney;
	[HideInInspector]
	public bool isThrowMoney2;
	[HideInInspector]
	public bool isPickUpBack;
	[HideInInspector]
	public bool isEasyTouch;
	[HideInInspector]
	public bool isToolBoxAnother;
	[HideInInspector]
	public bool isChooseAnother;
	[HideInInspector]
	public bool isOpenToolsBox;

	public GameObject ClickTreasureObj;
	/// <summary>
	/// This is set only by step 17 and cleared after a successful throw, so step 18 acts once per
	/// arming.
	/// </summary>
	private bool isCanThrow;
	// Use this for initialization
	void Start () {
		isFirstGuide = true;
		// Registers this instance with the manager, so code holding only the manager can reach the
		// tutorial.
		Global.NewbinGuideMgr.TreauresGuide = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenForm()
	{
		isFirstHide = true;
		HidePos.SetActive (false);
		// The hidden-treasure spot gets a 50-unit hole, and the collider on the hidden treasure is
		// enabled for the click.
		List<CarveInfo> list = new List<CarveInfo> ();
		CarveInfo c = new CarveInfo ();
		c.carveType = CarveFigureType.Circle;
		c.widthOrRadius = 50;
		c.id = 4;					
		c.position = HidePosition.transform.position;
		c.isNGUI = false;				
		list.Add (c);
		Global.NewbinGuideMgr.ShowDialog (gameObject, "隱藏寶物~好東西當然要拿走~", 1, DialogType.MiddleDown, true, false, list);
		HideTreasure2D.enabled = true;	
		Global.MainFormMgr.RemoveToolBox (false, false);
	}
	public void RemoveTreasureGuide()
	{
		Global.NewbinGuideMgr.dialog.handsClick.Close ();
		// A 0.1 s delay separates the hand close from the next dialog.
		Invoke ("ShowDialogForHideOver", 0.1f);
	}

	void ShowDialogForHideOver()
	{
		Global.NewbinGuideMgr.ShowDialog(gameObject,"拿了隱藏寶物;還有最終目標哦;找找看!",4, DialogType.MiddleDown ,true,true, null);

	}

	private void OpenRoadSign()
	{
		RoadSignObj.SetActive (true);
		for (int i = 0; i < SignItem.Length; i++) {
			SignItem[i].Init();		
		}
	}

	/// <summary>
	/// 第一个宝箱，开启点击指引
	/// </summary>
	public void OpenClickValuedBox()
	{
		// The role is stopped and made to stand, and the road-sign flashing is cancelled before
		// the chest is highlighted.
		Global.RoleMgr.RoleModel.rigidbody2D.velocity = Vector2.zero;
		Global.RoleMgr.roleControl.roleAnim.Play ("role_stand");
		for (int i = 0; i < SignItem.Length; i++) {
			SignItem [i].RemoveFlash ();
		}
		Global.EasyTouchFormMgr.CloseNewjoystick ();
		Global.MainFormMgr.RemoveToolBox (false, false);
		RoadSignObj.SetActive (false);
		List<CarveInfo> list = new List<CarveInfo> ();
		CarveInfo c = new CarveInfo ();
		c.carveType = CarveFigureType.Circle;
		c.widthOrRadius = 50;
		c.id = 4;					
		c.position = TreasurePosition.transform.position;
		c.isNGUI = false;					
		list.Add (c);
		Global.NewbinGuideMgr.ShowDialog (gameObject, "這就是最終目標了,打開它!", 155, DialogType.MiddleDown, true, false, list);
	}

	public void RemoveClickValueBox()
	{
		List<CarveInfo> list = new List<CarveInfo> ();
		CarveInfo c = new CarveInfo ();
		c.carveType = CarveFigureType.Circle;
		c.widthOrRadius = 35;
		// There are two NGUI targets, radius 35 and 30. Only the first sets an id.
		c.position = Global.StealMgr.stealForm.GuideQishiPosition.transform.position;
		c.isNGUI = true;
		c.id = 3;					
		list.Add (c);
		
		c = new CarveInfo ();
		c.carveType = CarveFigureType.Circle;
		c.widthOrRadius = 30;
		c.position = Global.StealMgr.stealForm.GuideZhongdianPosition.transform.position;
		c.isNGUI = true;					
		list.Add (c);

		// The hand path is rebuilt from the local positions of GuidePositionItem, in array order.
		Global.NewbinGuideMgr.dialog.handsto.position = new List<Vector3> ();
		for (int i = 0; i < Global.StealMgr.stealForm.GuidePositionItem.Length; i++) {
			Global.NewbinGuideMgr.dialog.handsto.position.Add(Global.StealMgr.stealForm.GuidePositionItem[i].transform.localPosition);
		}
		Global.NewbinGuideMgr.ShowDialog (gameObject, "小心的移出來;別碰到邊緣;注意時間", 15, DialogType.LeftUp, true, true, list);
	}
	
	public void OpenTreasureFoBack()
	{
		List<CarveInfo> list = new List<CarveInfo> ();
		CarveInfo c = new CarveInfo ();
		c.carveType = CarveFigureType.Circle;
		c.widthOrRadius = 40;
		c.id = 4;					
		c.position = BaowuPosition.transform.position;
		c.isNGUI = false;					
		list.Add (c);
		Global.NewbinGuideMgr.ShowDialog (gameObject, "点WOW!成功了!赶快收好~", 15, DialogType.LeftUp, true, false, list);
	}

	public void OpenRoadSignBack()
	{
		Global.NewbinGuideMgr.dialog.handsClick.Close ();
		Global.NewbinGuideMgr.ShowDialog(gameObject,"完成任務;緊酸….",2, DialogType.MiddleDown ,true,true, null);
	}
	public void OnClickDialogReturn(byte id)
	{
		switch (id) {
		// Dialog 1 leads to dialog 3. Case 3 then opens the joystick and starts the road signs.
		case 1:		
			Global.NewbinGuideMgr.ShowDialog(gameObject,"场景内还有3个宝物没拿到哦!",3, DialogType.MiddleDown ,true,true, null);
			break;		
		case 2:		
			Global.EasyTouchFormMgr.OpenForm(false, false);
			RoadSignBackObj.SetActive (true);
			for (int k = 0; k < SignBackItem.Length; k++) {
				SignBackItem [k].Init ();	
			}

			Global.MainFormMgr.RemoveToolBox (true, true);
			break;		
		case 3:			
			Global.EasyTouchFormMgr.OpenNewjoystick();
			Global.MainFormMgr.RemoveToolBox (false, true);
			OpenRoadSign();
			break;
		// Dialogs 4 to 8 chain: highlight the treasure, show the NPC, show the enemy card, then
		// walk the role toward grid (7,6).
		case 4:
			List<CarveInfo> list = new List<CarveInfo> ();
			CarveInfo c = new CarveInfo ();
			c.carveType = CarveFigureType.Circle;
			c.widthOrRadius = 50;					
			c.position = TreasurePosition.transform.position;
			c.isNGUI = false;	
			c.id = 1;
			list.Add (c);
			Global.NewbinGuideMgr.ShowDialog(gameObject,"沒錯,那彩色物品就是我們挑戰的目標.不過…",5,DialogType.MiddleDown ,true,true, list);
			break;
		case 5:
			Global.NpcMgr.npcControl[0].MakeNPCAppear(true, true);
			List<CarveInfo> npcList = new List<CarveInfo> ();
			CarveInfo npcCarve = new CarveInfo ();
			npcCarve.carveType = CarveFigureType.Circle;
			npcCarve.widthOrRadius = 50;					
			npcCarve.position = Global.NpcMgr.npcControl[0].transform.position;
			npcCarve.isNGUI = false;					
			npcList.Add (npcCarve);
			Global.NewbinGuideMgr.ShowDialog(gameObject,"在那,等等!有人擋路了!",6,DialogType.MiddleDown ,true,true, npcList);
			break;
		case 6:
			Global.NewbinGuideMgr.ShowDialog(gameObject,"性別：男\n速度：壹般\n視野範圍：近\n能力：无\n方法：跑，或者使用道具來躲開他",7,DialogType.NpcNormal ,true,true, null);
			// These text and sprite settings are applied after ShowDialog. If the dialog prefab is
			// still loading, ShowDialog only buffers its arguments, and the dialog field is still
			// null here.
			Global.NewbinGuideMgr.dialog.norName.text = "普通敵人";
			Global.NewbinGuideMgr.dialog.norSprite.spriteName = "nor";
			Global.NewbinGuideMgr.dialog.norSprite.height = 120;
			Global.NewbinGuideMgr.dialog.norSprite.width = 98;
			break;
		case 7:
			Global.NewbinGuideMgr.ShowDialog(gameObject,"讓我們幹掉…..呃, 引開他!",8,DialogType.RightUp ,true,true, null);
			break;
		case 8:
			Global.EasyTouchFormMgr.CloseNewjoystick();
			// The joystick closes before the scripted move, and ArrivalNpc fires on arrival.
			Global.RoleMgr.roleControl.MoveToPosition(gameObject,new Vector2(7,6),"ArrivalNpc");
			break;
		case 9:
			// This restores the third collider to a full 800x480 at z -0.36, undoing the 90x90 box
			// set through ChooseToolsGuide in ArrivalNpc. Tool 0 is then used, and the role runs
			// to (11,10) after 0.5 s.
			Global.NewbinGuideMgr.dialog.collider2D[2].size = new Vector2(800,480);
			Global.NewbinGuideMgr.dialog.collider2D[2].transform.localPosition = new Vector3(0,0,-0.36f);
			Global.NewbinGuideMgr.dialog.handsClick.Close();
			Global.MainFormMgr.mainform.UseTools(0);
			Invoke("RuntoSafe",0.5f);
			break;
		case 19:
			Global.NewbinGuideMgr.dialog.handsClick.Close();
			Global.EasyTouchFormMgr.OpenNewjoystick();
			break;
		case 10:		
			
			// The grid cell (8,7) is highlighted with radius 40, and the tool box is removed.
			Global.NewbinGuideMgr.dialog.handsClick.Close();
			List<CarveInfo> spotList = new List<CarveInfo> ();
			CarveInfo spotCarve = new CarveInfo ();
			spotCarve.carveType = CarveFigureType.Circle;
			spotCarve.widthOrRadius = 40;					
			spotCarve.position = Global.CNPCMgr.GridToCoordinateXY(new Vector2(8,7));
			spotCarve.isNGUI = false;					
			spotList.Add (spotCarve);
			Global.NewbinGuideMgr.ShowDialog(gameObject,"不行,太远了,敌人看不到!",11,DialogType.RightUp ,true,true, spotList);
			Global.MainFormMgr.RemoveToolBox (false, false);
			break;
		case 11:
			Global.NewbinGuideMgr.CloseDialog();
			Global.RoleMgr.roleControl.MoveToPosition(gameObject,new Vector2(7.8f,7),"PickUpReturn");
			break;
		case 12:
			List<CarveInfo> toolsList = new List<CarveInfo> ();
			CarveInfo toolsCarve = new CarveInfo ();
			toolsCarve.carveType = CarveFigureType.Circle;
			toolsCarve.widthOrRadius = 50;		
			toolsCarve.id = 4;					
			toolsCarve.position = Global.MainFormMgr.mainform.GuideTools.transform.position;
			toolsList.Add (toolsCarve);
			// Dialog id 144 has no case here, so the flow continues through isToolBoxAnother. The
			// main-form collider is moved to z -0.52.
			Global.NewbinGuideMgr.ShowDialog(gameObject,"再尝试一次好了!",144,DialogType.LeftUp ,true,false, toolsList);
			isToolBoxAnother = true;
			Global.MainFormMgr.RemoveToolBox(true, false);
			Global.MainFormMgr.mainform.boxCollider.enabled = true;
			Global.MainFormMgr.mainform.boxCollider.transform.localPosition = new Vector3(0,0,-0.52f);
			Global.EasyTouchFormMgr.CloseForm();
			break;
		case 13:
			// Re-enables the main-form collider and tool-box colliders 1 to 3, which step 16
			// disables. The dialog is closed after 2.3 s by MissDialog.
			Global.NewbinGuideMgr.dialog.handsClick.Close();
			Global.MainFormMgr.mainform.boxCollider.enabled = true;
			Global.MainFormMgr.mainform.toolsBoxCollider[1].enabled = true;
			Global.MainFormMgr.mainform.toolsBoxCollider[2].enabled = true;
			Global.MainFormMgr.mainform.toolsBoxCollider[3].enabled = true;
			Global.EasyTouchFormMgr.OpenForm(false, false);
			OpenRoadSign();

			Global.NewbinGuideMgr.ShowDialog(gameObject,"干的漂亮!趁现在,快跑!",144,DialogType.RightUp ,false,false, null);
			Invoke("MissDialog",2.3f);

			Global.MainFormMgr.mainform.boxCollider.enabled = true;
			break;
		case 14:		
			break;
		case 15:
			Global.NewbinGuideMgr.CloseDialog();
			Global.NewbinGuideMgr.dialog.handsto.CloseHands();
			break;
		case 16:
			Global.MainFormMgr.mainform.boxCollider.enabled = false;
			Global.MainFormMgr.mainform.toolsBoxCollider[1].enabled = false;
			Global.MainFormMgr.mainform.toolsBoxCollider[2].enabled = false;
			Global.MainFormMgr.mainform.toolsBoxCollider[3].enabled = false;

			Global.NewbinGuideMgr.CloseDialog();
			// A 0.21 s delay separates closing the dialog from ChooseMoney, which shows dialog 155
			// and sets isChooseAnother.
			Invoke("ChooseMoney",0.21f);
			break;
		case 17:
			Global.NewbinGuideMgr.dialog.handsClick.Close();
			List<CarveInfo> throwList = new List<CarveInfo> ();
			CarveInfo throwCarve = new CarveInfo ();
			throwCarve.carveType = CarveFigureType.Circle;
			throwCarve.widthOrRadius = 33;					
			throwCarve.position = Global.CNPCMgr.GridToCoordinateXY(new Vector2(9.2f,5.2f)); 
			throwCarve.isNGUI = false;
			throwCarve.id = 2;
			throwList.Add (throwCarve);
			// ThrowMoney dialog 18 marks the throw cell (9.2,5.2). Main.isGuide stays true until
			// step 18 runs.
			Global.NewbinGuideMgr.ShowDialog(gameObject,"再试试,这次扔到视线里吧!",18,DialogType.ThrowMoney ,true,true, throwList);
			Camera.main.GetComponent<Main>().isGuide = true;
			isCanThrow = true;
			break;
		case 18:
			if (!isCanThrow)
			{
				return;
			}
			// All colliders at the throw cell are checked, and the first one tagged Floor is used.
			Collider2D[] colliders = Physics2D.OverlapPointAll(new Vector2(Global.CNPCMgr.GridToCoordinateXY(new Vector2(9.2f,5.2f)).x, Global.CNPCMgr.GridToCoordinateXY(new Vector2(9.2f,5.2f)).y));
			for (int n = 0; n < colliders.Length; n++) {
				if(colliders[n].transform.CompareTag("Floor"))
				{
					// Clears useMoney on every entry of the floor's list, marks this floor, and
					// drops a money3 tool at the cell.
					Floor floor = colliders[n].transform.GetComponent<FloorMessager>().target.GetComponent<Floor>();
					int count = floor.floor.Count;
					for (int j = 0; j < count; ++j) {
						floor.floor[j].useMoney = false;
					}
					floor.useMoney = true;
					ToolInfo info = new ToolInfo ();
					info.toolId = ToolsID.money3;
					floor.FloorOnMouseDown (Global.CNPCMgr.GridToCoordinateXY(new Vector2(9.2f,5.2f)), info);
					isCanThrow = false;
					break;
				}
				
			}
			// This runs whether or not a floor was found, ending guide mode and continuing with
			// step 13.
			Camera.main.GetComponent<Main>().isGuide = false;
			OnClickDialogReturn(13);
			break;
		}
	}

	private void ArrivalNpc()
	{
		// The role stands and the tool bag is shown. Setting ChooseToolsGuide makes the dialog's
		// third collider a 90x90 box over the bag.
		Global.RoleMgr.isCanRoleStand = true;
		Global.RoleMgr.roleControl.roleAnim.Play("role_stand");
		Global.MainFormMgr.RemoveToolBox(true, false);
		Global.MainFormMgr.mainform.toolsBags.SetActive(true);
		
		List<CarveInfo> list = new List<CarveInfo> ();
		CarveInfo c = new CarveInfo ();
		c.carveType = CarveFigureType.Circle;
		c.widthOrRadius = 45;					
		c.position = Global.MainFormMgr.mainform.toolsBags.transform.position;
		c.isNGUI = true;
		c.id = 2;
		list.Add (c);
		Global.NewbinGuideMgr.ChooseToolsGuide = true;
		Global.NewbinGuideMgr.ShowDialog(gameObject,"點擊你的道具扔下吧！",9,DialogType.LeftUp ,true,true, list);
	}
	private void RuntoSafe()
	{
		Global.RoleMgr.roleControl.MoveToPosition(gameObject,new Vector2(11,10),"ArrivalSafe");
	}

	private void ArrivalSafe()
	{
		Global.RoleMgr.isCanRoleStand = true;
		Global.RoleMgr.roleControl.roleAnim.Play("role_stand");
		Global.MainFormMgr.RemoveToolBox(true, false);
		// Unpauses play and starts the NPC walking. The speed button appears 2.5 s later.
		Pause.isStop = false;
		Global.NpcMgr.npcControl[0].mAnimNpc.Play ("Take walk");
		Invoke("showAddSpeed",2.5f);
	}

	private void showAddSpeed()
	{
		Global.MainFormMgr.mainform.addSpeedBtn.SetActive(true);
		List<CarveInfo> list = new List<CarveInfo> ();
		CarveInfo c = new CarveInfo ();
		c.carveType = CarveFigureType.Circle;
		c.widthOrRadius = 45;					
		c.position = Global.MainFormMgr.mainform.addSpeedBtn.transform.position;
		c.isNGUI = true;
		c.id = 2;
		list.Add (c);
		Global.NewbinGuideMgr.ShowDialog(gameObject,"試試加速按鈕，快點去尋找寶物吧！",19,DialogType.LeftUp ,true,true, list);
	}

	private void ChooseMoney()
	{
		// Dialog id 155 has no case in the switch, so isChooseAnother marks this step instead.
		Global.MainFormMgr.RemoveToolBox(true, false);
		List<CarveInfo> list = new List<CarveInfo> ();
		CarveInfo c = new CarveInfo ();
		c.carveType = CarveFigureType.Circle;
		c.widthOrRadius = 42;		
		c.id = 4;					
		c.position = Global.MainFormMgr.mainform.guideMoney.transform.position;
		list.Add (c);
		Global.NewbinGuideMgr.ShowDialog(gameObject,"再点击一次!",155,DialogType.LeftUp ,true,false, list);
		isChooseAnother = true;
	}

	private void MissDialog()
	{
		Global.NewbinGuideMgr.CloseDialog();
	}
	void PickUpReturn()
	{
		Global.RoleMgr.roleControl.roleAnim.Play("role_stand");
		List<CarveInfo> list = new List<CarveInfo> ();
		CarveInfo c = new CarveInfo ();
		c.carveType = CarveFigureType.Circle;
		c.widthOrRadius = 43;					
		c.position = Global.MainFormMgr.mainform.GuidePickUpHand.transform.position;
		c.isNGUI = true;					
		list.Add (c);
		Global.NewbinGuideMgr.ShowDialog(gameObject,"别浪费!点击小手可以捡回。",122,DialogType.LeftUp ,true,false, list);
		// Dialog id 122 has no case in the switch, so isPickUpBack marks this step instead.
		isPickUpBack = true;
	}
}
