using UnityEngine;

public class ShowInScene : MonoBehaviour 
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
	
	void Start()
	{
		// Everything before the dash is the level and the last character is the item, e.g. "11-5"
		// gives 11 and 5.
		levelId = int.Parse(id.Substring(0, id.Length-2));
		goodsID = int.Parse(id.Substring(id.Length-1, 1));
		if(Global.DataMgr.GetSavedData().LData[levelId - 1].HideItem[goodsID - 1] == 1)//获得该物品
		{
			gameObject.SetActive(false);
		}
	}
}
