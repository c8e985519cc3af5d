/*
 * Splits an id written as level-item into a level number and an item number. It then tints this
 * sprite white if saved data marks that item as obtained, or dark grey if not. Item number 0
 * checks the level's treasure flag instead of the hidden-item list.
 */
using UnityEngine;

public class Show : MonoBehaviour 
{
	/// <summary>
	/// 物品ID 规则:  关卡-物品编号 如11-5
	/// </summary>
	public string id;
	
	/// <summary>
	/// 关卡ID
	/// </summary>
	private int levelId;
	
	/// <summary>
	/// 物品编号
	/// </summary>	
	private int goodsID;
	
	/// <summary>
	/// Init()
	/// </summary>
	public void Init() 
	{
		//设置背包栏是否亮起
		if(id.Length == 3)
		{
			// A 3-character id such as 3-5 gives level 3 and item 5, and a 4-character id such as
			// 11-5 gives level 11 and item 5. Any other length leaves both fields unchanged.
			levelId = int.Parse(id.Substring(0, 1));
			goodsID = int.Parse(id.Substring(2, 1));
		}
		else if(id.Length == 4)
		{
			levelId = int.Parse(id.Substring(0, 2));
			goodsID = int.Parse(id.Substring(3, 1));
		}
		
		if(goodsID == 0)
		{
			// LData is indexed from 0, so level 1 reads LData[0]; HideItem is likewise read at
			// goodsID - 1.
			if(Global.DataMgr.GetSavedData().LData[levelId - 1].BaoWu == 1)//通关获得该关卡的宝物
			{
				transform.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
			}
			else
			{
				transform.GetComponent<UISprite>().color = new Color32(60, 60, 60, 255);
			}
		}
		else
		{
			if(Global.DataMgr.GetSavedData().LData[levelId - 1].HideItem[goodsID - 1] == 1)//获得该物品
			{
				transform.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
			}
			else
			{
				transform.GetComponent<UISprite>().color = new Color32(60, 60, 60, 255);
			}
		}
	}
}
