/*
 * Drives the player character in a 2D physics scene. Joystick events turn the model, set the
 * rigidbody velocity and move the on-screen knob, while a 0.05 s repeating tick spends and refills
 * a stamina fill bar to decide the sprint multiplier. Init must run before movement, since it
 * subscribes to the static joystick events and starts the repeating ticks; ReInit removes both.
 * Each frame, Update sets the depth from the map, extends the recorded path and advances a
 * tutorial step that ends in a scripted tween to a grid cell. A box disguise swaps model and
 * collider, and a powder disguise ends as soon as the character moves; both share mesh
 * vertex-alpha effects driven by repeating invokes.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using Utils;

/// <summary>
/// 主角
/// </summary>
public class RoleControl : MonoBehaviour {
    /// <summary>
    /// 主角模型对象
    /// </summary>
    public GameObject RoleModel;
    /// <summary>
    /// 盒子模型对象
    /// </summary>
    public GameObject boxModel;
    /// <summary>
    /// 模型镜头转动
    /// </summary>
    public TweenRotation tweenRotate;
    /// <summary>
    /// 模型碰撞器
    /// </summary>
    public PolygonCollider2D modelColloder;
    /// <summary>
    /// 盒子碰撞器
    /// </summary>
    public PolygonCollider2D boxColloder;
    /// <summary>
    /// 临时保存动画对象
    /// </summary>
    private GameObject modelTemp;
    /// <summary>
    /// 动画对象
    /// </summary>
    public Animation roleAnim;
    /// <summary>
    /// 移动速度
    /// </summary>
    float speed = 1.4f;
    /// <summary>
    /// 目标位置
    /// </summary>
    private Vector2 aimPos = new Vector2(0, 0);
    /// <summary>
    /// 最后方向
    /// </summary>
    private Vector2 LastPos = new Vector2(0, 0); //记录上次移动方向

    /// <summary>
    /// 记录上次添加的点集合
    /// </summary>
    private Vector2 lasttickpos= new Vector2(0, 0);
    /// <summary>
    /// 记录最后的点
    /// </summary>
    private bool LastPosError = false;
    /// <summary>
    /// 当前节点信息
    /// </summary>
    public Vector2 inGridVector = new Vector2(0, 0);

    /// <summary>
    /// 虚拟屏幕大小
    /// </summary>
    private Vector2 ScreenSize = Vector2.zero;
    /// <summary>
    /// 是否能移动中
    /// </summary>
    bool isCanMove = true;
    /// <summary>
    /// 按下点
    /// </summary>
    Vector3 PressedPosition = Vector3.zero;
    /// <summary>
    /// 抬起点
    /// </summary>
    Vector3 DownPosition = Vector3.zero;
    /// <summary>
    /// 移动过的偏移量
    /// </summary>
    Vector3 OffSetPosition = Vector3.zero;
    /// <summary>
    /// 最后偏移量
    /// </summary>
    Vector3 offset = Vector3.zero;


    /// <summary>
    /// 当前角色世界z坐标高度
    /// </summary>
    public float charaWorldZ = 0;

    /// <summary>
    /// 是否盒状态
    /// </summary>
    [HideInInspector]
    public bool isBoxState = false;
    /// <summary>
    /// 主角开始的位置
    /// </summary>
    [HideInInspector]
    public Vector2 firstPosition;
    /// <summary>
    /// 阴影
    /// </summary>
    public SpriteRenderer shadow;
    /// <summary>
    /// 盒子材质
    /// </summary>
    public Texture[] boxSkin;
    /// <summary>
    /// 盒子金属
    /// </summary>
    public SkinnedMeshRenderer BoxSkinMesh;
    /// <summary>
    /// 摇杆赋予
    /// </summary>
    private EasyJoystick m_EJ;
    /// <summary>
    /// 摇杆按下抬起
    /// </summary>
    private bool m_IsDown = false;
    /// <summary>
    /// 能否摇杆生效
    /// </summary>
    private bool isEasyTouchMove = false;
    /// <summary>
    /// PC按下抬起
    /// </summary>
    private bool isPressDown = false;

    /// <summary>
    /// Kept by OnJoyTouchUp so that JoyStickReturn, invoked 0.06 s later, can reach the same
    /// joystick.
    /// </summary>
    private MovingJoystick joystick;

    /// <summary>
    /// PC按下
    /// </summary>
    private bool isPressed = false;
    /// <summary>
    /// 摄钉朝向
    /// </summary>
    private Camera camera;

    /// <summary>
    /// 是否能移动
    /// </summary>
    private bool IsMove = false;
    /// <summary>
    /// 是否加速
    /// </summary>
    [HideInInspector]
    public bool isAddSpeed = false;
    /// <summary>
    /// 控制是否能点击移动摇杆抬起主角恢复站立
    /// </summary>
    [HideInInspector]
    public bool m_roleMoving = false;
    /// <summary>
    /// 最大体力
    /// </summary>
    [HideInInspector]
    public float maxStrength = 1;
    /// <summary>
    /// 玩家移动加速
    /// </summary>
    [HideInInspector]
    public float AddSpeed = 1;
    /// <summary>
    /// 加速倍率
    /// </summary>
    [HideInInspector]
    public float SpeedGrade = 1;
    /// <summary>
    /// 体力消耗
    /// </summary>
    float costPowerUnit;
    /// <summary>
    /// 体力恢复
    /// </summary>
    float recoverPowerUnit;
    /// <summary>
    /// Copied from the Main component on the main camera in Init and exposed read-only through PC.
    /// </summary>
    [HideInInspector]
    public bool isPC = false;


    /// <summary>
    /// 藏宝图指路线指示
    /// </summary>
    Vector2 m_TreasureFirst = Vector2.zero;

    /// <summary>
    /// Set when the tutorial touch is taken in OnJoyTouchDown, and cleared by Update once the
    /// character is at least 1 unit from m_TreasureFirst.
    /// </summary>
    bool m_isCalculateGuideTreasure = false;

    /// <summary>
    /// Caches the screen size and doubles the box model's run clip speed, so the box form animates
    /// faster than the character model at the same velocity.
    /// </summary>
    void Start() {
        ScreenSize = new Vector2(Screen.width, Screen.height);
        boxModel.GetComponent<Animation>()["role_run"].speed = 2.0f;
    }

    /// <summary>
    /// Handles every joystick move event, but only "New joystick" steers; any other joystick name
    /// stops the body instead. The facing angle is measured clockwise from straight up. It is
    /// unwrapped against the model's current yaw, then either tweened or snapped, and finally
    /// turned back into a velocity scaled by speed and AddSpeed.
    /// </summary>
    void OnJoyMove(MovingJoystick move) {
        if (move.joystickName == "New joystick") {
            float aimAngle = 0;
            // Vector3.Angle only returns 0 to 180, so the left half is mirrored. Axis (1,0) gives
            // 90, (-1,0) gives 360-90=270, and (0,1), whose x is not positive, gives 360.
            if (move.joystickAxis.x > 0) {
                aimAngle =
                Vector3.Angle(Vector3.up, new Vector3(move.joystickAxis.x, move.joystickAxis.y, 0));
            }
            else {
                aimAngle =
                360 - Vector3.Angle(Vector3.up, new Vector3(move.joystickAxis.x, move.joystickAxis.y, 0));
            }
            float localY = tweenRotate.transform.localRotation.eulerAngles.y;
            if (localY > 360) { localY %= 360; }
            // Shifts the target by a full turn so it lies within 180 degrees of the current yaw.
            // For localY 10 and aimAngle 350 the difference is 340, so the target becomes -10 and
            // the turn is 20 degrees rather than 340.
            if (aimAngle - localY > 180) {
                aimAngle -= 360;
            }
            else if (localY - aimAngle > 180) {
                aimAngle += 360;
            }
            //缓动滚向新朝向
            // Turns of more than 100 degrees are tweened over 0.3 s; smaller ones snap straight
            // away.
            if (Mathf.Abs(localY - aimAngle) > 100) {
                tweenRotate = UITweener.Begin<TweenRotation>(tweenRotate.gameObject, 0.3f);
                tweenRotate.from = new Vector3(0, localY, 0);
                tweenRotate.to = new Vector3(0, aimAngle, 0);
                tweenRotate.duration = 0.3f;
                tweenRotate.ignoreStop = true;
                tweenRotate.Play();
            }
            else {
                RoleModel.transform.localRotation = Quaternion.Euler(new Vector3(0, aimAngle, 0));
            }
            //播放人物移动动画
            if (!roleAnim.IsPlaying("role_run")) {
                roleAnim.Play("role_run");
            }
            Global.CRole.PlayerDirection = new Vector2(move.joystickAxis.x, move.joystickAxis.y);
            // Rebuilds a direction of length 0.6 from the unwrapped angle. Adding or removing 360
            // leaves sin and cos unchanged, so only the joystick direction matters here, not its
            // magnitude.
            aimPos.x = 0.6f * Mathf.Sin(aimAngle * 3.14f / 180);
            aimPos.y = 0.6f * Mathf.Cos(aimAngle * 3.14f / 180);

            Vector3 dir = new Vector3(aimPos.x, aimPos.y, 0);
            dir = transform.TransformDirection(dir);
            dir *= 0.5f;
            dir *= speed;
            dir *= AddSpeed;
            // TransformDirection keeps length, so the speed is 0.6*0.5*1.4*3 = 1.26 units per
            // second, or about 1.64 when AddSpeed is 1.3.
            rigidbody2D.velocity = new Vector2(dir.x * 3.0f, dir.y * 3.0f);

            // Moves the on-screen knob with the stick, at a radius of 65 in the default mode or 58
            // when isEasyTouchMove is set.
            if (Global.EasyTouchFormMgr.easyColliderMove != null) {
                if (!isEasyTouchMove) {
                    Global.EasyTouchFormMgr.easyColliderMove.transform.localPosition =
                        new Vector3(move.joystickAxis.x * 65, 65 * move.joystickAxis.y, 0);
                } else {
                    Global.EasyTouchFormMgr.easyColliderMove.transform.localPosition =
                        new Vector3(move.joystickAxis.x * 58, 58 * move.joystickAxis.y, 0);
                }
                
            }
        }
        else {
            // Events from any other joystick stop the body.
            rigidbody2D.velocity = Vector2.zero;          
        }

        // Looked up only while still unset, so the scene search runs once.
        if (m_EJ == null) {
            m_EJ = FindObjectOfType<EasyJoystick>();
        }
    }

    /// <summary>
    /// Cancels any pending invokes of itself and clears isCanMove back to true.
    /// </summary>
    void TweenRotateReturn() {
        CancelInvoke("TweenRotateReturn");
        isCanMove = true;
    }

    /// <summary>
    /// Stops the body and returns to the stand clip when the stick is released after moving;
    /// m_roleMoving going false stops stamina being spent.
    /// </summary>
    void On_JoystickMoveEnd(MovingJoystick move) {
        
        if (move.joystickName == "New joystick") {
            m_roleMoving = false;
            roleAnim.Play("role_stand");
            rigidbody2D.velocity = Vector2.zero;
            Global.audioMgr.PlayAudio("walk", true, false);
        }
    }

    /// <summary>
    /// In the isEasyTouchMove mode the stick is recentred at once and again 0.06 s later through
    /// JoyStickReturn, which then schedules SetEasyTouchPosition. In the other mode the touch area
    /// shrinks back from the 75 set on touch down and the knob is recentred.
    /// </summary>
    void OnJoyTouchUp(MovingJoystick move) {
        if (move.joystickName == "New joystick") {
            if (isEasyTouchMove) {
                move.joystick.transform.localPosition = Vector3.zero;
                move.joystick.JoystickPositionOffset = Vector2.zero;
                joystick = move;
                Invoke("JoyStickReturn", 0.06f);
            } else {
                move.joystick.TouchSize = 27;
                if (Global.EasyTouchFormMgr.easyColliderMove != null)
                    Global.EasyTouchFormMgr.easyColliderMove.transform.localPosition = Vector3.zero;
            }
        }
        m_IsDown = false;
    }

    /// <summary>
    /// The first touch during the treasure tutorial step records the start position and arms the
    /// distance check in Update. It then moves the guide dialog on, and the isEasyTouch flag is
    /// cleared so this happens only once.
    /// </summary>
    void OnJoyTouchDown(MovingJoystick move) {
        if (move.joystickName == "New joystick") {
            //点击后任务结束
            if ((Global.NewbinGuideMgr.TreauresGuide != null) && Global.NewbinGuideMgr.TreauresGuide.isEasyTouch) {
                Global.NewbinGuideMgr.TreauresGuide.isEasyTouch = false;
                m_TreasureFirst = new Vector2(transform.localPosition.x, transform.localPosition.y);
                m_isCalculateGuideTreasure = true;
                Global.NewbinGuideMgr.TreauresGuide.isEasyTouch = false;
                Global.NewbinGuideMgr.guideForm01.OnClickDialogReturn(7);
            }
            if (!isEasyTouchMove) { move.joystick.TouchSize = 75; }
        }
        m_IsDown = true;
    }

    /// <summary>
    /// m_roleMoving is the flag FixedUpdateSpeed checks before it spends stamina.
    /// </summary>
    void OnJoyMoveStart(MovingJoystick move) {
        if (move.joystickName == "New joystick") {
            m_roleMoving = true;
            Global.audioMgr.PlayAudio("walk", true, false);
        }
    }

    /// <summary>
    /// Runs 0.06 s after touch up, so joystick must already be set by OnJoyTouchUp.
    /// </summary>
    void JoyStickReturn() {
        joystick.joystick.JoystickPositionOffset = Vector2.zero;
        if (Global.EasyTouchFormMgr.easyColliderMove != null)
        Global.EasyTouchFormMgr.easyColliderMove.transform.localPosition = Vector3.zero;
        if (isEasyTouchMove) {
            Invoke("SetEasyTouchPosition", 0.06f);
        }
    }

    /// <summary>
    /// Does nothing until the easy-touch form exists.
    /// </summary>
    void SetEasyTouchPosition() {
        if (Global.EasyTouchFormMgr.etf != null) { Global.EasyTouchFormMgr.etf.SetTouchPositon(); }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init() {//角色控制
        // Resets stamina display and animation, then subscribes the five joystick handlers to
        // static events, which keep this object referenced until ReInit removes them.
        maxStrength = 1;
        Global.EasyTouchFormMgr.setRadialSprite(1.0f);
        Global.EasyTouchFormMgr.setRadialSpriteActive(false);
        roleAnim.Play("role_stand");
        EasyJoystick.On_JoystickMove += new EasyJoystick.JoystickMoveHandler(OnJoyMove);
        EasyJoystick.On_JoystickMoveEnd += new EasyJoystick.JoystickMoveEndHandler(On_JoystickMoveEnd);
        EasyJoystick.On_JoystickTouchUp += new EasyJoystick.JoystickTouchUpHandler(OnJoyTouchUp);
        EasyJoystick.On_JoystickTouchStart += new EasyJoystick.JoystickTouchStartHandler(OnJoyTouchDown);
        EasyJoystick.On_JoystickMoveStart += new EasyJoystick.JoystickMoveStartHandler(OnJoyMoveStart);

        // The spawn point is the first entry of the shared role path, and firstPosition then
        // serves as the last recorded point for Update.
        firstPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
        Global.RoleMgr.rolePath.Add(firstPosition);

        Main main = Camera.main.GetComponent<Main>();

        isEasyTouchMove = Global.EasyTouchFormMgr.isEasyTouchMove;
        isPC = main.isPC;

        // Must run before recoverPowerUnit is computed, because the recovery rate is derived from
        // SpeedGrade.
        SetRoleAddSpeed();

        costPowerUnit = 0.01f;

        // With SpeedGrade 1 the bar refills by 0.0025 per 0.05 s tick, full in 20 s; with 1.3 it
        // refills by 0.00325, full in about 15.4 s.
        recoverPowerUnit = SpeedGrade / 400;

        // Both repeating ticks start here and are cancelled only by ReInit.
        InvokeRepeating("FixedUpdateSpeed", 0.0f, 0.05f);
        
        Global.RoleMgr.TreasureEvaluate = 0;
        Global.RoleMgr.seconds = 0;
        InvokeRepeating("SignUpdate", 0.0f, 0.1f);
    }

    /// <summary>
    /// Refills first and then spends while sprinting and moving. The net drain at grade 1.3 is
    /// 0.01-0.00325 = 0.00675 per tick, so a full bar lasts about 148 ticks, roughly 7.4 s.
    /// </summary>
    private void FixedUpdateSpeed() {
        if (Pause.isStop) { return; }
        if (Global.MainFormMgr.mainform == null) { return; }
        if (Global.MainFormMgr.mainform.spPower.fillAmount < 1f) {
            Global.MainFormMgr.mainform.spPower.fillAmount += recoverPowerUnit;
        }
        if (isAddSpeed && m_roleMoving == true) {
            // Once the bar is at or below one tick's cost, the multiplier drops to 1 and nothing
            // more is spent; recovery then lifts it above the cost again.
            if (Global.MainFormMgr.mainform.spPower.fillAmount <= costPowerUnit) {
                AddSpeed = 1f;
            } else {//加速中
                AddSpeed = SpeedGrade;
                Global.MainFormMgr.mainform.spPower.fillAmount -= costPowerUnit;
            }
        }
    }

    /// <summary>
    /// 重初始化
    /// </summary>
    public void ReInit() {//反初始化
        // Removing new delegate instances works because delegates to the same method on the same
        // target compare equal, so this undoes the subscriptions made in Init.
        EasyJoystick.On_JoystickMove -= new EasyJoystick.JoystickMoveHandler(OnJoyMove);
        EasyJoystick.On_JoystickMoveEnd -= new EasyJoystick.JoystickMoveEndHandler(On_JoystickMoveEnd);
        EasyJoystick.On_JoystickTouchUp -= new EasyJoystick.JoystickTouchUpHandler(OnJoyTouchUp);
        EasyJoystick.On_JoystickTouchStart -= new EasyJoystick.JoystickTouchStartHandler(OnJoyTouchDown);
        EasyJoystick.On_JoystickMoveStart -= new EasyJoystick.JoystickMoveStartHandler(OnJoyMoveStart);
        CancelInvoke("FixedUpdateSpeed");
        CancelInvoke("SignUpdate");
    }


    /// <summary>
    /// The tutorial check, depth, and path recording run even while paused; only the powder check
    /// is skipped by the pause gate.
    /// </summary>
    void Update() {//角色更新
        if (m_isCalculateGuideTreasure) {
            if (Vector2.Distance(m_TreasureFirst, new Vector2(transform.localPosition.x, transform.localPosition.y)) >= 1f) {
                m_isCalculateGuideTreasure = false;
                Global.NewbinGuideMgr.TreauresGuide.HidePos.SetActive(true);
                EasyTouchGuide();
            }
        }

        Global.CRole.PlayerPosX = transform.localPosition.x;
        Global.CRole.PlayerPosY = transform.localPosition.y;
        
        // The z value comes from the map height at the current x and y, overwriting whatever z the
        // physics or tweens left.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Global.SceneMgr.getMapZ(transform.localPosition.x, transform.localPosition.y));
        
        // A path point is added only after moving at least 0.3 units from the last one, so small
        // jitter adds no points.
        if (Vector2.Distance(firstPosition, new Vector2(transform.localPosition.x, transform.localPosition.y)) >= 0.3f) {
            firstPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
            Global.RoleMgr.UpdateRolePath(firstPosition);
        }


        if (Pause.isStop) { return; }
        // The powder effect lasts only while the character stays exactly where it was applied; any
        // change of local position cancels it.
        if (isUsePowderBox && PowderBoxPosition != transform.localPosition) {
            isUsePowderBox = false;
            UseToolsByPowderBox(false);
        }
    }

    /// <summary>
    /// Runs every 0.1 s and keeps pointing the player at the return sign once the final treasure
    /// has been taken.
    /// </summary>
    private void SignUpdate() {
        if (Global.RoleMgr.isGetFinalTreasure && Global.SceneMgr.SignReturnObj != null) {
            Global.MainFormMgr.GiveASignForPlayer(Global.SceneMgr.SignReturnObj.transform.position);
        }
    }

    //打开摇杆新手引导
    private void EasyTouchGuide() {
        // Stops the character and hides the joystick and tool box, then waits 0.2 s before the
        // scripted walk starts.
        rigidbody2D.velocity = Vector2.zero;
        roleAnim.Play("role_stand");
        Global.EasyTouchFormMgr.CloseNewjoystick();
        Global.MainFormMgr.RemoveToolBox(false);
        Invoke("GuideNextToHideTreasure", 0.2f);
    }

    //引导传送跳下水桶
    private void GuideNextToHideTreasure() {
        // Walks to grid cell (5,8); when the tween finishes it calls ArrivalHiddenTreasure on the
        // role control object.
        MoveToPosition(Global.RoleMgr.roleControl.gameObject, new Vector2(5, 8), "ArrivalHiddenTreasure");
    }

    private bool boxMustReturn = false;//必须要归位

    /// <summary>
    /// 使用盒子
    /// </summary>
    /// <param name="isMissing"></param>
    /// <param name="isGiveUp"></param>
    public void usToolByBox(bool isMissing, bool isGiveUp = false,int boxId = 1) {
        if (isMissing) {
            //禁用粉盒子
            if (!Global.RoleMgr.isCanPowderNext) {
                isUsePowderBox = false;
                UseToolsByPowderBox(false);
            }
            // Swapping colliders and RoleModel makes every later animation and rotation call act
            // on the box, and the camera zooms in from 0.97 to 0.42.
            isBoxState = true;
            modelColloder.enabled = false;
            boxColloder.enabled = true;
            modelTemp = RoleModel;
            RoleModel = boxModel;
            GetComponentInChildren<Camera>().orthographicSize = 0.42f;
            RoleModel.transform.localRotation = modelTemp.transform.localRotation;
            modelTemp.SetActive(false);
            RoleModel.SetActive(true);
            //加载皮肤
            BoxSkinMesh.material.mainTexture = boxSkin[boxId - 1];
            roleAnim = RoleModel.GetComponent<Animation>();
            roleAnim.Play("role_stand");
            shadow.enabled = false;
        } else {
            // Restores the character at once, turns off any NPC doubt animation, re-allows the box
            // and stops the movement timer.
            if (isGiveUp) {
                isBoxState = false;
                modelColloder.enabled = true;
                boxColloder.enabled = false;
                if (boxColliderView != null) {
                    NpcViewTrigger npcViewTrigger = boxColliderView.gameObject.GetComponent<NpcViewTrigger>();
                    if (npcViewTrigger != null) {
                        npcViewTrigger.PlayDoubtAnim(false);
                    }
                }
                RoleModel = modelTemp;
                RoleModel.transform.localRotation = boxModel.transform.localRotation;
                GetComponentInChildren<Camera>().orthographicSize = 0.97f;
                RoleModel.SetActive(true);
                boxModel.SetActive(false);
                roleAnim = RoleModel.GetComponent<Animation>();
                roleAnim.Play("role_stand");
                if (Global.RoleMgr.isCanPowderNext) { shadow.enabled = true; }
                //允许下次箱子使用
                Global.RoleMgr.isCanBoxNext = true;
                //箱子使用时间标记
                Global.RoleMgr.useBoxLastTime = 1;
                CancelInvoke("BoxTimer");
            } else {
                // Resets the flash counters and starts the fade sequence every 0.06 s instead of
                // restoring at once.
                cBox = 0;
                cBoxAll = 0;
                isAddBox = true;
                InvokeRepeating("BoxMissingByFlash", 0.0f, 0.06f);
            }
        }
    }
    /// <summary>
    /// Only the first qualifying trigger starts BoxTimer; it is cleared on exit or when the box is
    /// lost.
    /// </summary>
    private bool isBoxFirst = false;//是否第一次碰到盒子
    /// <summary>
    /// The NPC view collider last entered, used to toggle its doubt animation.
    /// </summary>
    private Collider2D boxColliderView;
    private bool boxMoving = false;
    private int boxMoveTime = 0;
    [HideInInspector]
    public bool isStopBox = false;
    /// <summary>
    /// cBox is the current step of the flash, from 0 to 10, and cBoxAll counts ticks since the fade
    /// started.
    /// </summary>
    private int cBox = 0;
    private int cBoxAll = 0;
    private bool isAddBox = true;

    /// <summary>
    /// Flashes the mesh alpha from 1 to 0 and back over 20 ticks. At tick 70 (about 4.2 s) cBox is
    /// 10 and the character model comes back; ticks 71 to 80 raise alpha from 0.1 back to 1, and
    /// tick 80 ends the sequence.
    /// </summary>
    private void BoxMissingByFlash() {
        if (Pause.isStop) { return; }
        cBoxAll++;
        if (isAddBox) {
            cBox++;
        } else {
            cBox--;
        }
        MeshFilter actorMesh = gameObject.GetComponent<MeshFilter>();
        Color[] colors = actorMesh.mesh.colors;
        // Alpha is 0.1*(10-cBox): cBox 1 gives 0.9 and cBox 10 gives 0.
        for (int i = colors.Length - 1; i >= 0; i--) {
            colors[i].a = 0.1f * (10 - cBox);
        }
        actorMesh.mesh.colors = colors;
        if (cBox == 10) {
            isAddBox = false;
        }
        if (cBox == 0) {
            isAddBox = true;
        }
        // Same restore steps as the give-up branch of usToolByBox.
        if (cBoxAll == 70) {
            isBoxState = false;
            modelColloder.enabled = true;
            boxColloder.enabled = false;
            if (boxColliderView != null) {
                NpcViewTrigger npcViewTrigger = boxColliderView.gameObject.GetComponent<NpcViewTrigger>();
                if (npcViewTrigger != null) {
                    npcViewTrigger.PlayDoubtAnim(false);
                }
            }
            RoleModel = modelTemp;
            RoleModel.transform.localRotation = boxModel.transform.localRotation;
            GetComponentInChildren<Camera>().orthographicSize = 0.97f;
            RoleModel.SetActive(true);
            boxModel.SetActive(false);
            roleAnim = RoleModel.GetComponent<Animation>();
            roleAnim.Play("role_stand");
            if (Global.RoleMgr.isCanPowderNext) { shadow.enabled = true; }
        }
        // The box can only be used again once the whole fade has finished.
        if (cBoxAll == 80) {
            Global.RoleMgr.isCanBoxNext = true;
            Global.RoleMgr.useBoxLastTime = 1;
            CancelInvoke("BoxMissingByFlash");
            CancelInvoke("BoxTimer");
        }
    }

    /// <summary>
    /// Starts watching for movement when the box enters a view trigger. It requires isCanDrugNext,
    /// and for NPC views it also requires the box to work on that NPC type and the model flag to be
    /// set.
    /// </summary>
    private void BoxOnTriggerEnter2D(Collider2D other) {
        if (!Global.RoleMgr.isCanDrugNext) { return; }
        NpcViewTrigger npcViewTrigger = other.gameObject.GetComponent<NpcViewTrigger>();
        if (npcViewTrigger != null) {
            if (!npcViewTrigger.npcCon.npcTypeInfo.npcToolsType.isBoxEffective) { return; }
            if (!npcViewTrigger.npcCon.modelIsReally) { return; }
        }
        // A second trigger entered while already watching is ignored and does not replace
        // boxColliderView.
        if (isBoxFirst) { return; }
        boxColliderView = other;
        InvokeRepeating("BoxTimer", 0.1f, 0.1f);
        boxLastPosition = transform.position;
        boxMoveTime = 0;
        isBoxFirst = true;
    }

    /// <summary>
    /// Leaving any trigger except an NPC view the box does not affect stops the watch and clears
    /// the NPC's doubt animation.
    /// </summary>
    private void BoxOnTriggerExit2D(Collider2D other) {
        NpcViewTrigger npcViewTrigger = other.gameObject.GetComponent<NpcViewTrigger>();
        if (npcViewTrigger != null && !npcViewTrigger.npcCon.npcTypeInfo.npcToolsType.isBoxEffective) { return; }
        CancelInvoke("BoxTimer");
        boxMoving = false;
        isBoxFirst = false;

        if (npcViewTrigger != null) { 
            npcViewTrigger.PlayDoubtAnim(false); }
    }

    private void BodyOnTriggerEnter2D(Collider2D collider) {
    }

    private void BodyOnTriggerExit2D(Collider2D collider) {
    }

    /// <summary>
    /// Runs every 0.1 s while inside an NPC view. Movement shows the NPC's doubt animation, and
    /// standing still for one tick hides it again. Thirty moving ticks in a row, about 3 s, lose
    /// the box through the fading path.
    /// </summary>
    private void BoxTimer() {//计时器处理缓慢
        if (Pause.isStop) { return; }
        // isStopBox clears the watch state for one tick, but BoxTimer itself keeps running.
        if (isStopBox) {
            isStopBox = false;
            boxLastPosition = Vector3.zero;
            boxMustReturn = false;
            boxMoving = false;
            boxMoveTime = 0;
            return;
        }
        // boxLastPosition is the position from the previous tick; the first difference starts a new run of
        // movement and resets its count.
        if (boxLastPosition != transform.position && !boxMoving) {
            NpcViewTrigger npcViewTrigger = boxColliderView.gameObject.GetComponent<NpcViewTrigger>();
            if (npcViewTrigger != null) {
                npcViewTrigger.PlayDoubtAnim(true);
            }
            boxMoveTime = 0;
            boxMoving = true;
        }
        if (boxMoving) {
            // One unmoved tick ends the run, so the 30-tick count needs continuous movement.
            if (boxLastPosition == transform.position) {
                if (boxColliderView != null) {
                    NpcViewTrigger npcViewTrigger = boxColliderView.gameObject.GetComponent<NpcViewTrigger>();
                    if (npcViewTrigger != null) {
                        npcViewTrigger.PlayDoubtAnim(false);
                    }
                }
                boxMoving = false;
                return;
            }
            boxLastPosition = transform.position;
            boxMoveTime++;
            // The box is lost here: the timer stops and usToolByBox(false) starts the fade.
            if (boxMoveTime == 30) {
                if (boxColliderView != null) {
                    NpcViewTrigger npcViewTrigger = boxColliderView.gameObject.GetComponent<NpcViewTrigger>();
                    if (npcViewTrigger != null) {
                        npcViewTrigger.PlayDoubtAnim(false);
                    }
                }
                CancelInvoke("BoxTimer");
                boxMoving = false;
                isBoxFirst = false;
                usToolByBox(false);
            }
        }
    }

    /// <summary>
    /// Position at the previous BoxTimer tick, set on trigger entry and on each moving tick.
    /// </summary>
    private Vector3 boxLastPosition = Vector3.zero;

    //药粉逻辑
    public SpriteRenderer spPowderBox;
    /// <summary>
    /// Local position when the powder was applied, compared every frame in Update.
    /// </summary>
    private Vector3 PowderBoxPosition = Vector3.zero;
    private bool isUsePowderBox = false;

    /// <summary>
    /// 开启药品或取消
    /// </summary>
    /// <param name="isEffect"></param>
    public void UseToolsByPowderBox(bool isEffect = true) {
        if (isEffect) {
            PowderBoxPosition = transform.localPosition;
            isUsePowderBox = true;
            shadow.enabled = false;
        }
        //开启或关闭药粉显示
        spPowderBox.gameObject.SetActive(isEffect);
        gameObject.GetComponent<MeshRenderer>().enabled = !isEffect;
        if (!isEffect) {
            Global.RoleMgr.isCanPowderNext = true;
            if (!isBoxState) { shadow.enabled = true; }
        }
    }

    //药剂逻辑
    private int cDrug = 0;
    /// <summary>
    /// cDrug steps from 0 to 50 and back, and isAddDrug holds the direction.
    /// </summary>
    private bool isAddDrug = true;
    /// <summary>
    /// 开始使用药水，或取消
    /// </summary>
    /// <param name="isEffect"></param>
    public void UseToolsByDrug(bool isEffect = true) {
        if (!Global.RoleMgr.isCanPowderNext) {
            UseToolsByPowderBox(false);
        }
        if (isEffect) {
            cDrug = 0;
            isAddDrug = true;
            InvokeRepeating("RichDrug", 0.0f, 0.02f);
        } else {
            CancelInvoke("RichDrug");
            MeshFilter actorMesh = gameObject.GetComponent<MeshFilter>();
            Color[] colors = actorMesh.mesh.colors;
            for (int i = colors.Length - 1; i >= 0; i--) {
                colors[i].a = 1;
            }
            actorMesh.mesh.colors = colors;
        }
    }
    /// <summary>
    /// 增加人的透明度
    /// </summary>
    private void RichDrug() {
        if (Pause.isStop) { return; }
        if (isAddDrug) {
            cDrug++;
        } else {
            cDrug--;
        }
        MeshFilter actorMesh = gameObject.GetComponent<MeshFilter>();
        Color[] colors = actorMesh.mesh.colors;
        for (int i = colors.Length - 1; i >= 0; i--) {
            colors[i].a = 0.01f * cDrug;
        }
        actorMesh.mesh.colors = colors;
        if (cDrug == 50) {
            isAddDrug = false;
        }
        if (cDrug == 0) {
            isAddDrug = true;
        }
    }

    /// <summary>
    /// 移动到新手指导开场到达位置
    /// </summary>
    /// <param name="gameObj"></param>
    /// <param name="position"></param>
    /// <param name="methord"></param>
    public void MoveToPosition(GameObject gameObj, Vector2 position, string methord) {
        Global.RoleMgr.isCanRoleStand = false;
        roleAnim.Play("role_run");
        //计算距离
        float distance = 0;
        Vector2 positionCoord = Global.CNPCMgr.GridToCoordinateXY(position);

        distance = Vector2.Distance(new Vector2(transform.localPosition.x, transform.localPosition.y), positionCoord);

        float angle = 0;

        // x and y point from the target to the character, so the angle is for the reverse
        // direction and 180 is added to face the target.
        float x = transform.localPosition.x - positionCoord.x;
        float y = transform.localPosition.y - positionCoord.y;

        if (x > 0) {
            angle =
            Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
        } else {
            angle =
            360 - Vector3.Angle(Vector3.up, new Vector3(x, y, 0));
        }

        RoleModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 180 + angle, 0));

        // The target passed to Begin is replaced by the from and to set below, and the z of both
        // is ignored.
        TweenPosition tweenPosition = 
            TweenPosition.Begin(
            gameObject, distance, new Vector3(x, y, 0));

        tweenPosition.IgnoreZ = true;

        tweenPosition.ignoreTimeScale = false;
        tweenPosition.from = transform.localPosition;
        tweenPosition.to = new Vector3(positionCoord.x, positionCoord.y, 0);
        tweenPosition.ignoreStop = true;
        tweenPosition.eventReceiver = gameObj;
        tweenPosition.callWhenFinished = methord;
        tweenPosition.duration = distance;
        tweenPosition.Play();
    }

    /// <summary>
    /// 达到指定点位触发隐藏宝藏
    /// </summary>
    private void ArrivalHiddenTreasure() {
        Global.RoleMgr.isCanRoleStand = true;
        roleAnim.Play("role_stand");
        Global.NewbinGuideMgr.TreauresGuide.OpenForm();
    }


    /// <summary>
    /// 设置加速倍率
    /// </summary>
    public void SetRoleAddSpeed() {
        string key = PlayerPrefs.GetString("asd", "n");
        if (key != "n") {
            switch (key) {
                case "a":
                    SpeedGrade = 1.3f;
                    break;
                case "s":
                    SpeedGrade = 1.3f;
                    break;
                case "d":
                    SpeedGrade = 1.3f;
                    break;
            }
        }
    }

    /// <summary>
    /// Opens the easy-touch form, re-reads its mode flag so later touch handling follows it, and
    /// places the stick.
    /// </summary>
    void EasyTouchMoveLater() {
        
        Global.EasyTouchFormMgr.OpenForm(false);
        isEasyTouchMove = Global.EasyTouchFormMgr.isEasyTouchMove;
        SetEasyTouchPosition();
    }

    /// <summary>
    /// PC适用标识位
    /// </summary>
    public bool PC {
        get { return isPC; }
    }
    
    /// <summary>
    /// 移动摇杆标位
    /// </summary>
    public bool TouchMoving {
        get { return isEasyTouchMove; }
    }

    
}
