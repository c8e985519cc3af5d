using UnityEngine;

public class HelpFormManager
{
	private HelpForm hf;

    public HelpFormManager()
	{
	
	}

	public void OpenForm()
	{
		DownLoadCallback callback = HelpCallBack;
        Global.UIMgr.OpenPanelView("HelpForm", callback, false);
	}

	/// <summary>
	/// Runs after the panel loads. If the form is not registered or has no HelpForm component, hf
	/// stays null and Init is skipped.
	/// </summary>
	void HelpCallBack(GameObject obj)
	{
		if (Global.UIMgr.Forms.ContainsKey("HelpForm")) {
			hf = Global.UIMgr.Forms["HelpForm"].gameObject.GetComponent<HelpForm> ();
		}
		if (hf == null) {
			return;
		}
        hf.Init();
	}

	public void CloseForm()
	{
		Global.UIMgr.ClosePanelView("HelpForm",true);
        // Dropping the reference lets the next open fetch a fresh HelpForm.
        hf = null;
	}
}
