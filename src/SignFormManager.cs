/*
 * Opens the daily sign-in panel through the UI manager. When the panel is ready, its SignForm is
 * looked up and initialised, and closing clears that reference. If the form table lacks the panel
 * or the panel lacks SignForm, Init is not called.
 */
using UnityEngine;

public  class SignFormManager
{
	/// <summary>
	/// 签到界面
	/// </summary>
	private SignForm sf = null;

	public SignFormManager()
	{
	}

	/// <summary>
	/// OpenForm()
	/// </summary>
	public void OpenForm()
	{
		//初始化签到界面
		DownLoadCallback CallBack = new DownLoadCallback(SignFormCallBack);
		Global.UIMgr.OpenPanelView("SignForm", CallBack);
	}

	void SignFormCallBack(GameObject obj)
	{
		if (Global.UIMgr.Forms.ContainsKey("SignForm"))
		{
			sf = Global.UIMgr.Forms["SignForm"].gameObject.GetComponent<SignForm>();
		}
		if (sf == null)
		{
			return;
		}
		
		sf.Init();
	}

	/// <summary>
	/// CloseForm()
	/// </summary>
	public void CloseForm()
	{
		Global.UIMgr.ClosePanelView("SignForm", true);
		sf = null;
	}
}
