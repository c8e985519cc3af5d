/*
 * Comic intro panel: the first two texture clicks each hide one page with a sound, and the third
 * click or Skip closes the panel and opens the start form.
 */
using UnityEngine;

public class CartoonForm : MonoBehaviour {

    public UITexture t1;
    public UITexture t2;

    //点击贴片
    private void OnClickTexture1()
    {
        Global.audioMgr.PlayAudio("manhua", true);
        t1.gameObject.SetActive(false);
    }

    private void OnClickTexture2()
    {
        Global.audioMgr.PlayAudio("manhua", true);
        t2.gameObject.SetActive(false);
    }

    private void OnClickTexture3()
    {
        Global.audioMgr.PlayAudio("manhua", true);
        Global.CartoonFormMgr.CloseForm();
        Global.StartFormMgr.OpenForm();
    }

    //跳过动画
    private void OnClickSkip()
    {
        Global.audioMgr.PlayAudio("btn", true);
        Global.CartoonFormMgr.CloseForm();
        Global.StartFormMgr.OpenForm();
    }
}
