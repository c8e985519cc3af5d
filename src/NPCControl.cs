/*
 * Drives one NPC: Update keeps its z on the map depth and, while Global.CNPCMgr.isMoving is set,
 * walks it along npcTypeInfo.pathGather by alternating TweenPosition legs and 0.6-second turns,
 * each tween's finish callback releasing the lock the other side waits on. Body and view-cone
 * trigger handlers react to the role, boxes, money, bones, needles, nails and a TV. In most
 * reactions an original clones itself, hides, and lets the stopped copy act; the copy later blinks
 * the original back in through npcControl and fades out to Global.NpcMgr.DestroyShadow. The flags
 * modelIsReally, m_isRunningUp and isNpcStopMoving tell originals and copies apart.
 */
using UnityEngine;
using System;
using CStructs;
using UnityEngine.SceneManagement;

/// <summary>
/// Each copy made with Instantiate(gameObject) carries its own instance of this component, starting
/// from the serialized field values the original had at that moment, so the same methods run on
/// originals and copies and the flags below decide which part an instance plays.
/// </summary>
public class NPCControl : MonoBehaviour
{
    public GameObject model = null;                                                                                         //模型主体
    public GameObject mAnimHappy = null;                                                                                    //开心表情动画
    public GameObject npcMissingAnim = null;                                                                                //渐隐动画
    /// <summary>
    /// Holds the walking path, move speed, CameraId, the isCircle, isPause and isPause2 switches
    /// and the npcToolsType flags that decide which items affect this NPC. Copies receive it by
    /// assignment, and Init scales moveSpeed in place for camera NPCs.
    /// </summary>
    public NpcTypeDetailInfo npcTypeInfo = new NpcTypeDetailInfo();                                         //npc类型信息
    [HideInInspector]
    public bool modelIsReally = true;                                                                              //模型是否为真
    public GameObject mAnimDoubt = null;                                                                                    //怀疑表情动画
    public Animation mAnimNpc = null;                                                                                       //npc的模型动画
    public TweenPosition twePos = null;                                                                                     //这一个TweenPosition脚本
    public TweenRotation npcTweRot = null;                                                                                  //model的TweenRotation 脚本
    public TweenRotation viewTweRot = null;                                                                                 //npcView的TweenRotation 脚本
    public TweenRotation moveShake = null;                                                                                  //view的TweenRotation 脚本
    /// <summary>
    /// Duration of the first and last wobble tween; moveShake2 takes twice as long, so one full
    /// wobble lasts four times this value. Set per NpcType in Init.
    /// </summary>
    private float m_moveShakeTime;                                                                           //相关参数 这个写到父物体上
    /// <summary>
    /// Wobble amplitude in degrees around the rest angle of -90 on z, set per NpcType in Init from
    /// ConstPreference.
    /// </summary>
    private float m_moveShakeAngle;                                                                          //相关参数
    public GameObject npcView = null;                                                                                       //图片的view
    public SpriteRenderer npcViewShort = null;                                                                              //view中的spriteRenderer
    public SpriteRenderer npcViewLong = null;                                                                               //viewK中的spriteRenderer
    public SpriteRenderer spShadow = null;                                                                                  //阴影的spriteRenderer
    public MeshRenderer meshRenderer = null;                                                                                //上层模型的meshRenderer
    /// <summary>
    /// Starts true; TweenPositionReturn clears it when a leg ends, and the next Update takes that
    /// as the signal to start a turn and sets it again at once, so one cleared lock starts one
    /// turn. MakeNPCAppear can also clear it to restart an idle TV watcher.
    /// </summary>
    private bool rotateLock = true;                                                                                //旋转的锁
    /// <summary>
    /// Collider of the item a copy is reacting to: the money or bone in SeeMoneyBone, the needle in
    /// SeeNeedle. SeeMoneyLater2 sets it to null when another NPC already claimed the money, which
    /// the later steps treat as the money being gone.
    /// </summary>
    private Collider2D moneyCollider = null;                                                                                //看到的物体的Collider
    /// <summary>
    /// End point of the leg last started by Update; reset to zero when a camera NPC finishes its
    /// path.
    /// </summary>
    private Vector3 targetPos = new Vector3(0, 0, 0);                                                       //目标位置
    [HideInInspector]
    public bool m_isInit = true;                                                                                     //相关参数
    /// <summary>
    /// Walking direction along pathGather: true steps to higher indices, false walks back on a
    /// back-and-forth path. Circle paths never clear it.
    /// </summary>
    private bool towards = true;                                                                                     //相关参数
    private bool movingLock = true;                                                                                  //相关参数
    [HideInInspector]
    public NPCControl npcControl;                                                                           //相关参数

    /// <summary>
    /// Selects the wobble settings in Init and the sound and touch rules used by the reactions;
    /// dogs and robots never open the failure form on touch.
    /// </summary>
    public NpcType npcType;
    [HideInInspector]
    public bool m_isRunningUp = false;                                                                               //是否正在逃跑
    [HideInInspector]
    public bool moveLock = false;                                                                                    //相关参数在TweenPosition中用于停顿或继续
    /// <summary>
    /// Index into pathGather of the point the next forward leg ends at, or, walking back, of the
    /// point the next leg starts from. The init block sets it to 1, so the first leg is
    /// pathGather[0] to pathGather[1].
    /// </summary>
    private byte m_moveFlag = 0;                                                                      //移动标记
    //摄像机专属
    private bool isCameraNpcMoveOver = false;                                                                      //摄像机专属
    /// <summary>
    /// Lets TweenPositionReturn undo the 1.6 speed factor from Init only once, after the first leg.
    /// </summary>
    private bool isCameraFirst = true;                                                                             //摄像机专属
    /// <summary>
    /// Armed at a path end when npcTypeInfo.isPause is on; the next TweenPositionReturn stands for
    /// NPC_MOVE_PAUSE_TIME before turning.
    /// </summary>
    private bool isMovePause = false;                                                                              //摄像机专属
    /// <summary>
    /// Armed like isMovePause for isPause2, but the pause happens in TweenRotateReturn, after the
    /// turn and before the next leg.
    /// </summary>
    private bool isMovePause2 = false;                                                                             //摄像机专属
    [HideInInspector]
    public GameObject TVObj = null;                                                                         //选中的电视机游戏物体
    [HideInInspector]
    public bool isNpcStopMoving = false;                                                                           //NPC是否在移动
    [HideInInspector]
    public bool isDogRunningUp = false;
    [HideInInspector]
    public bool isDogSeeRoleAross = false;                                                                         //判定狗是否看到玩家
    [HideInInspector]
    public bool isDogFollowRole = false;                                                                           //判定狗是否跟随玩家
    private bool isAdd = true;                                                                                     //渐变专属
    /// <summary>
    /// gc is the fade level in percent, 0 to 100, that GradualChange writes as mesh alpha; gcAll
    /// counts ticks and ends the fade at 700.
    /// </summary>
    private int gc = 0;                                                                                             //渐变专属
    private int gcAll = 0;                                                                                         //渐变专属
    /// <summary>
    /// Copied from MakeNPCAppear's isGuide0_1; lets GradualChange keep running while Pause.isStop
    /// is set.
    /// </summary>
    private bool is0_1 = false;                                                                                    //0_1专属
    /// <summary>
    /// Tick counter for npcMiss; MakeNPCMiss resets it to 120 and the fade ends when it reaches 0.
    /// </summary>
    private int missingc = 100;                                                                             //渐隐数
    /// <summary>
    /// Set from MakeNPCMiss's argument: true keeps this object, hidden, when the fade ends; false
    /// hands it to Global.NpcMgr.DestroyShadow.
    /// </summary>
    private bool isOriginal = false;                                                                               //判断是否为原始本体
    [HideInInspector]
    public bool isCanbeFound = true;                                                                               //防止NPC视角碰撞后造成错乱的判定
    [HideInInspector]
    public bool isSeeTV = false;                                                                                     //NPC是否对电视机感兴趣
    [HideInInspector]
    public bool isSeeTv = false;                                                                                  //NPC是否在看电视
    [HideInInspector]
    public bool isSeeTvExit = false;                                                                              //NPC看见电视机的时候是否被干扰过
    /// <summary>
    /// True when an instance that was already a copy walked to the TV itself instead of cloning;
    /// SeeTVOver then restores the original through NPCRunUp.npcControl.
    /// </summary>
    private bool isTVFenshen = false;                                                                             //判断看电视的npc是否为分身
    private Vector2 TVPoisition = Vector2.zero;                                                                   //电视机的位置
    [HideInInspector]
    public bool isSeeMoney = false;                                                                               //NPC是否看到钱
    [HideInInspector]
    public bool isSeeMoneySeeOther = false;

    [HideInInspector]
    private int MoneyLevel = 3;                                                                            //钱币的等级，默认为大金币，分数为3
    /// <summary>
    /// Set on a barking dog copy that turns to money, so ViewOnTriggerExit2D no longer undoes it
    /// when the role leaves.
    /// </summary>
    private bool m_isDogSeeRoleArossSeeDone = false;
    [HideInInspector]
    public bool isRemoveMoneyState = false;                                                                        //判断是否强制npc跑开
    [HideInInspector]
    public bool seeMoneyTogether = false;                                                                          //等钱能吸引多名NPC
    [HideInInspector]
    public bool isRunningToMoney = false;                                                                        //NPC是否正在向钱靠近
    /// <summary>
    /// "Money" or "Bone", kept so RemoveFormer can pass it to CashForm.
    /// </summary>
    private string toolsName = string.Empty;                                                               //使用的道具名称
    private Vector3 moneyPosition = Vector3.zero;                                                                  //钱的位置
    /// <summary>
    /// On an original, the copy made by SeeFlowerLater; on a copy that saw the flower, itself.
    /// MakeOtherMiss on the original fades this object.
    /// </summary>
    private GameObject FlowerNpcOther = null;                                                               //当对npc喷洒众生花时，camera记录NPC的位置
    private bool isShadowSawFlawer = false;                                                                        //如果是分身看到花，分身需要渐隐

    /// <summary>
    /// Last item collider handed to SeeNeedle or SeeMoneyBone; RemoveFormer reads it.
    /// </summary>
    private Collider2D CollisionObject = null;

