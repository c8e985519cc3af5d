/*
 * Opens and closes the failure panel, pausing play while it is shown. OpenForm sets Pause.isPause
 * before requesting the panel. The load callback caches FailedTipsForm, runs its Init and starts
 * the failure audio. CloseForm unpauses, closes the panel and calls PlayAudio again with false for
 * the two clips started on open.
 */
using UnityEngine;

public class FailedTipsManager
{
	FailedTipsForm ftf; 

    public void OpenForm()
    {
        Pause.isPause = true;
        DownLoadCallback callBack = new DownLoadCallback(FailedTipsCallBack);
        Global.UIMgr.OpenPanelView("FailedTipsForm", callBack);
    }
    void FailedTipsCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("FailedTipsForm"))
        {
            ftf = Global.UIMgr.Forms["FailedTipsForm"].gameObject.GetComponent<FailedTipsForm>();
        }
        if (ftf == null)
        {
            return;
        }

        ftf.Init();

        Global.audioMgr.PlayAudio("BGM_Mistory1", false, true);
        Global.audioMgr.PlayAudio("crow",true,false);
        Global.audioMgr.PlayAudio("Gameover1", true, true);
    }
    public void CloseForm()
    {
        Pause.isPause = false;
        Global.UIMgr.ClosePanelView("FailedTipsForm",true);
        ftf = null;

        Global.audioMgr.PlayAudio("crow", false, true);
        Global.audioMgr.PlayAudio("Gameover1", false, true);
    }
}
