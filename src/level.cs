using UnityEngine;

public class level : MonoBehaviour {
	
	/// <summary>
	/// The last digit 1 to 4 of each goods id selects num[0] to num[3]. Other digits are skipped,
	/// and values other than 0 or 1 leave the colour unchanged.
	/// </summary>
	public void Change(int[] num) {
		goods[] obj = this.transform.GetComponentsInChildren<goods>();
		for(int i = 0;i < obj.Length;i ++) {
			int a = int.Parse(obj[i].id.Substring(obj[i].id.Length - 1,1));
			if(a == 1) {
				if(num[0] == 1) {
					obj[i].Change();
				} else if(num[0] == 0) {
					obj[i].ChangeBack();
				}
			} else if(a == 2) {
				if(num[1] == 1) {
					obj[i].Change();
				} else if(num[1] == 0) {
					obj[i].ChangeBack();
				}
			} else if(a == 3) {
				if(num[2] == 1) {
					obj[i].Change();
				} else if(num[2] == 0) {
					obj[i].ChangeBack();
				}
			} else if(a == 4) {
				if(num[3] == 1) {
					obj[i].Change();
				} else if(num[3] == 0) {
					obj[i].ChangeBack();
				}
			}
		}
	}
	
}
