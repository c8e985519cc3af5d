/*
 * Holds the player character's per-level state and the rules for using items. LoadRoleModel asks
 * the resource manager to load the role prefab, and its callback places the model, resets the
 * level results and calls roleControl.Init. Each item kind has an isCan...Next gate that closes
 * when the item is used and opens again when it is given up or finished, while ClockThrowTools
 * blocks every item while it is set. DestroyRoleModel and DeleteNailWhenEnterOther reopen these
 * gates and clear flags on the scene and NPC managers. Timer counts down the throw animation and
 * the box duration by one per call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoleManager
{
	public GameObject RoleModel;
	
	public RoleControl roleControl;
	
	public int useBoxLastTime; // box使用剩余时间
	
	public bool isDogFoundState; // 是否处于被狗发现状态
	
	public List <GameObject> npcHelpObj = new List <GameObject>(); //正在服务于本地主角的NPC
	
	public bool isCanRoleStand = true;
	
	private Vector3 RoleFirstPosition = Vector3.zero;
	
	public float speedForNail = 2.5f; //钉子飞行速度
	
	public List<Vector2> rolePath = new List<Vector2>();
	
	public ArrayList AwardList = new ArrayList(); // 获取到的奖励列表
	
	public bool isThrowToolsReady; // RolePos点是否可用了
	
	public int TreasureEvaluate; // 藏宝实际价值
	
	public int DiscoveredEvaluate; // 抢夺价值
	
	public List<ToolInfo> useToolsData = new List<ToolInfo> (); // 记录当局游戏丢的道具
	
	public int seconds; // 本关使用时间
	
	public int ShowStarLevel; // 本关显示评星等级
	
	public int StartNum; // 本关实际评星数
	
	public bool ClockThrowTools; // 上一个道具还未起飞，取消下一个道具的起飞(主要用于createItem还未执行完而有可能造成误操作的处理)
	
	public bool isGetFinalTreasure; // 是否获取到了最终奖励
	
	public bool isGetBaoxiang;//是否获得宝箱
	
	// 是否可下一步操作
	public bool isCanBoxNext = true;
	
	public bool isCanThrowNext = true;
	
	public bool isCanPowderNext = true;
	
	public bool isCanDrugNext = true;
	
	/// <summary>
	/// Number of Timer calls left before the throw animation goes back to standing; 0 means nothing
	/// is pending.
	/// </summary>
	private int throwMoneyAnim;
	
	public bool isBoxGuide;
	
	public void LoadRoleModel (Vector3 position)
	{
		// Saved because the model arrives later in LoadRoleCallBack, which uses this value to
		// place it.
		RoleFirstPosition = position;
		Global.ResourceMgr.LoadResource (false, "Prefabs/Model/", "RoleModel", LoadRoleCallBack, false);
		Global.NpcMgr.NpcRealizeCount = 0;
	}
	
	private void LoadRoleCallBack (GameObject model)
	{
		RoleModel = model;
		RoleModel.transform.localPosition = RoleFirstPosition;
		RoleModel.SetActive (true);
	
		if (RoleModel == null) {
			Debug.LogError ("Load主角出错");
		}
		
		roleControl = RoleModel.GetComponent<RoleControl> ();
	
		if (roleControl == null) {
			Debug.Log ("RoleControl获取失败");
		}
	
		isGetBaoxiang = false;
		isGetFinalTreasure = false;
		
		DiscoveredEvaluate = 0;
		AwardList.Clear ();
		
		roleControl.Init ();
	}
	
	public void DestroyRoleModel ()
	{
		// With no role control there is no loaded role, so the teardown and the Destroy below are
		// both skipped.
		if (roleControl == null) {
			return;
		} else {
			useBoxLastTime = 0;
			roleControl.CancelInvoke ("BoxTimer");
			
			isCanBoxNext = true;
			isCanThrowNext = true;
			isBoxGuide = false;
			ClockThrowTools = false;
			
			if (npcHelpObj.Count > 0) {
				npcHelpObj.Clear ();
			}
			Global.SceneMgr.roleFirstPosition = Vector3.zero;
			isCanPowderNext = true;
			isCanDrugNext = true;
			Global.NpcMgr.isViewChangeLong = false;
			Global.NpcMgr.isDogTemp = false;
			isDogFoundState = false;
			isGetBaoxiang = false;
			isThrowToolsReady = false;
			isGetFinalTreasure = false;
			Global.SceneMgr.LastRoomName = string.Empty;
			Global.SceneMgr.SignReturnObj = null;
			Global.SceneMgr.ExitDoorSign = null;
			if (Global.MainFormMgr.mainform != null) // 避免此处Start还未执行
				Global.MainFormMgr.mainform.spSign.gameObject.SetActive(false);
		}
	
		if (rolePath != null) {
			rolePath.Clear ();
		}
		roleControl.ReInit ();
		
		Object.Destroy (RoleModel);
		RoleModel = null;
	}
	
	public void DeleteNailWhenEnterOther () //当跳转到新场景时，取消本次导航并转到新场景
	{
		for (int i =0; i < npcHelpObj.Count; i++) { // 当视野回迁时，正在服务本地主角的NPC回迁
			Global.NpcMgr.DestroyShadow (npcHelpObj[i]);
		}
	
		npcHelpObj.Clear ();
	
		isCanBoxNext = true;
		isCanThrowNext = true;
		ClockThrowTools = false;
		isThrowToolsReady = false;
		isCanDrugNext = true;
		Global.NpcMgr.isViewChangeLong = false;
		Global.NpcMgr.isDogTemp = false;
		isDogFoundState = false;
		Global.NpcMgr.viewChangeLongTime = 0;
		Global.MainFormMgr.OpenForm (new List<ToolInfo>(), false);
	
		roleControl.rigidbody2D.velocity = Vector2.zero;
	
		roleControl.roleAnim.Play ("role_stand");
		roleControl.m_roleMoving = false;
		
		if (Global.MainFormMgr.mainform != null)
			Global.MainFormMgr.mainform.spSign.gameObject.SetActive (false);
		
		AddSpeedToRole (false);
		
		// A box that is still running is given up as if by hand, which clears its countdown and
		// BoxTimer and reopens the box gate.
		if (useBoxLastTime != 0)
		{
			UseToolsByBox (false, true, true, 3);
		}
		
		if (roleControl != null)
		{
			roleControl.UseToolsByDrug (false);
		}
	}
	
	//使用道具的方法
	public void UseToolsByKind (ToolsID kind, bool isBought=false)
	{
		// While a previous item is still being created, every request is dropped.
		if (ClockThrowTools)
		{
			return;
		}
		
		// Powder and drug act on the role at once. Every other kind goes to the scene manager to
		// be thrown, and isThrowToolsReady stays true until a floor tile click calls ThrowLater.
		switch (kind)
		{
			case ToolsID.powder:
				if (!isCanPowderNext) return;
				if(isCanPowderNext)
					isCanPowderNext = false;
				roleControl.UseToolsByPowderBox(true);
				if (isBought)
				{
					// Only bought items add to ToolsThrowCount; free items are only reported to
					// analytics.
					Global.CRole.ToolsThrowCount ++;	
					TalkingDataManager.UseMoneyItme("化妆箱", Global.SceneMgr.SceneNameNow+"关");
				}
				else
				{
					TalkingDataManager.UseFreeItme("化妆箱", Global.SceneMgr.SceneNameNow+"关");					
				}
				break;
			case ToolsID.drug:
				if (!isCanDrugNext) return;
				isCanDrugNext = false;
				roleControl.UseToolsByDrug (true);
				if (isBought)
				{
					Global.CRole.ToolsThrowCount ++;
					TalkingDataManager.UseMoneyItme("无敌药水", Global.SceneMgr.SceneNameNow+"关");
				}
				else
				{
					TalkingDataManager.UseFreeItme("无敌药水", Global.SceneMgr.SceneNameNow+"关");					
				}
				break;
			default:
				if (!isCanThrowNext) return;
				isCanThrowNext = false;
				if (roleControl != null)
				{
					isThrowToolsReady = true;
					Global.SceneMgr.useTools (kind, isBought);
				}
				break;
		}
	}
	
	//放弃使用道具
	public void GiveUpUsingTools ()
	{
		if (roleControl != null)
		{
			isCanThrowNext = true;
			isThrowToolsReady = false;
			Global.SceneMgr.useTools (true);
		}
	}
	
	//放弃使用化妆箱
	public void GiveUpUsingPowder ()
	{
		roleControl.UseToolsByPowderBox(false);
	}
	
	//扔金币
	public void ThrowMoney(Vector2 position)
	{
		if (roleControl != null)
		{
			// A closed powder gate means the powder box is in use, so it is taken off before the
			// throw.
			if (!isCanPowderNext)
			{
				roleControl.UseToolsByPowderBox(false);
			}
			
			float angle = 0f;
			float x = position.x - roleControl.transform.position.x;
			float y = position.y - roleControl.transform.position.y;
			
			// Vector3.Angle only returns 0 to 180, so targets on the left are mirrored into 180 to
			// 360. For example, a target straight to the right gives 90 and one straight to the
			// left gives 360 - 90 = 270.
			if (x > 0)
			{
				angle = Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
			}
			else
			{
				angle = 360 - Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
			}
			roleControl.RoleModel.transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
			roleControl.roleAnim["role_throw"].speed = 1.5f;
			roleControl.roleAnim.Play("role_throw");
			// Two Timer calls later the stand animation plays again, if the role may stand.
			throwMoneyAnim = 2;
			isCanThrowNext = true;
		}
	}
	
	public void UseToolsByBox (bool isBought=false, bool isGiveUp = false, bool isGiveUpByHand = false, int boxID = 3)
	{
	
		// Giving up ignores the gate and the boxID, and it resets the countdown and stops
		// BoxTimer.
		if (isGiveUp)
		{
			useBoxLastTime = 0;
			roleControl.usToolByBox (false, isGiveUpByHand, 1);
			
			roleControl.isStopBox = true;
			roleControl.CancelInvoke ("BoxTimer");
			isCanBoxNext = true;
			return;
		}
		
		// A box already in use makes a second request do nothing.
		if (!isCanBoxNext) return;	
		
		isCanBoxNext = false;	
	
		roleControl.usToolByBox (true, false, boxID);
		
		// A boxID other than 1, 2 or 3 leaves useBoxLastTime as it was.
		switch (boxID)
		{
			case 1:
				useBoxLastTime = ConstPreference.USE_BOX_LASTTIME_FIRST;
				break;
			case 2:
				useBoxLastTime = ConstPreference.USE_BOX_LASTTIME_SECOND;
				break;
			case 3:
				useBoxLastTime = ConstPreference.USE_BOX_LASTTIME_THREE;
				break;
		}
		
		if (isBought)
		{
			Global.CRole.ToolsThrowCount ++;
			TalkingDataManager.UseMoneyItme("纸箱", Global.SceneMgr.SceneNameNow+"关");
		}
		else
		{
			TalkingDataManager.UseFreeItme("纸箱", Global.SceneMgr.SceneNameNow+"关");					
		}		
	}
	
	public void Timer ()
	{
		// During the box guide neither countdown advances.
		if (isBoxGuide)
		{
			return;
		}
		
		if (throwMoneyAnim > 0)
		{
			throwMoneyAnim --;
			if (throwMoneyAnim == 0)
			{
				if (isCanRoleStand)
				{
					roleControl.roleAnim.Play("role_stand");
				}
			}
		}
	
		// For example, starting at 5, the second call reaches 3 and takes the box off the role.
		// The count still runs down to 0 but does not reopen isCanBoxNext.
		if (useBoxLastTime > 0) {
			useBoxLastTime--;
			if (useBoxLastTime == 3) {
				roleControl.usToolByBox (false, false, 1);
				roleControl.CancelInvoke ("BoxTimer");
			}
		}	
	}
	
	/// <summary>
	/// Called from a floor tile click just before the item is cast.
	/// </summary>
	public void ThrowLater()
	{
		isThrowToolsReady = false;
	}
	
	//添加道具使用记录
	public void NoteToolsData (ToolsID toolsid, bool isbrought)
	{
		ToolInfo toolInfo = new ToolInfo();
		toolInfo.toolId = toolsid;
		toolInfo.isBought = isbrought;
		toolInfo.toolCount = 1;
		useToolsData.Add (toolInfo);
	}
	
	//移除道具使用记录
	public void RemoveToolsDate (ToolsID toolsid, bool isbrought)
	{
		int count = useToolsData.Count;
		
		if (count == 0)
		{
			Debug.Log ("拣道具时记录数据错误1！");
			return;
		}
		
		// The loop runs one step past the end so that i == count means no record matched; only the
		// first matching record is removed.
		for (int i = 0; i < count+1; i ++)
		{
			if (i == count)
			{
				Debug.Log ("拣道具时记录数据错误2！");
				return;
			}
			if (useToolsData[i].toolId == toolsid &&
				useToolsData[i].isBought == isbrought)
			{
				useToolsData.Remove(useToolsData[i]);
				return;
			}
		}
	}
	
	public void UpdateRolePath (Vector2 position)
	{
		// Keeps at most ROLE_PATH_COUNT recent positions; once the list is full, the oldest one at
		// index 0 is dropped before the new one is added.
		if (rolePath.Count < ConstPreference.ROLE_PATH_COUNT)
		{
			rolePath.Add (position);
		}
		else
		{
			rolePath.RemoveAt(0);
			rolePath.Add (position);
		}
	}
	
	// 加速(通用方法，roleControl与roleSpeeder调用)
	public void AddSpeedToRole (bool isAdd)
	{
		// Same as AddSpeed, but it also shows or hides the touch form's radial sprite.
		Global.EasyTouchFormMgr.setRadialSpriteActive(isAdd);
		if(isAdd == true)
		{
			roleControl.AddSpeed = roleControl.SpeedGrade;
		}
		else
			roleControl.AddSpeed = 1f;
		
		roleControl.isAddSpeed = isAdd;
	} 
	
	/// <summary>
	/// The speed multiplier is SpeedGrade when this is on and 1 when it is off.
	/// </summary>
	public void AddSpeed(bool isAdd)
	{
		if(isAdd == true)
		{
			roleControl.AddSpeed = roleControl.SpeedGrade;
		}
		else
		{
			roleControl.AddSpeed = 1f;
		}
		roleControl.isAddSpeed = isAdd;
	}
}
