/*
 * Shows and hides a touch-joystick panel through Global.UIMgr and drives its radial fill sprite.
 * OpenForm stores the hidden and guide flags, then requests the panel. The load callback picks up
 * the EasyTouchForm component, runs its Init and applies those flags, so the flags from the latest
 * OpenForm call are the ones used. The other methods act on the cached etf and do nothing while it
 * is null, except EasyTouchInit, which needs etf to be set.
 */
using UnityEngine;

public class EasyTouchFormManager
{
    public EasyTouchForm etf;

    public Rect stickRect = new Rect(0, 0, 0, 0);
    public EasyJoystick stick;

    public CircleCollider2D easyTouchCollider;
    public CircleCollider2D easyColliderMove;

    bool isFirst = true;

    public void OpenForm(bool isHiddenForm = false, bool guide = false)
    {
        _isHidden = isHiddenForm;
        _Guide = guide;

        Global.UIMgr.OpenPanelView("EasyTouchForm", EasyTouchCallBack);
    }

    void EasyTouchCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("EasyTouchForm"))
        {
            etf = Global.UIMgr.Forms["EasyTouchForm"].gameObject.GetComponent<EasyTouchForm>();
        }
        if (etf == null)
        {
            return;
        }

        isFirst = true;
        etf.Init();

        // The "New joystick" and "EasyCollider" children are always shown or hidden together by
        // the two helpers below.
        if (_isHidden)
        {
            CloseNewjoystick();
        }
        else
        {
            OpenNewjoystick();
        }

        if (_Guide)
        {
            Global.NewbinGuideMgr.OpenNewbinGuideById(1);
        }

    }
    public void CloseForm()
    {
        if (Global.UIMgr.Forms.ContainsKey("EasyTouchForm"))
        {
            // Removing the dictionary entry makes later ContainsKey checks treat the panel as
            // absent, so the next OpenForm loads it anew.
            GameObject.Destroy(Global.UIMgr.Forms["EasyTouchForm"]);
            Global.UIMgr.Forms.Remove("EasyTouchForm");
            etf = null;
        }
    }

    public void CloseNewjoystick()
    {
        if (etf != null)
        {
            etf.gameObject.transform.FindChild("New joystick").gameObject.SetActive(false);
            etf.gameObject.transform.FindChild("EasyCollider").gameObject.SetActive(false);
        }
    }

    public void OpenNewjoystick()
    {
        if (etf != null)
        {
            etf.gameObject.transform.FindChild("New joystick").gameObject.SetActive(true);
            etf.gameObject.transform.FindChild("EasyCollider").gameObject.SetActive(true);
        }
    }

    public void setRadialSprite(float angle)
    {
        if (etf != null)
        {
            // Maps angle 0..1 onto fill 0.123..1.0: 0 gives 0.123, 0.5 gives 0.5615, and 1 gives
            // 1.0.
            etf.RadialSprite.fillAmount = angle * 0.877f + 0.123f;
        }
    }

    public void setRadialSpriteActive(bool isActive)
    {        
        if (etf != null)
        {            
            // Turning on is skipped while the fill sits at or below the 0.123 floor, that is,
            // while the last mapped angle was 0 or less.
            if (isActive == true && etf.RadialSprite.fillAmount <= 0.123f)
            {
                return;
            }
            etf.RadialSprite.enabled = isActive;
            // The fill is then reset from maxStrength using the same mapping as setRadialSprite.
            etf.RadialSprite.fillAmount = Global.RoleMgr.roleControl.maxStrength * 0.877f + 0.123f;
        }
    }

    public void EasyTouchInit()
    {
        float w = Screen.width;
        float h = Screen.height;
        // Screens narrower than 5:3 shrink both radial sprites by aspect × 3/5, so 1024×768 gives
        // 1.333 × 0.6 = 0.8. The scale multiplies the current localScale, so repeated calls
        // compound.
        if (w / h <1.66666666f)
        {
            float times = w / h * 3 / 5;
            etf.RadialSprite.transform.localScale *= times;
            etf.RadialSpriteBg.transform.localScale *= times;
        }
    }

    public bool isEasyTouchMove;
    bool _isHidden;
    bool _Guide;
    public void IsEasyTouchMove(bool isMove)
    {
        // Only a real change closes the form; the role's EasyTouchMoveLater then runs 0.2 s later
        // through MonoBehaviour.Invoke.
        if (isEasyTouchMove == isMove)
        {
            return;
        }
        isEasyTouchMove = isMove;
        CloseForm();
        Global.RoleMgr.roleControl.Invoke("EasyTouchMoveLater", 0.2f);
    }
}
