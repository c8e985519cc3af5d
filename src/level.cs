/*
 * Updates each child goods by the last digit of its id. Digits 1 to 4 read num at index digit
 * minus one, where a value of 1 calls Change and a value of 0 calls ChangeBack.
 */
using UnityEngine;

public class level : MonoBehaviour {
	
	public void Change(int[] num) {
		goods[] allGoods = this.transform.GetComponentsInChildren<goods>();
		for(int i = 0;i < allGoods.Length;i ++) {
			// Any other digit, or any flag other than 0 or 1, leaves that item untouched.
			int digit = int.Parse(allGoods[i].id.Substring(allGoods[i].id.Length - 1,1));
			if(digit == 1) {
				if(num[0] == 1) {
					allGoods[i].Change();
				} else if(num[0] == 0) {
					allGoods[i].ChangeBack();
				}
			} else if(digit == 2) {
				if(num[1] == 1) {
					allGoods[i].Change();
				} else if(num[1] == 0) {
					allGoods[i].ChangeBack();
				}
			} else if(digit == 3) {
				if(num[2] == 1) {
					allGoods[i].Change();
				} else if(num[2] == 0) {
					allGoods[i].ChangeBack();
				}
			} else if(digit == 4) {
				if(num[3] == 1) {
					allGoods[i].Change();
				} else if(num[3] == 0) {
					allGoods[i].ChangeBack();
				}
			}
		}
	}
	
}
