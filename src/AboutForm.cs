/*
 * Handles the return button: plays the close sound and closes the about panel.
 */
using UnityEngine;

public class AboutForm : MonoBehaviour {

    //退出窗口
    private void OnClickReturnBtn()
    {
        Global.audioMgr.PlayAudio("Close", true);
        Global.AboutFormMgr.CloseForm();
    }
}
