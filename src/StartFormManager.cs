using UnityEngine;


public class StartFormManager
{
	/// <summary>
	/// 是不是只接美版
	/// </summary>
	public bool limeiOnly;
	/// <summary>
	/// StartForm
	/// </summary>
	public StartForm sf = null;

	/// <summary>
	/// OpenForm
	/// </summary>
	public void OpenForm()
	{
		//初始化开始界面
		Global.UIMgr.OpenPanelView("StartForm", new DownLoadCallback(StartCallBack));
	}

	/// <summary>
	/// StartCallBack
	/// </summary>
	void StartCallBack(GameObject obj)
	{
		// Init runs from the callback after loading. CloseForm does not clear sf, so sf may still
		// refer to the last opened form.
		if (Global.UIMgr.Forms.ContainsKey("StartForm"))
		{
			sf = Global.UIMgr.Forms["StartForm"].gameObject.GetComponent<StartForm>();
		}
		if (sf == null )
		{
			return;
		}
		//通知开始界面初始化
		sf.Init();
	}

	/// <summary>
	/// CloseForm
	/// </summary>
	public void CloseForm()
	{
		Global.UIMgr.ClosePanelView("StartForm", true);
	}	
}
