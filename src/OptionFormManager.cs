/*
 * Opens the options panel asynchronously, hides the touch controls and passes isBlack to the form
 * once it loads. CloseForm removes the panel and reopens the touch controls when isOpenTouchMgr is
 * false.
 */
using UnityEngine;

public class OptionFormManager {
	private OptionForm of;
	public bool isBlack;
	public void OpenForm() {
		DownLoadCallback downLoadCallBack = new DownLoadCallback(OptionFormCallBack);
		Global.UIMgr.OpenPanelView("OptionForm",downLoadCallBack,false);
		Global.EasyTouchFormMgr.CloseForm();
	}
	private void OptionFormCallBack(GameObject obj) {
		if(Global.UIMgr.Forms.ContainsKey("OptionForm")) {
			of = Global.UIMgr.Forms["OptionForm"].gameObject.GetComponent<OptionForm>();
		}
		if(of == null) {
			return;
		}
		
		of.Init(isBlack);
	}
	
	public void CloseForm(bool isOpenTouchMgr) {
		Global.UIMgr.ClosePanelView("OptionForm",true);
		of = null;
		if(!isOpenTouchMgr) {
			Global.EasyTouchFormMgr.OpenForm(false,false);
		}
	}
}
