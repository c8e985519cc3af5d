using UnityEngine;

public class HelpFormManager
{
	private HelpForm pf;

    public HelpFormManager()
	{
	
	}

	public void OpenForm()
	{
		DownLoadCallback callback = PauseCallBack;
        Global.UIMgr.OpenPanelView("HelpForm", callback, false);
	}

	/// <summary>
	/// Runs after the panel loads. If the form is not registered or has no HelpForm component, pf
	/// stays null and Init is skipped.
	/// </summary>
	void PauseCallBack(GameObject obj)
	{
		if (Global.UIMgr.Forms.ContainsKey("HelpForm")) {
			pf = Global.UIMgr.Forms["HelpForm"].gameObject.GetComponent<HelpForm> ();
		}
		if (pf == null) {
			return;
		}
        pf.Init();
	}

	public void CloseForm()
	{
		Global.UIMgr.ClosePanelView("HelpForm",true);
        // Dropping the reference lets the next open fetch a fresh HelpForm.
        pf = null;
	}
}
