/*
 * A shop item that keeps a count and a price. Init sets a fixed price by goodType, shows it and
 * resets the count to zero. AddNum and MinNum change the count, and selecting the item sends
 * SelectGood with goodType to obj.
 */
using UnityEngine;

public class Good : MonoBehaviour {
	
	public ToolsID goodType;
	public int num;
	public int cost;
	public UILabel numLabel;
	public UILabel costLabel;
	public GameObject obj;
	
	void OnSelect() {
		obj.SendMessage("SelectGood",goodType);
	}
	
	public void Init() {
		// A goodType with no case here leaves cost unchanged.
		switch(goodType) {
		
		case ToolsID.box3:
			cost = 98;
			break;
		case ToolsID.money3:
			cost = 128;
			break;
		case ToolsID.bone:
			cost = 48;
			break;
		case ToolsID.duzhen:
			cost = 58;
			break;
		case ToolsID.flower:
			cost = 188;
			break;
		case ToolsID.tuding:
			cost = 158;
			break;
		case ToolsID.powder:
			cost = 68;
			break;
		case ToolsID.drug:
			cost = 398;
			break;
		}
		costLabel.text = cost + "";
		num = 0;
		ChangeNumOnLabel();
	}
	
	public void AddNum() {
		num ++;
		
		ChangeNumOnLabel();
	}
	
	void MinNum() {
		// Clamped at zero, so decrementing from 0 leaves 0.
		num --;
		if(num < 0) {
			num = 0;
		}
		ChangeNumOnLabel();
	}
	
	private void ChangeNumOnLabel() {
		numLabel.text = num + "";
	}
}
