/*
 * Tracks which item the main screen's item slot is using and switches the selected-item icon to
 * match. Releasing a MainFormGrid slot sends "handle" here with that slot. handle checks the slot,
 * opens the bag, and then either starts the new item through UseGoods (after DropGoods on the
 * previous one) or cancels a repeated choice. Box, drug and powder set lasting flags (boxOnUse,
 * medicineOnUse, makeupOnUse) that outlive a thrown item. BeUsed, the combination methods,
 * GiveUpUseTools and the repeat-cancel therefore fall back to a running box or drug, while Reset
 * clears everything. The coin item can also run a guided throw, which OnClickDialogReturn
 * finishes.
 */
using System.Collections.Generic;
using UnityEngine;
 
/// <summary>
/// 
/// 主界面道具表现类的逻辑底层
/// </summary>
public class MainFormGoods : MonoBehaviour
{
	/// <summary>
	/// 当前用的是什么道具
	/// </summary>
	private ToolsID goodTypeOnUse = ToolsID.none;
	/// <summary>
	/// 当前是否在用盒子
	/// </summary>
	private bool boxOnUse = false;
	/// <summary>
	/// 当前是否在用遮瑕膏
	/// </summary>
	private bool makeupOnUse = false;
	/// <summary>
	/// 当前是否在用止痛药
	/// </summary>
	private bool medicineOnUse = false;
	/// <summary>
	/// 选择的道具的表现层icon
	/// </summary>
	public UISprite goods;
	/// <summary>
	/// 点击选择的道具
	/// </summary>
	private MainFormGrid mfg;
	/// <summary>
	/// 所有的道具表现层
	/// </summary>
	public MainFormGrid []toolsPositon;         //道具格子的坐标集
	/// <summary>
	/// Read for its isOpenGuideBox flag when the coin is chosen.
	/// </summary>
	public MainForm mainForm;
	/// <summary>
	/// Set only by the guided coin step; it lets dialog id 1 perform the throw once, then it is
	/// cleared.
	/// </summary>
	private bool isCanThrow = false;
	
	
	/// <summary>                 根据当前关卡的道具数据，将第一个道具按钮变成指定道具按钮
	/// </summary>
	/// <param name="obj">对象形体</param>
	public void ChangeGoods(GameObject obj)
	{
		// Only objects carrying GoodsForm are accepted; otherwise an error is logged and the slot
		// is left unchanged.
		GoodsForm form = obj.GetComponent<GoodsForm>();
		if (form == null)
		{
			Debug.LogError("GoodsForm获取失败：" + obj);
			return;
		}

        // The level number is the leading digits of the scene name: one digit for a
        // three-character name, two for a four-character one. For example, "1203" gives 12. Any
        // other length leaves 0, and non-digit characters make int.Parse throw.
        ushort levelId = 0;
        if (Global.SceneMgr.SceneNameNow.Length == 3)
        {
            levelId = (ushort)int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 1));
        }
        else if (Global.SceneMgr.SceneNameNow.Length == 4)
        {
            levelId = (ushort)int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 2));
        }

        RItemData itemData = Global.ReadFormDataMgr.GetItemDataByLevelID(levelId);

        // Item IDs 1 to 8 set the tool of the first slot only. Any other ID keeps that slot's
        // previous tool, but the count below is still written.
        switch (itemData.ItemId)
        {
            case 1:
                toolsPositon[0].goodtype = ToolsID.box3;
                break;
            case 2:
                toolsPositon[0].goodtype = ToolsID.money3;
                break;
            case 3:
                toolsPositon[0].goodtype = ToolsID.duzhen;
                break;
            case 4:
                toolsPositon[0].goodtype = ToolsID.bone;
                break;
            case 5:
                toolsPositon[0].goodtype = ToolsID.flower;
                break;
            case 6:
                toolsPositon[0].goodtype = ToolsID.tuding;
                break;
            case 7:
                toolsPositon[0].goodtype = ToolsID.powder;
                break;
            case 8:
                toolsPositon[0].goodtype = ToolsID.drug;
                break;

        }

        toolsPositon[0].label.text = itemData.ItemNum.ToString();
	}
	
	/// <summary>
	/// 用完道具
	/// </summary>
	public void Reset()
	{
		// Clears every in-use flag, so a running box, drug or powder is forgotten as well, and
		// shows the empty-slot icon.
		goodTypeOnUse = ToolsID.none;
		boxOnUse = false;
		makeupOnUse = false;
		medicineOnUse = false;
		ChangeIcon(goodTypeOnUse);
	}
	
	/// <summary>
	/// 盒子被用 用以进行组合效果
	/// </summary>
	public void BoxBeUsed()
	{
		// Ending the box while drug is running keeps drug selected instead of clearing.
		if (medicineOnUse)
		{
			boxOnUse = false;
			goodTypeOnUse = ToolsID.drug;
			ChangeIcon(goodTypeOnUse);
		}
		else{
			Reset();
		}
	}
	
	/// <summary>
	/// 遮瑕膏被用 组合
	/// </summary>
	public void MakeUpBeUsed()
	{
		// Box is checked before drug, so with both running the box stays selected.
		if(boxOnUse)
		{
			makeupOnUse = false;
			goodTypeOnUse = ToolsID.box3;
			ChangeIcon(goodTypeOnUse);
		}
		else if (medicineOnUse)
		{
			makeupOnUse = false;
			goodTypeOnUse = ToolsID.drug;
			ChangeIcon(goodTypeOnUse);
		}
		else{
			Reset();
		}
	}
	
	public void BeUsed()
	{
		// mfg is assigned only in handle, so this decrements the slot last chosen there and needs
		// a prior handle call.
		mfg.Reduce();
		if (boxOnUse)
		{
			goodTypeOnUse = ToolsID.box3;
			ChangeIcon(goodTypeOnUse);
		}
		else if (medicineOnUse)
		{
			goodTypeOnUse = ToolsID.drug;
			ChangeIcon(goodTypeOnUse);
		}
		else
		{
			Reset();
		}
	}
	
	/// <summary>
	/// 使用道具的逻辑部分
	/// </summary>
	/// <param name="mfg">使用的道具</param>
	private void handle(MainFormGrid mfg)
	{
		////如果是空道具就退出
		if (mfg.goodtype == ToolsID.none)
		{
			return;
		}
		
		///如果道具个数为0就退出
		if (mfg.label.text == "0")
		{
			return;
		}
		
		// Box, powder and drug can each be blocked by a RoleMgr flag. In that case only the bag is
		// opened, and both the selection and the remembered slot stay unchanged.
		if (mfg.goodtype == ToolsID.box3 && !Global.RoleMgr.isCanBoxNext)
		{
			Global.MainFormMgr.OpenBag();
			return;
		}
		
		if(mfg.goodtype == ToolsID.powder && !Global.RoleMgr.isCanPowderNext)
		{
			Global.MainFormMgr.OpenBag();
			return;
		}
		
		if (mfg.goodtype == ToolsID.drug && !Global.RoleMgr.isCanDrugNext)
		{
			Global.MainFormMgr.OpenBag();
			return;
		}
		
		// Remembered for UseGoods, BeUsed and the fix flag that is passed on to RoleMgr.
		this.mfg = mfg;
		Global.MainFormMgr.OpenBag();

		//检测是否使用道具与上一次相同 相同就取消使用
		if (goodTypeOnUse != mfg.goodtype)
		{
			//如果不相同就使用
			DropGoods(goodTypeOnUse);
			// DropGoods runs first so that an aimed throwable is given up before the next tool
			// starts.
			UseGoods(mfg.goodtype);

			goodTypeOnUse = mfg.goodtype;
		}
		else
		{
			//如果相同就将之前使用的道具还原
			DropGoods(mfg.goodtype);
			// Picking the same item again cancels it and falls back to a running box, then drug.
			// For example, with a box running and the coin picked twice, goodTypeOnUse becomes
			// money3 and then box3.
			if (boxOnUse)
			{
				goodTypeOnUse = ToolsID.box3;
			}
			else if (medicineOnUse)
			{
				goodTypeOnUse = ToolsID.drug;
			}
			else
			{
				goodTypeOnUse = ToolsID.none;
			}
		}

		ChangeIcon(goodTypeOnUse);
	}
	
	public void GiveUpUseTools()
	{
		// A thrown item is cleared, but box, drug and powder keep their selection. The running
		// flags then override it in the order box, drug, makeup.
		if (goodTypeOnUse != ToolsID.box3 &&
		    goodTypeOnUse != ToolsID.drug &&
		    goodTypeOnUse != ToolsID.powder)
		{
			goodTypeOnUse = ToolsID.none;
		}
		if (boxOnUse)
		{
			goodTypeOnUse = ToolsID.box3;
		}
		else if (medicineOnUse)
		{
			goodTypeOnUse = ToolsID.drug;
		}
		else if (makeupOnUse)
		{
			goodTypeOnUse = ToolsID.powder;
		}
		ChangeIcon(goodTypeOnUse);
	}
	
	/// <summary>
	/// 进入道具的使用状态
	/// </summary>
	/// <param name="goodtype">选中道具</param>
	public void UseGoods(ToolsID goodtype)
	{
		// Box, powder and drug decrement their slot as soon as they start. The other kinds only
		// pass !mfg.fix to RoleMgr and are not decremented here.
		switch (goodtype)
		{   
            case ToolsID.none:
			break;
			
			///使用盒子
			case ToolsID.box3:
			boxOnUse = true;
			//使用盒子
			Global.RoleMgr.UseToolsByBox(!mfg.fix,false,false,3);
			mfg.Reduce();
			break;
			
			///使用金币
			case ToolsID.money3:
			//金币使用
			Global.RoleMgr.UseToolsByKind(ToolsID.money3, !mfg.fix);

            // In the guided coin step, a circle of radius 33 is cut out at grid cell (8,7) and a
            // ThrowMoney dialog is shown with this object as its target. The main form's collider
            // is disabled, so the throw happens through OnClickDialogReturn(1).
            if (mainForm.isOpenGuideBox)
            {
                mainForm.isOpenGuideBox = false;

                List<CarveInfo> carves = new List<CarveInfo>();
                CarveInfo carveInfo = new CarveInfo();
                carveInfo.carveType = CarveFigureType.Circle;
                carveInfo.widthOrRadius = 33;
                carveInfo.position = Global.CNPCMgr.GridToCoordinateXY(new Vector2(8, 7));
                carveInfo.isNGUI = false;
                carveInfo.id = 2;
                carves.Add(carveInfo);

                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "现在！沿着我指的方向把道具扔出去吧！", 1, DialogType.ThrowMoney, true, true, carves);

                Camera.main.GetComponent<Main>().isGuide = true;

                isCanThrow = true;
                Global.MainFormMgr.mainform.boxCollider.enabled = false;
            }

			// A pending choose-another step in the treasure guide is advanced with dialog id 17
			// once the coin is picked.
			if (Global.NewbinGuideMgr.TreauresGuide != null && Global.NewbinGuideMgr.TreauresGuide.isChooseAnother)
			{
				Global.NewbinGuideMgr.TreauresGuide.isChooseAnother = false;
				Global.NewbinGuideMgr.TreauresGuide.OnClickDialogReturn(17);
			}
			break;
			
			///使用毒针 
			case ToolsID.duzhen:
			Global.RoleMgr.UseToolsByKind(ToolsID.duzhen, !mfg.fix);
			break;
			
			///使用bone金骨头
			case ToolsID.bone:
			Global.RoleMgr.UseToolsByKind(ToolsID.bone, !mfg.fix);
			break;
			
			///使用flower金花
			case ToolsID.flower:
			Global.RoleMgr.UseToolsByKind(ToolsID.flower, !mfg.fix);
			break;
			
			///使用tuding图钉
			case ToolsID.tuding:
			Global.RoleMgr.UseToolsByKind(ToolsID.tuding, !mfg.fix);
			break;
			
			///使用粉饼
			case ToolsID.powder:
			makeupOnUse = true;
			//粉饼、药粉需要角色静止，传bool值 true：可移动  
			Global.RoleMgr.UseToolsByKind(ToolsID.powder, false);
			mfg.Reduce();
			break;
			
			///使用药粉
			case ToolsID.drug:
			medicineOnUse = true;
			//粉饼、药粉需要角色静止，传bool值 true：可移动  
			Global.RoleMgr.UseToolsByKind(ToolsID.drug, false);
			mfg.Reduce();
			break;
		}
	}
	
	
	private void DropGoods(ToolsID goodtype)
	{
		// Only throwable kinds call GiveUpUsingTools. Box, powder and drug were already paid for
		// in UseGoods and stay tracked by their flags.
		switch (goodtype)
		{
            case ToolsID.none:
			break;
			
			///使用盒子
			case ToolsID.box3:
			break;
			
			///使用金币
			case ToolsID.money3:
			Global.RoleMgr.GiveUpUsingTools();
			break;
			
			///使用毒针 
			case ToolsID.duzhen:
			Global.RoleMgr.GiveUpUsingTools();
			break;
			
			///使用bone金骨头
			case ToolsID.bone:
			Global.RoleMgr.GiveUpUsingTools();
			break;
			
			///使用flower金花
			case ToolsID.flower:
			Global.RoleMgr.GiveUpUsingTools();
			break;
			
			///使用tuding图钉
			case ToolsID.tuding:
			Global.RoleMgr.GiveUpUsingTools();
			break;
			
			///使用粉饼
			case ToolsID.powder:
			break;
			
			///使用药粉
			case ToolsID.drug:
			break;
		}
	}

	/// <summary>
	/// 改变选中道具显示的icon
	/// </summary>
	/// <param name="goodtype">选择的道具</param>
	private void ChangeIcon(ToolsID goodtype)
	{
		// The empty state shows the taller 32x52 box-on sprite, and each item uses a 35x35 sprite.
		// Values outside these cases leave the icon as it is.
		switch (goodtype)
		{
			case ToolsID.none:
			goods.height = 52;
			goods.width = 32;
			goods.spriteName = "boxon";
			break;
			
			///使用盒子
			case ToolsID.box3:
			goods.height = 35;
			goods.width = 35;
			goods.spriteName = "box";
			break;
			
			///使用金币
			case ToolsID.money3:
			goods.height = 35;
			goods.width = 35;
			goods.spriteName = "money";
			break;
			
			///使用毒针 
			case ToolsID.duzhen:
			goods.height = 35;
			goods.width = 35;
			goods.spriteName = "snail";
			break;
			
			///使用bone金骨头
			case ToolsID.bone:
			goods.height = 35;
			goods.width = 35;
			goods.spriteName = "bone";
			break;
			
			///使用flower金花
			case ToolsID.flower:
			goods.height = 35;
			goods.width = 35;
			goods.spriteName = "flower";
			break;
			
			///使用tuding图钉
			case ToolsID.tuding:
			goods.height = 35;
			goods.width = 35;
			goods.spriteName = "needle";
			break;
			
			///使用粉饼
			case ToolsID.powder:
			goods.height = 35;
			goods.width = 35;
			goods.spriteName = "makeup";
			break;
			
			///使用药粉
			case ToolsID.drug:
			goods.height = 35;
			goods.width = 35;
			goods.spriteName = "medicine";
			break;
			default:
			break;
		}
	}

    /// <summary>
    /// 点击按钮后的回调方法
    /// </summary>
    /// <param name="id"></param>
    public void OnClickDialogReturn(byte id)
    {
        // Only id 1 is handled, and only while isCanThrow is set by the guided coin step.
        switch (id)
        {
            case 1:
                if (isCanThrow == false)
                    return;
                // Looks up colliders at the world point of grid cell (8,7); the first one tagged
                // Floor receives the throw.
                Collider2D[] col = Physics2D.OverlapPointAll(new Vector2(Global.CNPCMgr.GridToCoordinateXY(new Vector2(8, 7)).x, Global.CNPCMgr.GridToCoordinateXY(new Vector2(8, 7)).y));
                for (int i = 0; i < col.Length; i++)
                {
                    if (col[i].transform.CompareTag("Floor"))
                    {
                        // The Floor is reached through FloorMessager.target. useMoney is cleared
                        // on every floor in its list and set on this one alone before the coin is
                        // thrown there.
                        Floor floor = col[i].transform.GetComponent<FloorMessager>().target.GetComponent<Floor>();
                        int count = floor.floor.Count;
                        for (int j = 0; j < count; j++)
                        {
                            floor.floor[j].useMoney = false;
                        }
                        floor.useMoney = true;
                        ToolInfo tool = new ToolInfo();
                        tool.toolId = ToolsID.money3;
                        floor.FloorOnMouseDown(Global.CNPCMgr.GridToCoordinateXY(new Vector2(8, 7)), tool);
                        isCanThrow = false;
                        break;
                    }
                }
                // The guide flag is cleared and the treasure guide is advanced with id 10 even
                // when no floor was hit.
                Camera.main.GetComponent<Main>().isGuide = false;

				if (Global.NewbinGuideMgr.TreauresGuide != null)
				{			
					Global.NewbinGuideMgr.TreauresGuide.OnClickDialogReturn(10);
				}
                break;
        }
    }
}
