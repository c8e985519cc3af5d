/*
 * Switches the main camera between following the role and a zoomed whole-map view, driven by
 * EasyTouch pinches. A large enough pinch-in first saves Main.isCanClick into isThrowTool and
 * clears it. It then stops the role, applies CameraData.scaledCameraOSize, turns CameraFollow off,
 * centres on (mapOffsetX, mapHeight / 2) and hides the joystick and bag icon; one second later,
 * pinchLater clears pinch. While pinch is false, any touch in Update or a pinch-out restores the
 * saved flag, turns CameraFollow back on and sets CameraData.pinchOut so CameraFollow resets the
 * size. Outside scene "0-1", holding the joystick blocks pinch-in.
 */
using UnityEngine;

public class MapScale : MonoBehaviour
{
    /// <summary>
    /// Set when the zoom was entered from the tutorial step. On return, the tutorial path opens
    /// guide 5 instead of reopening the joystick.
    /// </summary>
    [HideInInspector]
    public bool isGuide = false;
    /// <summary>
    /// Set on each zoom and cleared only by reset, so it tells reset whether a zoom has happened
    /// since the last reset.
    /// </summary>
    private bool isScaled = false;
    /// <summary>
    /// True while a pinch-in may zoom; false once zoomed, when a touch or a pinch-out may return.
    /// </summary>
    private bool pinch = true;
    /// <summary>
    /// False while the joystick is held, which blocks pinch-in.
    /// </summary>
    private bool isEffect = true;
    private bool isThrowTool = false;
    void OnEnable()
    {
        // Each handler added here is removed in OnDisable, so disabling stops the callbacks and
        // re-enabling does not add them twice.
        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;

        EasyJoystick.On_JoystickTouchUp += OnJoyTouchUp;
        EasyJoystick.On_JoystickTouchStart += OnJoyTouchDown;
    }

    void OnDisable()
    {
        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_PinchOut -= On_PinchOut;

        EasyJoystick.On_JoystickTouchUp -= OnJoyTouchUp;
        EasyJoystick.On_JoystickTouchStart -= OnJoyTouchDown;

    }

    void OnJoyTouchUp(MovingJoystick move)
    {
        isEffect = true;
    }

    void OnJoyTouchDown(MovingJoystick move)
    {
        if (Global.SceneMgr.SceneNameNow == "0-1")
            return;
        isEffect = false;
         
    }