    void Start()
    {

    }
    /// <summary>
    /// 模型开始运动
    /// </summary>
    public void Init()
    {
        // Copies moveSpeed to NPCRunUp before the camera factor below, so the running speed never
        // includes the 1.6.
        NPCRunUp NPCRup = gameObject.transform.GetComponent<NPCRunUp>();
        if (NPCRup != null)
        {
            NPCRup.RunSpeed = npcTypeInfo.moveSpeed;
        }
        // Types not listed leave the wobble angle and time unchanged, which is 0 on a fresh
        // component.
        switch (npcType)
        {
            case NpcType.npc_ZhenCha:
                m_moveShakeAngle = ConstPreference.MOVE_SHAKE_ANGLE_ZHENCHA;
                m_moveShakeTime = 1.0f;
                break;
            case NpcType.npc_Nor:
                m_moveShakeAngle = ConstPreference.MOVE_SHAKE_ANGLE_NORMAL;
                m_moveShakeTime = 1.0f;
                // Nor and Robot also speed up the walk clip, by 1.4 and 1.2; the other types keep
                // the clip's own speed.
                mAnimNpc["Take walk"].speed = 1.4f;
                break;
            case NpcType.npc_Woman:
                m_moveShakeAngle = ConstPreference.MOVE_SHAKE_ANGLE_WOMAN;
                m_moveShakeTime = 1.0f;
                break;
            case NpcType.npc_Dog:
                m_moveShakeAngle = ConstPreference.MOVE_SHAKE_ANGLE_DOG;
                m_moveShakeTime = 1.0f;
                break;
            case NpcType.npc_Robot:
                m_moveShakeAngle = ConstPreference.MOVE_SHAKE_ANGLE_ROBOT;
                m_moveShakeTime = 1.0f;
                mAnimNpc["Take walk"].speed = 1.2f;
                break;
        }
        // Camera NPCs run their first leg faster: with moveSpeed 2 the first leg uses 3.2, and
        // TweenPositionReturn divides by 1.6 once to return to 2.
        if (npcTypeInfo.CameraId != 0)
        {                                                                                                  //摄像头出现的情况
            npcTypeInfo.moveSpeed *= 1.6f;
            mAnimNpc.Play("Take run");
        }
        else
        {
            mAnimNpc.Play("Take walk");
        }
        // Starts the endless wobble chain moveShake1, moveShake2, moveShake3 and back to
        // moveShake1 on the moveShake object.
        moveShake1();
        if (npcType != NpcType.npc_Dog)
        {
            // The offset is added to the current local z, so each call to Init moves the object a
            // further 1000, or a further -20 for dogs.
            moveShake.transform.localPosition = moveShake.transform.localPosition + new Vector3(0, 0, 1000);    //相关参数把自己遮起来
        }
        else
        {
            moveShake.transform.localPosition = moveShake.transform.localPosition + new Vector3(0, 0, -20);    //狗被遮起来
        }
    }
    private void sUpdate()
    {
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y,
            Global.SceneMgr.getMapZ(this.transform.localPosition.x, this.transform.localPosition.y));
    }
    void Update()
    {
        // While Pause.isStop is set nothing runs, not even the depth update; the "0-1" scene sets
        // it in the init block. Otherwise z is read from Global.SceneMgr.getMapZ at the current x
        // and y every frame, also while hidden or stopped.
        if (Pause.isStop) return;

        //npc沿z轴的有序迁移
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y,
            Global.SceneMgr.getMapZ(this.transform.localPosition.x, this.transform.localPosition.y));

        // Copies return here, before both path walking and the turn block below.
        if (isNpcStopMoving)
        {
            return;
        }
        // Only leg starts wait for Global.CNPCMgr.isMoving; a turn already unlocked through
        // rotateLock runs below even when it is false.
        if (Global.CNPCMgr.isMoving)
        {
            if (m_isInit)                                                                                       //初始化的相关处理
            {
                m_isInit = false;
                // The NPC is placed on pathGather[0] and faced toward pathGather[1], so at least
                // two points are needed.
                if (npcTypeInfo.pathGather.Count > 1)
                {
                    transform.localPosition = new Vector3(npcTypeInfo.pathGather[0].x, npcTypeInfo.pathGather[0].y,
                        transform.localPosition.z);
                    m_moveFlag = 1;
                    npcTweRot.enabled = false;
                    viewTweRot.enabled = false;
                    float angle = 0f;
                    float vectorX = npcTypeInfo.pathGather[1].x - npcTypeInfo.pathGather[0].x;
                    float vectorY = npcTypeInfo.pathGather[1].y - npcTypeInfo.pathGather[0].y;
                    // Vector3.Angle gives 0 to 180 degrees from up without sign, so the x sign
                    // picks the side: (1,0) gives 90, (-1,0) gives 360 - 90 = 270, and straight up
                    // (0,1) falls into the else branch as 360.
                    if (vectorX > 0)
                    {
                        angle = Vector3.Angle(Vector3.up, new Vector3(vectorX, vectorY, 0));
                    }
                    else
                    {
                        angle = 360f - Vector3.Angle(Vector3.up, new Vector3(vectorX, vectorY, 0));
                    }
                    // The model turns about y and the view cone about z by the same angle.
                    model.transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
                    npcView.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
                    // PlayerDirection is one field on the shared manager, so each NPC that
                    // initialises or turns overwrites it.
                    Global.CNPCMgr.PlayerDirection = new Vector2(vectorX, vectorY);
                }
                else
                {
                    // isMoving belongs to Global.CNPCMgr, so a path with 0 or 1 points stops leg
                    // starts for every NPC of this class.
                    Global.CNPCMgr.isMoving = false;
                    Debug.LogError("本敌人移动数据有错！已停止");
                }
                if (npcTypeInfo.pathGather.Count >= 3)
                {
                    // Equal second and third points mark an NPC that does not patrol: moveLock
                    // stays set so no leg starts, and the wobble tween is restarted and disabled
                    // so the body holds still.
                    if (npcTypeInfo.pathGather[1] == npcTypeInfo.pathGather[2])
                    {                                          //如果NPC一出来就没有移动
                        moveLock = true;                                                                        //禁用了移动
                        moveShake = UITweener.Begin<TweenRotation>(moveShake.gameObject, m_moveShakeTime);      //更新形变
                        moveShake.enabled = false;                                                              //禁用掉形变
                        mAnimNpc.Play("Take stand");
                    }
                }
                //当0_1场景时，隐藏模型
                if (Global.SceneMgr.SceneNameNow == "0-1")
                {
                    // In scene "0-1" the NPC starts hidden and the game paused; GradualChange
                    // keeps running in that state only when MakeNPCAppear is called with
                    // isGuide0_1 true.
                    MakeNPCAppear(false);
                    mAnimNpc.Play("Take stand");
                    Pause.isStop = true;
                }
            }
            // Starting a leg: duration is distance over 0.6 × moveSpeed, so from (0,0) to (3,4)
            // with moveSpeed 2 the leg takes 5 / 1.2 ≈ 4.17 s.
            if (!moveLock)
            {
                twePos.enabled = true;
                moveLock = true;
                // Walking forward the leg runs from point m_moveFlag-1 to m_moveFlag; walking back
                // it runs from m_moveFlag to m_moveFlag-1.
                float vectorX = npcTypeInfo.pathGather[towards ? m_moveFlag : m_moveFlag - 1].x -
                                npcTypeInfo.pathGather[towards ? m_moveFlag - 1 : m_moveFlag].x;
                float vectorY = npcTypeInfo.pathGather[towards ? m_moveFlag : m_moveFlag - 1].y -
                                npcTypeInfo.pathGather[towards ? m_moveFlag - 1 : m_moveFlag].y;         //计算位移所需要的坐标
                float duration = Mathf.Sqrt(vectorX * vectorX + vectorY * vectorY) / (0.6f * npcTypeInfo.moveSpeed); //计算位移时间 *2是为了和旋转协调
                // UITweener.Begin returns the TweenPosition on that object reset for the new
                // duration, so the field takes the returned component.
                twePos = UITweener.Begin<TweenPosition>(twePos.gameObject, duration);                       //对位移的属性进行覆盖
                if (towards || npcTypeInfo.isCircle)
                {                                                                            //如果是顺序运动
                    twePos.from = new Vector3(npcTypeInfo.pathGather[m_moveFlag - 1].x,
                        npcTypeInfo.pathGather[m_moveFlag - 1].y, transform.localPosition.z);
                    targetPos = new Vector3(npcTypeInfo.pathGather[m_moveFlag].x,
                        npcTypeInfo.pathGather[m_moveFlag].y, transform.localPosition.z);
                    twePos.to = targetPos;
                    twePos.duration = duration;
                    twePos.Play();
                    twePos.eventReceiver = gameObject;
                    twePos.callWhenFinished = "TweenPositionReturn";                                        //NPC移动的回调，继续移动
                    // After starting the leg, m_moveFlag already names the next target, which the
                    // turn block below uses: after walking 0 to 1 it is 2, so the turn faces
                    // pathGather[2] - pathGather[1].
                    m_moveFlag++;
                    // On a 4-point path the leg 2 to 3 raises m_moveFlag to 4 = Count. A camera
                    // NPC keeps 4 and sets isCameraNpcMoveOver; a circle path resets it to 1, so
                    // the next leg is pathGather[0] to pathGather[1]; a back-and-forth path drops
                    // it to 3 and clears towards, so the next leg is 3 to 2.
                    if (m_moveFlag == npcTypeInfo.pathGather.Count)
                    {
                        //摄像头出现的情况
                        if (npcTypeInfo.CameraId != 0)
                        {
                            //移动到最后时，摄像头的情况
                            isCameraNpcMoveOver = true;
                            // Camera NPCs skip the pause flags below.
                            return;
                        }
                        else if (npcTypeInfo.isCircle)                                                               //如果是循环轨迹
                        {
                            m_moveFlag = 1;
                        }
                        else //如果是往复轨迹
                        {
                            towards = false;
                            m_moveFlag--;
                        }
                        // Pauses are armed only at the ends of the path, never between inner
                        // points.
                        if (npcTypeInfo.isPause) isMovePause = true;
                        if (npcTypeInfo.isPause2) isMovePause2 = true;
                    }
                }
                else
                {
                    // Walking back, m_moveFlag drops by one per leg; when it hits 0 the leg 1 to 0
                    // has just started, so it turns forward again with m_moveFlag 1 and the next
                    // leg is 0 to 1.
                    twePos.from = new Vector3(npcTypeInfo.pathGather[m_moveFlag].x,
                        npcTypeInfo.pathGather[m_moveFlag].y, transform.localPosition.z);
                    targetPos = new Vector3(npcTypeInfo.pathGather[m_moveFlag - 1].x,
                        npcTypeInfo.pathGather[m_moveFlag - 1].y, transform.localPosition.z);
                    twePos.to = targetPos;
                    twePos.duration = duration;
                    twePos.eventReceiver = gameObject;
                    twePos.callWhenFinished = "TweenPositionReturn";
                    twePos.Play();
                    m_moveFlag--;
                    if (m_moveFlag == 0)
                    {
                        towards = true;
                        m_moveFlag++;
                        if (npcTypeInfo.isPause) isMovePause = true;
                        if (npcTypeInfo.isPause2) isMovePause2 = true;
                    }
                }
            }
        }
        // Turn toward the next leg over 0.6 s, using the same index rule as the leg code so the
        // direction matches the leg that starts after TweenRotateReturn.
        if (!rotateLock)
        {                                                                                       //如果可以改变方向
            rotateLock = true;                                                                                  //上方向锁
            float angle = 0f;
            float vectorX = npcTypeInfo.pathGather[towards ? m_moveFlag : m_moveFlag - 1].x -
                            npcTypeInfo.pathGather[towards ? m_moveFlag - 1 : m_moveFlag].x;
            float vectorY = npcTypeInfo.pathGather[towards ? m_moveFlag : m_moveFlag - 1].y -
                            npcTypeInfo.pathGather[towards ? m_moveFlag - 1 : m_moveFlag].y;         //计算方向所需要的坐标
            if (vectorX > 0)
            {
                angle = Vector3.Angle(Vector3.up, new Vector3(vectorX, vectorY, 0));
            }
            else
            {
                angle = 360f - Vector3.Angle(Vector3.up, new Vector3(vectorX, vectorY, 0));
            }
            npcTweRot = UITweener.Begin<TweenRotation>(npcTweRot.gameObject, 0.6f);
            viewTweRot = UITweener.Begin<TweenRotation>(viewTweRot.gameObject, 0.6f);
            float nowAngle1 = npcTweRot.transform.localRotation.eulerAngles.y;
            float nowAngle2 = viewTweRot.transform.localRotation.eulerAngles.z;
            if (nowAngle1 > 360f)
            {
                nowAngle1 %= 360f;
            }
            if (nowAngle2 > 360f)
            {
                nowAngle2 %= 360f;
            }
            // Picks the shorter way round from the model's current y angle: current 10 and target
            // 350 differ by 340, so the target becomes -10; current 350 and target 10 make it 370.
            if (angle - nowAngle1 > 180f)
            {
                angle -= 360f;
            }
            else if (nowAngle1 - angle > 180f)
            {
                angle += 360f;
            }

            npcTweRot.from = new Vector3(0, nowAngle1, 0);
            npcTweRot.to = new Vector3(0, angle, 0);
            npcTweRot.duration = 0.6f;
            // The view tween starts from its own z angle but ends at the target computed against
            // the model's angle.
            viewTweRot.from = new Vector3(0, 0, nowAngle2);
            viewTweRot.to = new Vector3(0, 0, angle);
            viewTweRot.duration = 0.6f;
            npcTweRot.ignoreTimeScale = false;
            viewTweRot.ignoreTimeScale = false;
            npcTweRot.Play();
            viewTweRot.Play();
            // Only the view tween reports completion; the model tween has the same 0.6 s duration
            // and is not waited on.
            viewTweRot.eventReceiver = gameObject;
            viewTweRot.callWhenFinished = "TweenRotateReturn";
            Global.CNPCMgr.PlayerDirection = new Vector2(vectorX, vectorY);
        }
    }

    /// <summary>
    /// 位移结束后的回调
    /// </summary>
    void TweenPositionReturn()
    {
        // A pause armed at a path end makes the NPC stand, clears the flag and calls this method
        // again after NPC_MOVE_PAUSE_TIME, so the second call continues normally.
        if (isMovePause)
        {
            mAnimNpc.Play("Take stand");
            isMovePause = false;
            Invoke("TweenPositionReturn", ConstPreference.NPC_MOVE_PAUSE_TIME);
            return;
        }
        // First leg finished: undo Init's 1.6 speed factor for camera NPCs.
        if (npcTypeInfo.CameraId != 0 && isCameraFirst)
        {
            isCameraFirst = false;
            npcTypeInfo.moveSpeed /= 1.6f;
            mAnimNpc.Play("Take walk");
        }
        // A camera NPC that reached its last point resets every path field to its starting value
        // and deactivates itself; if the object is activated again, the next moving Update repeats
        // the init block from pathGather[0].
        if (isCameraNpcMoveOver && npcTypeInfo.CameraId != 0) //npc的运动结束且为摄像头的情况
        {
            moveLock = false;
            rotateLock = true;
            targetPos = new Vector3(0, 0, 0);
            m_isInit = true;
            towards = true;
            m_moveFlag = 0;
            movingLock = true;
            isCameraFirst = true;
            isCameraNpcMoveOver = false;
            gameObject.SetActive(false);
        }
        else //如果不是摄像头
        {
            // Ordinary case: freeze the wobble during the turn and unlock the turn block in
            // Update.
            moveShake.enabled = false;
            rotateLock = false;                                                                                 //旋转的锁解开
        }
    }
    /// <summary>
    /// 旋转完成后的回调
    /// </summary>
    void TweenRotateReturn()
    {
        // Same pause pattern for isPause2, waiting before the next leg instead of before the turn.
        if (isMovePause2)
        {
            mAnimNpc.Play("Take stand");
            isMovePause2 = false;
            Invoke("TweenRotateReturn", ConstPreference.NPC_MOVE_PAUSE_TIME);
            return;
        }
        // Restores the walk clip after a stand pause without restarting it when it already plays.
        if (!mAnimNpc.IsPlaying("Take walk"))
        {
            mAnimNpc.Play("Take walk");
        }
        moveShake.enabled = true;                                                                           //形变解锁
        // Clearing moveLock lets the next Update start a leg, closing the leg and turn cycle.
        moveLock = false;                                                                                   //移动解锁
    }

    /// <summary>
    /// 判定人物与NPC相遇
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter2D(Collider2D other)
    {
        // Body trigger. A hidden or faded instance ignores contacts unless it is a running copy.
        if (!modelIsReally && !m_isRunningUp)
            return;                                                // 是否为真 是否正在逃跑
        switch (other.tag)
        {
            // Touching the role opens the failure form unless this is a running copy, the NPC
            // cannot be found, a powder or drug state on the role covers this NPC's tool flags, or
            // the NPC is a dog or robot.
            case "Role":
                //是否已经逃跑 捡起道具
                if (m_isRunningUp || !isCanbeFound) break;
                //是否能被药粉效果
                if (!Global.RoleMgr.isCanPowderNext && npcTypeInfo.npcToolsType.isPretendEffective) break;
                //是否能被药水效果
                if (!Global.RoleMgr.isCanDrugNext && npcTypeInfo.npcToolsType.isMedicineEffective) break;
                //判定类型，不是狗和机器人则NPC抓走角色
                if (npcType == NpcType.npc_Dog || npcType == NpcType.npc_Robot) break;
                Global.FailedTipsMgr.OpenForm();
                break;
            // A box ends the game only for NPCs whose isBoxEffective is set, after the same
            // running, found and drug checks; useBoxLastTime is zeroed first.
            case "Box":
                //是否已经逃跑 捡起道具
                if (m_isRunningUp || !isCanbeFound) break;
                //是否能被药水效果 npcToolsType全0
                if (!Global.RoleMgr.isCanDrugNext && npcTypeInfo.npcToolsType.isMedicineEffective) break;
                //是否能被纸箱效果    npc类型情况
                if (!npcTypeInfo.npcToolsType.isBoxEffective) break;
                Global.RoleMgr.useBoxLastTime = 0;
                Global.FailedTipsMgr.OpenForm();
                break;
            case "Bone":
                if (m_isRunningUp)
                    break;
                break;
            // Needles and nails act only on NPCs whose tool flags allow them; the nail goes
            // through SeeRoleLater with the order "VertigoNail".
            case "Needle":
                if (!npcTypeInfo.npcToolsType.isNeedleEffective)
                {
                    break;
                }
                SeeNeedle(other);
                break;
            case "VertigoNail":
                if (!npcTypeInfo.npcToolsType.isPoisonEffective)
                {
                    break;
                }
                SeeRoleLater(other, "VertigoNail");
                break;
            // Contact with a TV only remembers the object.
            case "TV":
                TVObj = other.gameObject;
                break;
        }
    }

    /// <summary>
    /// 判定某物体是否进入了视锥
    /// </summary>
    /// <param name="other"></param>
    void ViewOnTriggerEnter2D(Collider2D other)
    {
        //是否为nave模式
        if (!modelIsReally && !m_isRunningUp && !isDogRunningUp) return;
        // View-cone entries. Money reacts once per NPC (isSeeMoney) and only when isMoneyEffective
        // is set; unless isAcrossWall, a 3-unit RaycastAll toward the money decides line of sight.
        switch (other.tag)
        {
            case "Money":
                //如果已经看到了钱
                if (isSeeMoney) break;

                //判断使用的道具是否有效
                if (!npcTypeInfo.npcToolsType.isMoneyEffective) break;

                //判断前方有无阻挡, 计算夹角，获取碰撞射线，判断射线碰撞，拿到tag，
                if (!npcTypeInfo.isAcrossWall)
                {
                    // Physics2D.RaycastAll returns hits ordered by distance: an Untagged hit
                    // before any Money hit leaves the whole method, a Money hit ends the scan and
                    // proceeds, and a ray that meets neither also proceeds.
                    RaycastHit2D[] hitMulti =
                        Physics2D.RaycastAll(new Vector2(transform.position.x, transform.position.y), new Vector2(other.transform.position.x - this.transform.position.x, other.transform.position.y - this.transform.position.y), 3f);
                    if (hitMulti != null)
                    {
                        int MultiLen = hitMulti.Length;
                        for (int i = 0; i < MultiLen; i++)
                        {
                            if (hitMulti[i].transform.CompareTag("Untagged")) return;
                            if (hitMulti[i].transform.CompareTag("Money")) break;
                        }
                    }
                }
                SeeMoneyBone(other, "Money");
                break;
            // Bones need isBoneEffective and skip the wall test.
            case "Bone":
                if (isSeeMoney) break;
                if (!npcTypeInfo.npcToolsType.isBoneEffective) break;
                SeeMoneyBone(other, "Bone");
                break;
            case "VertigoNail":
                if (m_isRunningUp) break;

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs while something stays in the view cone. After SeeRoleLater the original is hidden with
    /// modelIsReally false and its copy has m_isRunningUp set, so both return early and the role is
    /// not spotted again each frame.
    /// </summary>
    void ViewOnTriggerStay2D(Collider2D other)
    {
        if (!modelIsReally && !m_isRunningUp && !isDogRunningUp)
        {
            return;
        }
        // The role in view is spotted unless this NPC is running, busy with money, or held off by
        // a powder or drug state.
        if (other.CompareTag("Role"))
        {
            if (m_isRunningUp) return;
            if (isSeeMoney) return;
            //是否能被药粉效果
            if (!Global.RoleMgr.isCanPowderNext && npcTypeInfo.npcToolsType.isPretendEffective)
                return;
            //是否能被药水效果
            if (!Global.RoleMgr.isCanDrugNext && npcTypeInfo.npcToolsType.isMedicineEffective) return;
            SeeRoleLater(other);
        }
        else if (other.CompareTag("Box"))
        {
            // A box in view counts as a sighting only for NPCs whose isBoxEffective is false; for
            // the others the box hides the role.
            if (m_isRunningUp)
                return;
            if (npcTypeInfo.npcToolsType.isBoxEffective)
                return;
            //是否能被药粉效果
            if (!Global.RoleMgr.isCanPowderNext && npcTypeInfo.npcToolsType.isPretendEffective)
            {
                return;
            }
            //是否能被药水效果
            if (!Global.RoleMgr.isCanDrugNext && npcTypeInfo.npcToolsType.isMedicineEffective)
            {
                return;
            }
            SeeRoleLater(other);
        }
    }
    /// <summary>
    /// 当物体离开NPC的视野，如果物体是人物，调用狗的技能观察者情况
    /// </summary>
    /// <param name="other"></param>
    void ViewOnTriggerExit2D(Collider2D other)
    {
        //如果已经逃脱了那么判断物体的模式
        if (!modelIsReally && !isDogSeeRoleAross)
        {
            return;
        }
        switch (other.tag)
        {
            case "Role":
                // For the barking copy the role leaving stops the repeated DogAudio; unless the
                // copy has since turned to money, the original then reappears and the copy fades
                // out.
                if (isDogSeeRoleAross)
                {
                    CancelInvoke("DogAudio");
                }
                if (m_isDogSeeRoleArossSeeDone)
                {
                    return;
                }
                if (isDogSeeRoleAross)
                {
                    DogSeeRoleArossMiss();
                }
                break;
            case "Money":
                break;
            default:
                break;
        }
    }
    #region 面板出现消失时的方法
    /// <summary>
    /// True blinks the NPC back in through GradualChange and restores sprites and collider at the
    /// end; false hides it at once. Hiding does not stop Update, so a hidden original keeps walking
    /// its path and reappears further along.
    /// </summary>
    public void MakeNPCAppear(bool isAppear, bool isGuide0_1 = false)
    {                                                             //出现和消失方法
        is0_1 = isGuide0_1;
        if (isAppear)
        {                                                                                               //出现时,包含渐变状态，出现方法,可修改，但是缓慢更改比较好。
            // Restart the counters so the fade-in begins at alpha 0 with 700 ticks to go.
            gc = 0;
            gcAll = 0;
            isAdd = true;
            InvokeRepeating("GradualChange", 0f, 0.004f);
            // Restarts a TV watcher standing idle on a patrolling path: with both locks set, both
            // tweens off and pathGather[1] different from pathGather[2], clearing rotateLock makes
            // Update turn and then resume walking.
            if (moveLock && rotateLock && isSeeTV && !viewTweRot.enabled && !twePos.enabled && npcTypeInfo.pathGather.Count >= 3 && npcTypeInfo.pathGather[1] != npcTypeInfo.pathGather[2])
            {
                rotateLock = false;
            }
        }
        else
        {                                                                                                          //注意，反遮罩方法写入要一层层写上去
            // Hiding sets vertex alpha, both view sprites and the shadow to 0 and disables the
            // PolygonCollider2D so the body trigger stops firing.
            MeshFilter component = GetComponent<MeshFilter>();
            Color[] colourArray = component.mesh.colors;
            for (int i = colourArray.Length - 1; i >= 0; i--)
            {
                colourArray[i].a = 0f;
            }
            component.mesh.colors = colourArray;
            Color color1 = this.npcViewShort.color;
            color1.a = 0f;
            this.npcViewShort.color = color1;
            Color color2 = this.npcViewLong.color;
            color2.a = 0f;
            this.npcViewLong.color = color2;
            Color color3 = this.spShadow.color;
            color3.a = 0f;
            this.spShadow.color = color3;
            this.modelIsReally = false;
            this.transform.GetComponent<PolygonCollider2D>().enabled = false;
        }
    }
    /// <summary>
    /// One fade tick. gc rises to 100, falls to 0 and repeats: ticks 1 to 100 go up, 101 to 200
    /// down and so on, so after 700 ticks the mesh has blinked three times and ends at gc 100,
    /// alpha 1.0.
    /// </summary>
    private void GradualChange()
    {
        //岛屿一新手教学时，不出现NPC
        if (Pause.isStop && !is0_1) return;
        gcAll++;
        if (isAdd)
        {
            gc++;
        }
        else
        {
            gc--;
        }
        // MeshFilter.mesh gives this object its own mesh instance, so changing its colors leaves
        // other NPCs using the same asset untouched.
        MeshFilter component = GetComponent<MeshFilter>();
        Color[] colourArray = component.mesh.colors;
        for (int i = colourArray.Length - 1; i >= 0; i--)
        {
            colourArray[i].a = 0.01f * gc;
        }
        component.mesh.colors = colourArray;

        if (gc == 100) isAdd = false;
        if (gc == 0) isAdd = true;
        // Only at the end do the view sprites, shadow, modelIsReally and collider come back, so
        // the NPC cannot see or catch during the blink.
        if (gcAll == 700)
        {
            CancelInvoke("GradualChange");
            Color color1 = this.npcViewShort.color;
            color1.a = 1f;
            this.npcViewShort.color = color1;
            Color color2 = this.npcViewLong.color;
            color2.a = 1f;
            this.npcViewLong.color = color2;
            Color color3 = this.spShadow.color;
            color3.a = 1f;
            this.spShadow.color = color3;
            modelIsReally = true;
            transform.GetComponent<PolygonCollider2D>().enabled = true;
        }
    }
    /// <summary>
    /// 渐隐
    /// </summary>
    public void MakeNPCMiss(bool isOriginal = false)
    {
        this.isOriginal = isOriginal;
        npcMissingAnim.SetActive(true);                                                                 //渐隐动画出现
        missingc = 120;
        Color color3 = this.spShadow.color;
        color3.a = 0f;
        this.spShadow.color = color3;
        Color color1 = this.npcViewShort.color;
        color1.a = 0f;
        this.npcViewShort.color = color1;
        Color color2 = this.npcViewLong.color;
        color2.a = 0f;
        this.npcViewLong.color = color2;
        InvokeRepeating("npcMiss", 0f, 0.0031f);                                                       //持续调用渐隐
        if (isOriginal)
        {                                                                                            //如果是本体
            modelIsReally = false;
            transform.GetComponent<PolygonCollider2D>().enabled = false;
        }
        else
        {
            npcView.SetActive(false);                                                                   //不然的话，直接干掉
        }
    }

    /// <summary>
    /// Unlike GradualChange this always stops while paused. Alpha is 0.01 × (missingc - 20),
    /// floored at 0: the first tick (missingc 119) gives 0.99, tick 100 reaches 0, and the last 20
    /// ticks keep it at 0.
    /// </summary>
    private void npcMiss()
    {
        if (Pause.isStop)
            return;
        missingc--;
        MeshFilter component = GetComponent<MeshFilter>();
        Color[] colourArray = component.mesh.colors;
        for (int i = colourArray.Length - 1; i >= 0; i--)
        {
            colourArray[i].a = 0.01f * ((missingc < 20 ? 20 : missingc) - 20);
        }
        component.mesh.colors = colourArray;
        if (missingc == 0)
        {
            CancelInvoke("npcMiss");
            // The original ends invisible and comes back only through a later MakeNPCAppear(true).
            if (isOriginal)                                                                             //如果是本体...那么让你recover
            {
                MeshFilter component1 = GetComponent<MeshFilter>();
                Color[] colourArray1 = component.mesh.colors;
                for (int i = colourArray1.Length - 1; i >= 0; i--)
                {
                    colourArray1[i].a = 0f;
                }
                component1.mesh.colors = colourArray1;
                Color color1 = this.npcViewShort.color;
                color1.a = 0f;
                this.npcViewShort.color = color1;
                Color color2 = this.npcViewLong.color;
                color2.a = 0f;
                this.npcViewLong.color = color2;
                Color color3 = this.spShadow.color;
                color3.a = 0f;
                this.spShadow.color = color3;
                isOriginal = false;
                npcMissingAnim.SetActive(false);
            }
            else
            {
                Global.NpcMgr.DestroyShadow(gameObject);                                              //如果不是本体，让他死
            }
        }
    }
    #endregion

    #region 看到人进入NPC类型的视角中后的方法

    /// <summary>
    /// Handles this NPC spotting the role, or being hit by a nail when order is "VertigoNail". A
    /// sighting hands the chase to a copy run by NPCRunUp and hides the original; a nail makes the
    /// NPC a helper in Global.RoleMgr.npcHelpObj.
    /// </summary>
    private void SeeRoleLater(Collider2D other, string order = "")
    {
        // A TV watcher first leaves the NpcTelevision and records the interruption in isSeeTvExit.
        if (isSeeTv)
        {
            NpcTelevision tvtemp = TVObj.GetComponent<NpcTelevision>();
            if (tvtemp != null)
            {
                isSeeTvExit = true;
                tvtemp.RemoveNpc(gameObject);
            }
        }
        if (order != "VertigoNail")                                                                         //如果不是晕船道具被击中
        {
            // Counted before the visibility checks, so sightings that the checks below reject are
            // counted too.
            Global.NpcMgr.NpcRealizeCount++;
            // Ray from 0.3 below the NPC toward the role position, 3 units long, layer mask 1 so
            // only the Default layer is hit; results come ordered by distance.
            RaycastHit2D[] hitMulti = Physics2D.RaycastAll(new Vector2(transform.position.x, transform.position.y - 0.3f),
                new Vector2(Global.CRole.PlayerPosX - this.transform.position.x, Global.CRole.PlayerPosY - this.transform.position.y), 3f, 1);
            if (hitMulti != null)
            {
                int MultiLen = hitMulti.Length;
                //判断是否隔墙（道具状态）
                for (int i = 0; i < MultiLen; i++)
                {
                    // First pass: an Enter-tagged hit nearer than the role's RolePosition or
                    // roleWall collider cancels the sighting.
                    if (hitMulti[i].transform.CompareTag("Enter"))
                    {
                        return;
                    }

                    if (hitMulti[i].transform.CompareTag("RolePosition") ||
                        hitMulti[i].transform.CompareTag("roleWall"))
                    {
                        break;
                    }
                }
                //判断是否隔墙
                for (int i = 0; i < MultiLen; i++)
                {
                    // Second pass: an Untagged hit before the role counts as a wall and cancels
                    // the sighting; a dog behind such a wall starts barking instead through
                    // DogSeeRoleAcross.
                    if (hitMulti[i].transform.CompareTag("Untagged"))
                    {
                        if (npcType == NpcType.npc_Dog)
                        {
                            DogSeeRoleAcross();
                        }
                        return;
                    }
                    // 判断是否被人挡住视野
                    if (hitMulti[i].transform.CompareTag("Enemy") && i > 2)
                    {
                        // Enemy hits block only from the fourth result on; the three nearest
                        // results may be Enemy without blocking.
                        return;
                    }

                    if (hitMulti[i].transform.CompareTag("RolePosition") ||
                        hitMulti[i].transform.CompareTag("roleWall"))
                    {
                        break;
                    }
                }
            }
        }

        if (order == "VertigoNail")
        {
            // A nail on an instance that is already a copy reuses it: it drops any money target,
            // joins npcHelpObj with RankForNail equal to the new list size, stops moving, fades
            // with MakeNPCMiss(true) so it stays in the scene without collider, and runs with rank
            // 0.
            if (m_isRunningUp || isNpcStopMoving)
            {
                twePos = UITweener.Begin<TweenPosition>(twePos.gameObject, 1f);
                twePos.enabled = false;
                // Releases money this copy was still after, so its CashForm forgets the claim.
                if (isSeeMoney && modelIsReally)
                {
                    isSeeMoney = false;
                    modelIsReally = false;
                    isSeeMoneySeeOther = true;
                    if (moneyCollider != null)
                    {
                        CashForm cashFormTemp = moneyCollider.gameObject.GetComponent<CashForm>();
                        if (cashFormTemp != null)
                        {
                            cashFormTemp.ClearThisInfo();
                        }
                    }
                }
                int nailRank = 100;
                NPCRunUp NPCRup = GetComponent<NPCRunUp>();
                NPCRup.enabled = true;
                //判断NPC是谁
                if (order == "VertigoNail")
                {
                    if (other != null)
                    {
                        Global.NpcMgr.DestroyShadow(other.gameObject);
                        Global.MainFormMgr.HidePickUp();
                        Global.RoleMgr.npcHelpObj.Add(gameObject);
                        NPCRup.RankForNail = Global.RoleMgr.npcHelpObj.Count;
                        nailRank = 0;
                    }
                    else
                    {
                        // Without a nail collider it returns here, after NPCRunUp was enabled and
                        // the tween stopped.
                        return;
                    }
                }
                modelIsReally = false;
                moveShake.enabled = false;
                m_isRunningUp = false;
                // (0, -180, -90) is the wobble's rest pose from moveShake1, so the frozen body
                // stands straight.
                moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, -180f, -90f));
                transform.GetComponent<TweenPosition>().enabled = false;
                isNpcStopMoving = true;
                npcTweRot.enabled = false;
                viewTweRot.enabled = false;
                if (NPCRup.npcControl == null)
                {
                    NPCRup.npcControl = npcControl;
                }
                MakeNPCMiss(true);
                NPCRup.RunUp(nailRank);

                return;
            }
        }

        // Rank 100 is kept when no helper is free or the list is empty.
        int rank = 100;
        // Spotting from an original: the copy is marked hidden, running and stopped, its wobble
        // and tweens are frozen and it gets the path data, then NPCRunUp on it chases.
        GameObject copy = Instantiate(gameObject) as GameObject;
        NPCControl Control = copy.GetComponent<NPCControl>();
        Control.modelIsReally = false;
        Control.moveShake.enabled = false;
        Control.m_isRunningUp = true;
        Control.moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, -180f, -90f));
        copy.GetComponent<TweenPosition>().enabled = false;
        Control.isNpcStopMoving = true;
        Control.npcTweRot.enabled = false;
        Control.viewTweRot.enabled = false;
        Control.npcTypeInfo = npcTypeInfo;

        // getNewModel's result replaces copy, and position and rotation are copied onto that
        // result.
        copy = Global.CNPCMgr.getNewModel(copy);

        copy.transform.position = this.transform.position;
        copy.transform.localRotation = this.transform.localRotation;
        NPCRunUp aNPCRup = copy.GetComponent<NPCRunUp>();
        if (aNPCRup == null)
            Debug.Log("复制模型后调用脚本失败");
        aNPCRup.enabled = true;
        // Both the copy's controller and its NPCRunUp point back at this original.
        Control.npcControl = this;
        aNPCRup.npcControl = this;
        aNPCRup.npcTypeInfo = npcTypeInfo;

        if (Global.RoleMgr.npcHelpObj.Count > 0)
        {
            if (order != "VertigoNail")
            {
                // The first helper not yet fighting is sent in, and its 1-based index becomes the
                // chaser's rank.
                for (int i = 0; i < Global.RoleMgr.npcHelpObj.Count; i++)
                {
                    if (Global.RoleMgr.npcHelpObj[i].GetComponent<NPCRunUp>().isGoToFight == false)
                    {
                        Global.RoleMgr.npcHelpObj[i].GetComponent<NPCRunUp>().isGoToFight = true;
                        rank = i + 1;
                        break;
                    }
                }
            }
        }

        // A nail on an original: the copy becomes a helper with rank 0 and is not running; without
        // a nail collider the copy is destroyed and nothing else changes.
        if (order == "VertigoNail")
        {
            if (other != null)
            {
                Global.NpcMgr.DestroyShadow(other.gameObject);
                Global.MainFormMgr.HidePickUp();
                Global.RoleMgr.npcHelpObj.Add(copy);
                NPCRunUp NPCRup = copy.GetComponent<NPCRunUp>();
                if (NPCRup != null)
                {
                    NPCRup.RankForNail = Global.RoleMgr.npcHelpObj.Count;
                }
                rank = 0;
                Control.m_isRunningUp = false;
            }
            else
            {
                Destroy(copy);
                return;
            }
        }
        // Rank 0 fades this original with MakeNPCMiss(true), keeping it hidden; any other rank
        // hides it at once. Either way NPCRunUp on the copy then starts with that rank.
        if (rank != 0)
        {
            MakeNPCAppear(false);
        }
        else
        {
            MakeNPCMiss(true);
        }
        aNPCRup.RunUp(rank);
    }

    /// <summary>
    /// Dog behind a wall: sets the shared found state, replaces the dog with a stopped copy that
    /// plays "stand shout" with its view sprites off, hides the original and makes the copy call
    /// DogAudio every 0.6 s until the role leaves its view.
    /// </summary>
    private void DogSeeRoleAcross()
    {
        Global.RoleMgr.isDogFoundState = true;
        GameObject AgainObject = Instantiate(gameObject) as GameObject;
        AgainObject = Global.CNPCMgr.getNewModel(AgainObject);

        AgainObject.GetComponent<TweenPosition>().enabled = false;

        NPCControl Control = AgainObject.GetComponent<NPCControl>();
        Control.moveShake.enabled = false;
        AgainObject.transform.localPosition = transform.localPosition;
        AgainObject.transform.localRotation = transform.localRotation;
        Control.isNpcStopMoving = true;
        Control.isDogSeeRoleAross = true;
        Control.npcControl = this;
        Control.npcTypeInfo = npcTypeInfo;
        Control.m_isRunningUp = true;
        Control.mAnimNpc.Play("stand shout");
        SpriteRenderer[] sp = Control.npcView.GetComponentsInChildren<SpriteRenderer>(); for (int i = 0; i < sp.Length; i++)
        {
            sp[i].enabled = false;
        }
        MakeNPCAppear(false);
        Control.InvokeRepeating("DogAudio", 0.0f, 0.6f);
    }
    /// <summary>
    /// Re-sets isDogFoundState on each tick and plays "askdog" only when it is not already playing,
    /// so the sound does not stack.
    /// </summary>
    private void DogAudio()
    {
        Global.RoleMgr.isDogFoundState = true;
        if (!Global.audioMgr.checkEOMIsPlaying("askdog"))
        {
            Global.audioMgr.PlayAudio("askdog");
        }
    }
    /// <summary>
    /// Ends the bark: clears the found state, blinks the original back in and fades this copy out
    /// to be destroyed.
    /// </summary>
    private void DogSeeRoleArossMiss()
    {
        Global.RoleMgr.isDogFoundState = false;
        npcControl.MakeNPCAppear(true);
        MakeNPCMiss();
    }
    public void MakeAllNpcLongViews()
    {
    }
    #endregion

    #region 看到电视机
    /// <summary>
    /// 看到电视机后的逻辑
    /// NPC离开原本路线越过
    /// 新物体移动到电视机附近，执行看电视动画
    /// </summary>
    /// <param name="position"></param>
    /// <param name="TVposition"></param>
    public void SeeTVLater(Vector2 position, Vector2 TVposition)
    {
        if (!m_isRunningUp && !isNpcStopMoving)
        {
            GameObject gameObjFenshen = Instantiate(gameObject) as GameObject;
            gameObjFenshen = Global.CNPCMgr.getNewModel(gameObjFenshen);
            gameObjFenshen.GetComponent<TweenPosition>().enabled = false;
            NPCControl Control = gameObjFenshen.GetComponent<NPCControl>();
            Control.moveShake.enabled = false;
            Control.moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, -180f, -90f));
            gameObjFenshen.transform.localPosition = transform.localPosition;
            gameObjFenshen.transform.localRotation = transform.localRotation;
            Control.isNpcStopMoving = true;
            Control.npcTypeInfo = npcTypeInfo;

            Control.TVObj = TVObj;
            npcControl = Control;
            Control.npcControl = this;

            Control.isSeeTv = true;
            // isCanbeFound false keeps the TV copy from catching the role by touch.
            Control.isCanbeFound = false;
            MakeNPCAppear(false);
            Control.FenshenToTV(position, TVposition);
        }
        else
        {
            twePos = UITweener.Begin<TweenPosition>(twePos.gameObject, 1f);
            twePos.enabled = false;
            if (isSeeMoney && modelIsReally)
            {
                isSeeMoney = false;
                modelIsReally = false;
                isSeeMoneySeeOther = true;
                if (moneyCollider != null)
                {
                    CashForm cashFormTemp = moneyCollider.gameObject.GetComponent<CashForm>();
                    if (cashFormTemp != null)
                    {
                        cashFormTemp.ClearThisInfo();
                    }
                }
            }
            m_isRunningUp = false;
            NPCRunUp NPCRup = this.gameObject.GetComponent<NPCRunUp>();
            npcTypeInfo = NPCRup.npcTypeInfo;

            isCanbeFound = false;

            NPCRup.enabled = false;
            // isTVFenshen tells SeeTVOver to reach the original through NPCRunUp.npcControl.
            isTVFenshen = true;
            modelIsReally = true;
            isSeeTv = true;
            FenshenToTV(position, TVposition);
        }
    }

    /// <summary>
    /// 电视机释放者功能调用该方法，执行分身，分身移动到电视机前
    /// </summary>
    /// <param name="position">分身要移动到的目的地坐标</param>
    /// <param name="TVpoisition">电视机的位置</param>
    public void FenshenToTV(Vector2 position, Vector2 TVpoisition)
    {
        TVPoisition = TVpoisition;
        twePos.enabled = true;
        npcTweRot.enabled = false;
        viewTweRot.enabled = false;
        float angle = 0f;
        float vectorX = position.x - transform.localPosition.x;
        float vectorY = position.y - transform.localPosition.y;
        if (vectorX > 0)
        {
            angle = Vector3.Angle(Vector3.up, new Vector3(vectorX, vectorY, 0));
        }
        else
        {
            angle = 360f - Vector3.Angle(Vector3.up, new Vector3(vectorX, vectorY, 0));
        }
        model.transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
        npcView.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
        float duration = Mathf.Sqrt(vectorX * vectorX + vectorY * vectorY) / (0.6f * npcTypeInfo.moveSpeed);           //计算位移时间 *2是为了和旋转协调
        duration *= 2;
        twePos = UITweener.Begin<TweenPosition>(this.gameObject, duration);
        twePos.from = transform.localPosition;
        twePos.to = new Vector3(position.x, position.y, transform.localPosition.z);
        twePos.duration = duration;
        twePos.Play();
        twePos.eventReceiver = gameObject;
        twePos.callWhenFinished = "GetToVTLater";
        mAnimNpc.Play("Take walk"); //相关参数NPC开始行走动画
    }

    /// <summary>
    /// On arrival the view cone goes off, the NPC stands, and only the model turns toward
    /// TVPoisition, using the same angle rule as the path turns.
    /// </summary>
    private void GetToVTLater()
    {
        npcView.SetActive(false);
        mAnimNpc.Play("Take stand");
        modelIsReally = false;
        float angle = 0f;
        float vectorX = 0;
        float vectorY = 0;
        vectorX = TVPoisition.x - transform.localPosition.x;
        vectorY = TVPoisition.y - transform.localPosition.y;
        if (vectorX > 0)
        {
            angle = Vector3.Angle(Vector3.up, new Vector3(vectorX, vectorY, 0));
        }
        else
        {
            angle = 360f - Vector3.Angle(Vector3.up, new Vector3(vectorX, vectorY, 0));
        }
        model.transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
    }
    /// <summary>
    /// 本体在电视机前执行
    /// </summary>
    public void SeeTVOver()
    {
        if (isTVFenshen)
        {
            this.GetComponent<NPCRunUp>().npcControl.MakeNPCAppear(true);
            MakeNPCMiss();
        }
        else
        {
            MakeNPCAppear(true);
            npcControl.MakeNPCMiss();
        }
    }

    #endregion

    #region 击中npc的Needle
    /// <summary>
    /// 其他NPC看到Needle
    /// </summary>
    /// <param name="needle">撞上的针</param>
    private void SeeNeedle(Collider2D needle)
    {
        if (!m_isRunningUp && !isNpcStopMoving)
        {
            GameObject gameObjFenshen = Instantiate(gameObject) as GameObject;
            gameObjFenshen = Global.CNPCMgr.getNewModel(gameObjFenshen);
            gameObjFenshen.GetComponent<TweenPosition>().enabled = false;
            NPCControl Control = gameObjFenshen.GetComponent<NPCControl>();
            Control.moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, -180f, -90f));
            Control.moveShake.enabled = false;
            Control.npcControl = this;
            // moneyCollider holds the needle here; NeedleEvent uses it to remove the needle
            // object.
            Control.moneyCollider = needle;
            Control.modelIsReally = false;
            Control.npcTypeInfo = npcTypeInfo;
            Control.isNpcStopMoving = true;
            gameObjFenshen.transform.localPosition = transform.localPosition;
            gameObjFenshen.transform.localRotation = transform.localRotation;
            MakeNPCAppear(false);
            Control.NeedleEvent();
        }
        else
        {
            //判定是否正在看电视
            if (isSeeTv)
            {
                NpcTelevision tvtemp = TVObj.GetComponent<NpcTelevision>();
                if (tvtemp != null)
                {
                    isSeeTvExit = true;
                    tvtemp.RemoveNpc(gameObject);
                }
            }
            twePos = UITweener.Begin<TweenPosition>(twePos.gameObject, 1f);
            twePos.enabled = false;
            if (isSeeMoney && modelIsReally)
            {
                isSeeMoney = false;
                modelIsReally = false;
                isSeeMoneySeeOther = true;
                if (moneyCollider != null)
                {
                    CashForm cashFormTemp = moneyCollider.gameObject.GetComponent<CashForm>();
                    if (cashFormTemp != null)
                    {
                        cashFormTemp.ClearThisInfo();
                    }
                }
            }
            else
            {
                // A copy not tied to money takes its original from NPCRunUp so NeedleLater can
                // restore it.
                npcControl = this.gameObject.GetComponent<NPCRunUp>().npcControl;
            }

            GetComponent<NPCRunUp>().isCanFollow = false;
            moneyCollider = needle;
            m_isRunningUp = false;
            transform.GetComponent<TweenPosition>().enabled = false;
            gameObject.GetComponent<NPCRunUp>().enabled = false;
            NeedleEvent();
        }
        CollisionObject = needle;
    }
    /// <summary>
    /// A missing needle skips the faint and ends at once. Otherwise the NPC faints with a pain
    /// sound chosen by type, the needle object is removed, and NeedleLater runs after
    /// TOOL_MAX_NEEDLE_FAINT_TIME.
    /// </summary>
    public void NeedleEvent()
    {
        if (moneyCollider == null)
        {
            NeedleLater();
            return;
        }
        npcView.gameObject.SetActive(false);
        mAnimNpc.Play("Take faint");
        if (npcType == NpcType.npc_Dog)
        {
            Global.audioMgr.PlayAudio("dog_pain");
        }
        else if (npcType == NpcType.npc_Woman)
        {
            Global.audioMgr.PlayAudio("woman_pain");
        }
        else
        {
            Global.audioMgr.PlayAudio("man_pain");
        }
        Global.NpcMgr.DestroyShadow(moneyCollider.gameObject);
        Global.MainFormMgr.HidePickUp();
        Invoke("NeedleLater", ConstPreference.TOOL_MAX_NEEDLE_FAINT_TIME);
    }
    /// <summary>
    /// Brings the original back and fades this copy out; npcControl must be set.
    /// </summary>
    private void NeedleLater()
    {
        npcControl.MakeNPCAppear(true);
        MakeNPCMiss();
    }
    /// <summary>
    /// Shows or hides the doubt icon; a question sound plays only when showing it and only for the
    /// Woman, Nor and Dog types.
    /// </summary>
    public void PlayDoubtAnim(bool isPlay)
    {
        mAnimDoubt.SetActive(isPlay);
        if (isPlay)
        {
            if (npcType == NpcType.npc_Woman)
            {
                Global.audioMgr.PlayAudio("askwoman");
            }
            if (npcType == NpcType.npc_Nor)
            {
                Global.audioMgr.PlayAudio("askman");
            }
            if (npcType == NpcType.npc_Dog)
            {
                Global.audioMgr.PlayAudio("askdog");
            }
        }
    }
    #endregion

    #region NPC视野看到金币后的方法
    /// <summary>
    /// 看到钱后的方法
    /// </summary>
    private void SeeMoneyBone(Collider2D item, string toolName)
    {
        toolsName = toolName;
        if (!m_isRunningUp)
        {                                                                                       //如果是本体
            GameObject gameObjFenshen = Instantiate(gameObject) as GameObject;
            gameObjFenshen = Global.CNPCMgr.getNewModel(gameObjFenshen);
            gameObjFenshen.GetComponent<TweenPosition>().enabled = false;
            NPCControl Control = gameObjFenshen.GetComponent<NPCControl>();
            Control.moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, -180f, -90f));
            Control.moveShake.enabled = false;
            Control.isNpcStopMoving = true;
            Control.isSeeMoney = true;
            Control.npcTypeInfo = npcTypeInfo;
            Control.npcControl = this;
            npcControl = Control;
            Control.moneyCollider = item;
            gameObjFenshen.transform.localPosition = transform.localPosition;
            gameObjFenshen.transform.localRotation = transform.localRotation;
            // The copy starts its reaction before the original hides.
            Control.SeeMoneyLater(toolName);
            MakeNPCAppear(false);
        }
        else
        {                                                                                             //如果是分身
                                                                                                          //判定是否正在看电视
            if (isSeeTv)
            {
                NpcTelevision tvtemp = TVObj.GetComponent<NpcTelevision>();
                if (tvtemp != null)
                {
                    isSeeTvExit = true;
                    tvtemp.RemoveNpc(gameObject);
                }
            }
            // A dog copy stops following the role.
            if (npcType == NpcType.npc_Dog)
            {
                GetComponent<NPCRunUp>().isCanFollow = false;
            }
            moveShake.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, -180f, -90f));
            moneyCollider = item;      //看到的钱
            m_isRunningUp = false;    //控制模型
            gameObject.GetComponent<NPCRunUp>().enabled = false;      //分身逃跑脚部减速
            if (npcTypeInfo.npcType == NpcBase.npcType.woman)
            {
                // Only the woman type halts its movement tween here.
                twePos = UITweener.Begin<TweenPosition>(this.gameObject, 2f);
                twePos.enabled = false;
            }
            //不然是自己
            if (!isDogSeeRoleAross)
            {
                // A running copy takes its original from NPCRunUp; the barking copy keeps the link
                // DogSeeRoleAcross set and is marked so leaving the view no longer undoes it.
                npcControl = this.gameObject.GetComponent<NPCRunUp>().npcControl;
            }
            else
            {
                m_isDogSeeRoleArossSeeDone = true;
            }

            // The dog stops counting as having found the role once it goes for the item.
            Global.RoleMgr.isDogFoundState = false;
            SeeMoneyLater(toolName);
        }
        CollisionObject = item;
        RemoveFormer();
    }

    /// <summary>
    /// Hides the pickup UI, shows doubt and stands for 0.7 s before SeeMoneyLater2 checks the item.
    /// </summary>
    public void SeeMoneyLater(string toolName)
    {
        Global.MainFormMgr.mainform.HidePickUp();
        mAnimNpc.Play("Take stand");
        Invoke("SeeMoneyLater2", 0.7f);
        mAnimDoubt.SetActive(true);
    }
    /// <summary>
    /// Requires a CashForm on the stored collider's object.
    /// </summary>
    private void RemoveFormer()
    {
        if (CollisionObject != null)
        {
            CollisionObject.gameObject.GetComponent<CashForm>().RemoveFormer(toolsName);
        }
    }

    /// <summary>
    /// MoneyLevel comes from the PickUpItem type: money1, money2, money3 give 1, 2, 3, other types
    /// give 2, and no PickUpItem keeps the previous value, 3 at start. Money that is gone or
    /// inactive leads to a doubt pause and FaintOver, or with isRemoveMoneyState back to running.
    /// </summary>
    private void SeeMoneyLater2()
    {
        if (moneyCollider != null)
        {
            PickUpItem pick = moneyCollider.gameObject.GetComponent<PickUpItem>();
            if (pick != null)
            {
                switch (pick.type)
                {
                    case PickUpItem.toolsType.money1:
                        MoneyLevel = 1;
                        break;
                    case PickUpItem.toolsType.money2:
                        MoneyLevel = 2;
                        break;
                    case PickUpItem.toolsType.money3:
                        MoneyLevel = 3;
                        break;
                    default:
                        MoneyLevel = 2;
                        break;
                }
            }
        }
        modelIsReally = false;
        if (moneyCollider == null)
        {
            // Back to running: NPCRunUp is re-enabled with this copy's links, the view shakes with
            // shakeTime 9 and this component is disabled, so its Update stops.
            if (isRemoveMoneyState)
            {
                modelIsReally = true;
                mAnimDoubt.SetActive(false);
                twePos.enabled = false;
                m_isRunningUp = true;
                NPCRunUp NPCRup = GetComponent<NPCRunUp>();
                NPCRup.enabled = true;

                NPCRup.npcControl = npcControl;
                NPCRup.npcTypeInfo = npcTypeInfo;
                NPCRup.ViewShake(npcView.gameObject);
                NPCRup.shakeTime = 9;
                this.enabled = false;
                return;
            }
            mAnimDoubt.SetActive(true);
            mAnimNpc.Play("Take stand");
            // MoneyLevel is always 1 to 3, so exactly one FaintOver delay is scheduled.
            switch (MoneyLevel)
            {
                case 1:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_FIRST);
                    break;
                case 2:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_SECOND);
                    break;
                case 3:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_THREE);
                    break;
            }
            return;
        }
        else if (!moneyCollider.gameObject.activeSelf)
        {
            mAnimDoubt.SetActive(true);
            mAnimNpc.Play("Take stand");
            switch (MoneyLevel)
            {
                case 1:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_FIRST);
                    break;
                case 2:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_SECOND);
                    break;
                case 3:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_THREE);
                    break;
            }
            return;
        }
        moneyPosition = moneyCollider.transform.position;
        CashForm cashformTemp = moneyCollider.gameObject.GetComponent<CashForm>();
        // Several viewers (viewCount above 1, except 10) share the money; a single first viewer
        // claims it with IsBeFound; otherwise another NPC has claimed it, and clearing
        // moneyCollider sends OneSecondLater into the doubt path.
        if (cashformTemp.viewCount > 1 && cashformTemp.viewCount != 10)
        {
            seeMoneyTogether = true;
        }
        else if (!cashformTemp.isBeFound)
        {
            cashformTemp.IsBeFound();
        }
        else
        {
            moneyCollider = null;
        }
        // The remaining checks run 0.5 s later.
        Invoke("OneSecondLater", 0.5f);
    }
    /// <summary>
    /// Re-checks after 0.5 s, since the money may have been taken or removed meanwhile; inactive
    /// money is ignored when shared. Otherwise the copy runs to moneyPosition in 1 s, facing it,
    /// with RunToMoney as callback; dogs walk, others run.
    /// </summary>
    private void OneSecondLater()
    {
        mAnimDoubt.SetActive(false);
        if (moneyCollider == null)
        {
            if (isRemoveMoneyState)
            {
                modelIsReally = true;
                twePos.enabled = false;
                m_isRunningUp = true;
                NPCRunUp NPCRup = GetComponent<NPCRunUp>();
                NPCRup.enabled = true;

                NPCRup.npcControl = npcControl;
                NPCRup.npcTypeInfo = npcTypeInfo;
                NPCRup.ViewShake(npcView.gameObject);
                NPCRup.shakeTime = 9;
                this.enabled = false;
                return;
            }
            mAnimDoubt.SetActive(true);
            mAnimNpc.Play("Take stand");
            modelIsReally = false;
            switch (MoneyLevel)
            {
                case 1:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_FIRST);
                    break;
                case 2:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_SECOND);
                    break;
                case 3:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_THREE);
                    break;
            }
            return;
        }
        else if (!moneyCollider.gameObject.activeSelf && !seeMoneyTogether)
        {
            if (isRemoveMoneyState)
            {
                modelIsReally = true;
                mAnimDoubt.SetActive(false);
                twePos.enabled = false;
                m_isRunningUp = true;
                NPCRunUp NPCRup = GetComponent<NPCRunUp>();
                NPCRup.enabled = true;

                NPCRup.npcControl = npcControl;
                NPCRup.npcTypeInfo = npcTypeInfo;
                NPCRup.ViewShake(npcView.gameObject);
                NPCRup.shakeTime = 9;
                this.enabled = false;
                return;
            }
            mAnimDoubt.SetActive(true);
            mAnimNpc.Play("Take stand");
            switch (MoneyLevel)
            {
                case 1:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_FIRST);
                    break;
                case 2:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_SECOND);
                    break;
                case 3:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_THREE);
                    break;
            }
            return;
        }
        if (npcTypeInfo.npcType == NpcBase.npcType.dog)
            mAnimNpc.Play("Take walk");
        else
            mAnimNpc.Play("Take run");
        isRunningToMoney = true;
        // TweenPositionByPublic tweens this object whatever target is passed; target only receives
        // the callback.
        TweenPositionByPublic(gameObject, transform.position, moneyPosition, 1f, "RunToMoney", twePos, true);    //移动到钱的位置
    }
    /// <summary>
    /// Arrival at the money; isRemoveMoneyState still wins and sends the copy back to running.
    /// </summary>
    private void RunToMoney()
    {
        modelIsReally = false;
        if (isRemoveMoneyState)
        {
            modelIsReally = true;
            mAnimDoubt.SetActive(false);
            twePos.enabled = false;
            m_isRunningUp = true;

            NPCRunUp NPCRup = GetComponent<NPCRunUp>();
            NPCRup.enabled = true;

            NPCRup.npcControl = npcControl;
            NPCRup.npcTypeInfo = npcTypeInfo;
            NPCRup.ViewShake(npcView.gameObject);
            NPCRup.shakeTime = 9;
            this.enabled = false;
            return;
        }
        isRunningToMoney = false;
        // Shared money only raises CashForm.NpcCount; this branch schedules no FaintOver.
        if (seeMoneyTogether)
        {
            moneyCollider.gameObject.GetComponent<CashForm>().NpcCount += 1;
        }
        else if (moneyCollider != null && moneyCollider.gameObject.activeSelf)
        {
            // Money still active: take it, play the happy clip and icon with a type sound, and
            // stay for the LASTTIME matching MoneyLevel before FaintOver.
            Global.NpcMgr.DestroyShadow(moneyCollider.gameObject);
            Global.MainFormMgr.HidePickUp();
            mAnimNpc.Play("Take happy");
            npcView.gameObject.SetActive(false);
            mAnimHappy.SetActive(true);
            if (npcType == NpcType.npc_Dog)
            {
                Global.audioMgr.PlayAudio("dog_small");
            }
            else if (npcType == NpcType.npc_Woman)
            {
                Global.audioMgr.PlayAudio("woman_small");
            }
            else
            {
                Global.audioMgr.PlayAudio("man_small");
            }
            switch (MoneyLevel)
            {
                case 1:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_LASTTIME_FIRST);
                    break;
                case 2:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_LASTTIME_SECOND);
                    break;
                case 3:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_LASTTIME_THREE);
                    break;
            }
            return;
        }
        else
        {
            // Money gone on arrival: stand in doubt for the DOUBTTIME matching MoneyLevel.
            mAnimDoubt.SetActive(true);
            mAnimNpc.Play("Take stand");
            switch (MoneyLevel)
            {
                case 1:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_FIRST);
                    break;
                case 2:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_SECOND);
                    break;
                case 3:
                    Invoke("FaintOver", ConstPreference.USE_MONEY_DOUBTTIME_THREE);
                    break;
            }
            return;
        }
    }

    /// <summary>
    /// 被别的NPC带走金钱
    /// </summary>
    /// <param name="obj">金钱</param>
    public void PickUpHappy(GameObject obj)
    {
        if (moneyCollider == null)
        {
            Global.NpcMgr.DestroyShadow(obj);
        }
        else
        {
            Global.NpcMgr.DestroyShadow(moneyCollider.gameObject);
        }
        Global.MainFormMgr.HidePickUp();
        mAnimNpc.Play("Take happy");
        npcView.gameObject.SetActive(false);
        mAnimHappy.SetActive(true);
        if (npcType == NpcType.npc_Dog)
        {
            Global.audioMgr.PlayAudio("dog_small");
        }
        else if (npcType == NpcType.npc_Woman)
        {
            Global.audioMgr.PlayAudio("woman_small");
        }
        else
        {
            Global.audioMgr.PlayAudio("man_small");
        }
        Invoke("FaintOver", 6f);
    }
    /// <summary>
    /// Zeroes the same alphas as MakeNPCAppear(false) but leaves modelIsReally and the collider as
    /// they are, so the NPC can still react while invisible.
    /// </summary>
    public void HideThis()
    {
        MeshFilter component = GetComponent<MeshFilter>();
        Color[] colourArray = component.mesh.colors;
        for (int i = colourArray.Length - 1; i >= 0; i--)
        {
            colourArray[i].a = 0f;
        }
        component.mesh.colors = colourArray;
        Color color1 = this.npcViewShort.color;
        color1.a = 0f;
        this.npcViewShort.color = color1;
        Color color2 = this.npcViewLong.color;
        color2.a = 0f;
        this.npcViewLong.color = color2;
        Color color3 = this.spShadow.color;
        color3.a = 0f;
        this.spShadow.color = color3;
    }
    /// <summary>
    /// Common end of a copy's reaction: the original in npcControl blinks back in, both icons go
    /// off and this instance fades; MakeNPCMiss with its default argument destroys it at the end.
    /// </summary>
    public void FaintOver()
    {
        npcControl.MakeNPCAppear(true);
        mAnimDoubt.SetActive(false);
        mAnimHappy.SetActive(false);
        MakeNPCMiss();
    }
    #endregion

    #region 摄像机情况下NPC的行为处理
    /// <summary>
    /// 集中处理移动情况
    /// </summary>
    /// <param name="from">移动起始点</param>
    /// <param name="to">移动终点</param>
    /// <param name="t">持续时间</param>
    /// <param name="method">回调函数</param>
    public void TweenPositionByPublic(GameObject target, Vector3 form, Vector3 to, float t, string method = "", TweenPosition twePos = null, bool forward = false)
    {
        if (forward)
        {
            float angle = 0f;
            float vectorX = to.x - form.x;
            float vectorY = to.y - form.y;
            if (vectorX > 0)
            {
                angle = Vector3.Angle(Vector3.up, new Vector3(vectorX, vectorY, 0));
            }
            else
            {
                angle = 360f - Vector3.Angle(Vector3.up, new Vector3(vectorX, vectorY, 0));

            }
            model.transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
            npcView.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
        }
        if (twePos == null)
        {
            twePos = new TweenPosition();
        }
        if (!twePos.enabled)
        {
            twePos.enabled = true;
        }
        twePos = UITweener.Begin<TweenPosition>(this.gameObject, t);
        twePos.from = form;
        twePos.to = to;
        twePos.duration = t;

        //先锁住z轴
        twePos.IgnoreZ = true;

        twePos.ignoreTimeScale = true;
        twePos.Play();
        if (method != string.Empty)
        {
            twePos.eventReceiver = target;
            twePos.callWhenFinished = method;
        }
    }
    #endregion

    #region 众生花
    /// <summary>
    /// An original leaves a stopped copy playing "Take mifeng" with its view off, keeps it in
    /// FlowerNpcOther and hides itself. An instance that is already a copy stops its own NPCRunUp
    /// shaking and following, plays "mifeng" and sets isShadowSawFlawer.
    /// </summary>
    public void SeeFlowerLater()        //当NPC看到众生花时
    {
        if (!m_isRunningUp && !isNpcStopMoving)
        {                                                                              //如果是本体
            FlowerNpcOther = Instantiate(gameObject) as GameObject;
            FlowerNpcOther = Global.CNPCMgr.getNewModel(FlowerNpcOther);
            FlowerNpcOther.GetComponent<TweenPosition>().enabled = false;
            NPCControl Control = FlowerNpcOther.GetComponent<NPCControl>();
            Control.npcView.gameObject.SetActive(false);
            FlowerNpcOther.transform.localPosition = transform.localPosition;
            FlowerNpcOther.transform.localRotation = transform.localRotation;
            Control.modelIsReally = false;
            Control.isNpcStopMoving = true;
            Control.mAnimNpc.Play("Take mifeng");
            MakeNPCAppear(false);
        }
        else
        {                                                                                         //如果是分身
                                                                                                      //判定是否正在看电视
            if (isSeeTv)
            {
                NpcTelevision tvtemp = TVObj.GetComponent<NpcTelevision>();
                if (tvtemp != null)
                {
                    isSeeTvExit = true;
                    tvtemp.RemoveNpc(gameObject);
                }
            }
            twePos = UITweener.Begin<TweenPosition>(twePos.gameObject, 1f);
            twePos.enabled = false;
            if (isSeeMoney && modelIsReally)
            {
                isSeeMoney = false;
                modelIsReally = false;
                isSeeMoneySeeOther = true;
                if (moneyCollider != null)
                {
                    CashForm cashFormTemp = moneyCollider.gameObject.GetComponent<CashForm>();
                    if (cashFormTemp != null)
                    {
                        cashFormTemp.ClearThisInfo();
                    }
                }
            }
            m_isRunningUp = false;     //控制模型
                                       //才能获得此脚本
            FlowerNpcOther = this.gameObject;
            NPCRunUp NPCRup = this.gameObject.GetComponent<NPCRunUp>();
            // Without NPCRunUp it returns here, after the TV, money and running flags were already
            // changed.
            if (NPCRup == null) return;
            if (NPCRup.viewshakeR != null)
            {
                NPCRup.viewshakeR.enabled = false;
            }
            if (NPCRup.shakeTime != 0)
            {
                NPCRup.shakeTime = 0;
            }
            if (NPCRup.isCanFollow)
            {
                NPCRup.isCanFollow = false;
            }
            NPCRup.enabled = false; //分身逃跑脚部减速
            npcView.gameObject.SetActive(false);
            mAnimNpc.Play("mifeng");
            isShadowSawFlawer = true;
        }
    }
    /// <summary>
    /// Ends the flower reaction. A copy that saw the flower fades itself and restores the original
    /// from NPCRunUp.npcControl, falling back to its own npcControl; an original fades
    /// FlowerNpcOther and blinks back in.
    /// </summary>
    public void MakeOtherMiss() //用道具方制造NPC
    {
        if (isShadowSawFlawer)    //用的是鬼影的时候
        {
            MakeNPCMiss();
            NPCRunUp NPCRup = GetComponent<NPCRunUp>();
            if (NPCRup.npcControl != null)
            {
                NPCRup.npcControl.MakeNPCAppear(true);
            }
            else
            {
                npcControl.MakeNPCAppear(true);
            }
        }
        else
        {
            NPCControl Control = FlowerNpcOther.GetComponent<NPCControl>();
            if (Control == null)
            {
                Debug.LogError("Failed to make the other NPC miss when using tools by flower...");
                return;
            }
            Control.MakeNPCMiss();
            MakeNPCAppear(true);
        }
    }
    #endregion

    #region 主体运动方法

    /// <summary>
    /// Wobble leg 1 goes from rest to rest plus the angle in m_moveShakeTime. With angle 5 and time
    /// 1 the cycle is -90 to -85 (1 s), to -95 (2 s), back to -90 (1 s), 4 s in all.
    /// </summary>
    private void moveShake1()
    {
        // Begin resets the TweenRotation on the moveShake object and the field takes the returned
        // component; disabling moveShake elsewhere halts the chain, since a disabled tween never
        // reaches its finish callback.
        moveShake = UITweener.Begin<TweenRotation>(moveShake.gameObject, m_moveShakeTime);
        moveShake.from = new Vector3(0, -180f, -90f);
        moveShake.to = new Vector3(0, -180f, -90f + m_moveShakeAngle);
        moveShake.duration = m_moveShakeTime;
        moveShake.Play();
        moveShake.ignoreTimeScale = false;
        moveShake.eventReceiver = gameObject;
        moveShake.callWhenFinished = "moveShake2";
    }
    /// <summary>
    /// Leg 2 swings across the rest angle over twice the time, because it covers twice the angle.
    /// </summary>
    private void moveShake2()
    {
        moveShake = UITweener.Begin<TweenRotation>(moveShake.gameObject, m_moveShakeTime * 2);
        moveShake.from = new Vector3(0, -180f, -90f + m_moveShakeAngle);
        moveShake.to = new Vector3(0, -180f, -90f - m_moveShakeAngle);
        moveShake.duration = m_moveShakeTime * 2;
        moveShake.Play();
        moveShake.ignoreTimeScale = false;
        moveShake.eventReceiver = gameObject;
        moveShake.callWhenFinished = "moveShake3";
    }
    /// <summary>
    /// Leg 3 returns to rest and hands back to moveShake1.
    /// </summary>
    private void moveShake3()
    {
        moveShake = UITweener.Begin<TweenRotation>(moveShake.gameObject, m_moveShakeTime);
        moveShake.from = new Vector3(0, -180f, -90f - m_moveShakeAngle);
        moveShake.to = new Vector3(0, -180f, -90f);
        moveShake.duration = m_moveShakeTime;
        moveShake.Play();
        moveShake.ignoreTimeScale = false;
        moveShake.eventReceiver = gameObject;
        moveShake.callWhenFinished = "moveShake1";
    }
    #endregion

    /// <summary>
    /// A destroyed instance with isDogFollowRole set clears the shared found flag so it does not
    /// stay on.
    /// </summary>
    void OnDestroy()
    {
        if (isDogFollowRole)
        {
            Global.RoleMgr.isDogFoundState = false;
        }
    }

}
