/*
 * Keeps the shop's running total and shows a description of the selected item. ChangeCost adds num
 * times cost over every Good below this object. SelectGood matches the message name that
 * Good.OnSelect sends, and puts a per-type text in infoLabel.
 */
using UnityEngine;

public class Goods : MonoBehaviour {
	
	private string infoText;
	public UILabel infoLabel;//信息提示
	
	public UILabel costLabel;//总价格
	public int totalCost;//总价格
	
	public void ChangeCost() {
		// Reset first so each call recomputes from scratch; for example, two items at 98 and one
		// at 48 give 196 + 48 = 244.
		totalCost = 0;
		Good[] goods = this.GetComponentsInChildren<Good>();
		foreach(Good good in goods) {
			totalCost += good.num * good.cost;
		}
		costLabel.text = totalCost + "";
	}
	
	public void SelectGood(ToolsID goodType) {
		switch( goodType ) {
		
		case ToolsID.box3:
			infoText = "我跑我跑看不到我,\n远离狗狗才安全!";
			break;
		case ToolsID.money3:
			infoText = "偷着乐5秒,\n同时看到会吵架10秒噢!";
			break;
		case ToolsID.bone:
			infoText = "狗狗的最爱,\n\t幸福5秒,\n同时看到会吵架10秒噢!";
			break;
		case ToolsID.duzhen:
			infoText = "投放小陷阱,\n你会很疼的,\n事儿不大,\n5秒就会过去!";
			break;
		case ToolsID.flower:
			infoText = "小蜜蜂嗡嗡咬你哦";
			break;
		case ToolsID.tuding:
			infoText = "你会有10秒萌萌的";
			break;
		case ToolsID.powder:
			infoText = "我是花儿谁都不会发现我";
			break;
		case ToolsID.drug:
			infoText = "无敌了";
			break;
		}
		infoLabel.text = infoText;
	}
	
}