    private void On_PinchIn(Gesture gesture)
    {
        // Pinches with a deltaPinch under 40 are ignored, the same threshold On_PinchOut uses.
        if (gesture.deltaPinch < 40 || !isEffect)
        {
            return;
        }

        if (pinch)
        {
            // The current value is saved before it is cleared, so each way out can put it back.
            isThrowTool = Camera.main.GetComponent<Main>().isCanClick; //角色是否可以投放道具
            Camera.main.GetComponent<Main>().isCanClick = false;

            // A moving role is stopped and shown standing before the view changes.
            if (Global.RoleMgr.roleControl != null && Global.RoleMgr.roleControl.rigidbody2D.velocity != Vector2.zero)
            {
                Global.RoleMgr.roleControl.rigidbody2D.velocity = Vector2.zero;
                Global.RoleMgr.roleControl.roleAnim.Play("role_stand");
            }

            #region 新手引导
            if (Global.NewbinGuideMgr.isCanScale)
            {
                Global.NewbinGuideMgr.isCanScale = false;
                isGuide = true;
                //新手对话
                try
                {
                    Global.NewbinGuideMgr.RemoveGuide(2);
                }
                catch (UnityException)
                {
                    
                }
                
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "點擊任何位置都可以返回。", 5, DialogType.LeftUp, true, false, null);
            }
            else
            {
                // Item throwing is given back on each way out that leaves the view unscaled.
                if (Global.SceneMgr.SceneNameNow == "0-1" || Global.EasyTouchFormMgr.etf == null)
                {
                    Camera.main.GetComponent<Main>().isCanClick = isThrowTool;
                    return;
                }

                // No zoom happens while the EasyTouch form's "New joystick" child is inactive.
                if (!Global.EasyTouchFormMgr.etf.gameObject.transform.FindChild("New joystick").gameObject.activeSelf)
                {
                    Camera.main.GetComponent<Main>().isCanClick = isThrowTool;
                    return;
                }


            }
            #endregion
            // While this guide flag is set, the zoom is cancelled and the saved flag is restored.
            if (Global.NewbinGuideMgr.isGuidingForScale)
            {
                Camera.main.GetComponent<Main>().isCanClick = isThrowTool;
                return;
            }
            isScaled = true;
            camera.orthographicSize = CameraData.scaledCameraOSize;
            Global.EasyTouchFormMgr.CloseNewjoystick();
            GetComponent<CameraFollow>().enabled = false;
            // Centres on the map's horizontal offset and half its height, using the values
            // CameraData derived from the map.
            transform.position = new Vector3(CameraData.mapOffsetX, CameraData.mapHeight / 2, transform.localPosition.z);
            Global.MainFormMgr.CloseBagIcon();
            // Once pinch is false, Update treats any touch as a request to return, so this
            // one-second delay keeps the fingers still on the screen from ending the zoom at once.
            Invoke("pinchLater", 1f);
        }
    }

    private void pinchLater()
    {
        pinch = false;
    }

    private void On_PinchOut(Gesture gesture)
    {
        if (gesture.deltaPinch < 40)
        {
            return;
        }

        // Acts only when zoomed. Unlike Update, it always reopens the joystick and ignores
        // isGuide.
        if (!pinch)
        {
            Camera.main.GetComponent<Main>().isCanClick = isThrowTool;

            pinch = true;
            CameraData.pinchOut = true;
            GetComponent<CameraFollow>().enabled = true;
            Global.EasyTouchFormMgr.OpenNewjoystick();
            Global.MainFormMgr.OpenBagIcon();
        }
    }

    /// <summary>
    /// Re-arms pinching and camera follow and shows the bag icon, but only if a zoom has happened
    /// since the last reset; it does not change Main.isCanClick or the joystick.
    /// </summary>
    public void reset()
    {
        if (isScaled)
        {
            isEffect = true;
            isScaled = false;
            pinch = true;
            CameraData.pinchOut = true;
            GetComponent<CameraFollow>().enabled = true;
            Global.MainFormMgr.OpenBagIcon();
        }
    }


    void Update()
    {

        if (!pinch)
        {
            // Any touch count above zero ends the zoom, including a tap meant for a button.
            if (Input.touchCount > 0)
            {
                pinch = true;
                Camera.main.GetComponent<Main>().isCanClick = isThrowTool;
                // In the tutorial path, the dialog closes, the tool box is removed and guide 5
                // opens instead of the joystick.
                if (isGuide)
                {
                    isGuide = false;
                    Global.NewbinGuideMgr.CloseDialog();
                    Global.MainFormMgr.RemoveToolBox(false, false);
                   
                    Global.NewbinGuideMgr.OpenNewbinGuideById(5);
                }
                else
                {
                    Global.EasyTouchFormMgr.OpenNewjoystick();
                    Global.MainFormMgr.OpenBagIcon();
                }
                CameraData.pinchOut = true;
                GetComponent<CameraFollow>().enabled = true;
            }
        }

    }
    /// <summary>
    /// Unity calls only a method named exactly OnGUI, so these two test buttons appear only if
    /// something else calls this method.
    /// </summary>
    void aOnGUI()
    {
        if (GUI.Button(new Rect(100, 20, 100, 40), "屏幕缩放（测试隐藏宝物）"))
        {
            isThrowTool = Camera.main.GetComponent<Main>().isCanClick; //角色是否可以投放道具
            Camera.main.GetComponent<Main>().isCanClick = false;

            #region 新手引导
            if (Global.NewbinGuideMgr.isCanScale)
            {
                Global.NewbinGuideMgr.isCanScale = false;
                isGuide = true;
                //新手对话
                Global.NewbinGuideMgr.RemoveGuide(2);
                Global.NewbinGuideMgr.ShowDialog(this.gameObject, "點擊任何位置都可以返回。", 5, DialogType.LeftUp, true, false, null);
            }
            else if (Global.CRole.LevelInfo[0].PlayingStage == 1 && Global.CRole.LevelInfo[0].PlayingLevel == 1)
            {
                // Stage 1, level 1, read from the single LevelInfo entry, gets no zoom from this
                // button.
                return;
            }
            #endregion
            if (Global.NewbinGuideMgr.isGuidingForScale)
                return;
            isScaled = true;
            camera.orthographicSize = CameraData.scaledCameraOSize;
            Global.EasyTouchFormMgr.CloseNewjoystick();
            GetComponent<CameraFollow>().enabled = false;
            transform.position = new Vector3(CameraData.mapOffsetX, CameraData.mapHeight / 2, transform.localPosition.z);
            Global.MainFormMgr.CloseBagIcon();
            Invoke("pinchLater", 1f);
        }
        // Mirrors the touch return in Update, but without needing pinch to be false first.
        if (GUI.Button(new Rect(230, 20, 100, 40), "屏幕返回（测试隐藏宝物）"))
        {
            Camera.main.GetComponent<Main>().isCanClick = isThrowTool;
            pinch = true;
            if (isGuide)
            {
                isGuide = false;
                Global.NewbinGuideMgr.CloseDialog();
                Global.MainFormMgr.RemoveToolBox(false, false);
                Global.NewbinGuideMgr.OpenNewbinGuideById(5);
            }
            else
            {
                Global.EasyTouchFormMgr.OpenNewjoystick();
                Global.MainFormMgr.OpenBagIcon();
            }
            CameraData.pinchOut = true;
            GetComponent<CameraFollow>().enabled = true;
        }
    }
}
