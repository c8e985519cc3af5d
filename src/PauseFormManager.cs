/*
 * Opens and closes the pause panel through Global.UIMgr, and gets the PauseForm component in the
 * open callback so it can be initialised.
 */
using UnityEngine;

public class PauseFormManager {
	
	private PauseForm pf;
	
	public void OpenForm() {
		Global.UIMgr.OpenPanelView("PauseForm",PauseCallBack,false);
		Global.EasyTouchFormMgr.CloseForm();
	}
	
	private void PauseCallBack(GameObject obj) {

		if(Global.UIMgr.Forms.ContainsKey("PauseForm")) {
			pf = Global.UIMgr.Forms["PauseForm"].gameObject.GetComponent<PauseForm>();
		}
		
		if(pf == null) {
			return;
		}
		pf.Init();
	}
	
	public void CloseForm() {
		Global.UIMgr.ClosePanelView("PauseForm",true);
		pf = null;
	}
	
	public void ChangeHideObj(string id) {
		// Takes the id's last character as a 1-based digit, so an id ending in "2" sets slot 1.
		int i = int.Parse(id.Substring(id.Length - 1,1)) - 1;
		Global.CRole.HideGoodsInLevel[i] = 1;
	}
}
