/*
 * Counts Global.RoleMgr.seconds up once a second and shows it as four digit sprites, skipping
 * ticks while the loading view is visible. SetTime adds 20 seconds over about two seconds and
 * shows an effect for 1.5 s.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    public UISprite[] child;
    public GameObject effect;

    void Start()
    {
        InvokeRepeating("UpdateNumber", 0, 1);
    }

    public void UpdateNumber()
    {
        if (Global.SceneMgr.loadingForm.LoadingView.activeSelf)
        {
            return;

        }
        // child[0] is the seconds digit, child[1] the tens of seconds (0-5), child[2] the minutes
        // digit and child[3] the tens of minutes. For 754 s they get 4, 3, 2, 1, which reads as
        // 12:34 from child[3] down.
        child[0].spriteName = (Global.RoleMgr.seconds % 10) + "";
        child[1].spriteName = (Global.RoleMgr.seconds / 10 % 6) + "";
        child[2].spriteName = (Global.RoleMgr.seconds / 60 % 10) + "";
        child[3].spriteName = (Global.RoleMgr.seconds / 600 % 10) + "";

        // The current value is shown first and then incremented.
        Global.RoleMgr.seconds++;
    }

    public void Reset()
    {
        Global.RoleMgr.seconds = 0;
        child[0].spriteName = "0";
        child[1].spriteName = "0";
        child[2].spriteName = "0";
        child[3].spriteName = "0";
    }

    public void SetTime()
    {
        addCount = 0;
        effect.SetActive(true);
        InvokeRepeating("AddTime", 0, 0.1f);
		Invoke("CloseEffect",1.5f);
		Global.audioMgr.PlayAudio("addtime",true,false);
    }

    private int addCount = 0;

    private void AddTime()
    {
        addCount++;
        // The 20th call cancels the repeat but still adds its second, so exactly 20 seconds are
        // added.
        if (addCount >= 20)
        {
            CancelInvoke("AddTime");
        }

        Global.RoleMgr.seconds++;
        child[0].spriteName = (Global.RoleMgr.seconds % 10) + "";
        child[1].spriteName = (Global.RoleMgr.seconds / 10 % 6) + "";
        child[2].spriteName = (Global.RoleMgr.seconds / 60 % 10) + "";
        child[3].spriteName = (Global.RoleMgr.seconds / 600 % 10) + "";
    }

    private void CloseEffect()
    {
        effect.SetActive(false);
    }
}
