/*
 * Opens the collection panel, and once the UI manager reports it loaded, finds its ShowForm and
 * runs Init. Closing clears the stored reference.
 */
using LitJson;
using UnityEngine;

public class ShowFormManager 
{
	private ShowForm sf = null;

	public ShowFormManager()
	{
	}
	/// <summary>
	/// OpenForm
	/// </summary>
	public void OpenForm()
	{
		Global.UIMgr.OpenPanelView("ShowForm", ShowCallBack);
	}
	
	void ShowCallBack(GameObject obj)
	{
		if (Global.UIMgr.Forms.ContainsKey("ShowForm"))
		{
			sf = Global.UIMgr.Forms["ShowForm"].gameObject.GetComponent<ShowForm>();
		}
		if (sf == null)
		{
			return;
		}
		sf.Init();
	}
	/// <summary>
	/// CloseForm
	/// </summary>
	public void CloseForm()
	{
		Global.UIMgr.ClosePanelView("ShowForm", true);
		sf = null;
	}	
}
