/*
 * Gathers the game's tuning numbers as compile-time constants: screen size, level counts, per-type
 * NPC behaviour, tool timings, tutorial trigger ids, item thresholds, prices and bundle contents.
 * Being const, each value is copied into the code that uses it when that code is compiled, so a
 * change takes effect only after a recompile. MAX_PASS_COUNT (30) matches the 30 levels that
 * CPlayer.CountHideItemNum walks, and HIDEGOODS_TOTAL_NUMBER (120) is those 30 levels times 4
 * items. CPlayer's tools array and Init loop write 8 as a literal instead of using
 * TOOLS_TOTAL_NUMBER. The NPC blocks repeat one field set per type under a prefix, and each
 * purchase price is paired by suffix with a ToGAMEGOLD amount.
 */
using UnityEngine;

public class ConstPreference
{

    /// <summary>
    /// A const bool makes any branch on it fixed when compiling, so the opposite branch never runs
    /// until this value is changed.
    /// </summary>
    public const bool 不保存新手引导数据_测试 = true;//每次启动游戏都会进行新手引导
    //屏幕的宽度
    public const int SCREEN_WIDTH = 800;

    //屏幕的高度
    public const int SCREEN_HEIGHT = 480;

    //过关总数
    public const int MAX_PASS_COUNT = 30;

    //NPC主要路径点的数量：
    public const byte MAX_NPC_POINT_COUNT = 10;

    //NPC最大数量
    public const int MAX_NPC_COUNT = 20;

    //NPC最大左右晃动时间（0.25倍的周期）
    public const float MAX_NPC_MOVE_ROTATE_TIME = 0.6f;

    //String类的最大长度
    public const int MAX_STORAGE_STRING_LENGTH = 250;

    //玩家保护盾的持续时间
    public const float SHIELD_LAST_TIME = 5.0f;

    //NPC能看到玩家的时间
    public const int NPC_VIEW_LONG_TIME = 10;

    //最大新手活动数
    public const int MAX_NEWBINGUIDE_COUNT = 30;
    //最大加载资源数
    public const int MAX_LOAD_RESOURCE_COUNT = 20;

    /// <summary>
    /// PLAYER_MAX_POWER and PLAYER_POWER_RECOVER are int, while the speed-power values below are
    /// float, so all-int arithmetic with these two truncates.
    /// </summary>
    public const int PLAYER_MAX_POWER = 10;
    public const int PLAYER_POWER_RECOVER = 12;
    public const float ROLE_SPEED_ORIGINAL = 0.5f;                                          //主角的初始速度值

    public const float ROLE_SPEEDPOWER_COST = 5;                                            //加速消耗的体力值
    public const float ROLE_SPEEDPOWER_RECOVER = 20;                                        //加速回复的体力值
    /// <summary>
    /// All three tiers hold 1.3, so code that picks a tier by level gets the same value from each
    /// one until they are changed.
    /// </summary>
    public const float ROLE_ADD_SPEED_FIRST = 1.3f;                                          //第一级加速的加速值
    public const float ROLE_ADD_SPEED_SECOND = 1.3f;                                          //第二级加速的加速值
    public const float ROLE_ADD_SPEED_THREE = 1.3f;                                          //第三级加速的加速值



    /// <summary>
    /// The box tiers grow by 5 each: 5, 10, 15.
    /// </summary>
    public const int USE_BOX_LASTTIME_FIRST = 5;
    public const int USE_BOX_LASTTIME_SECOND = 10;
    public const int USE_BOX_LASTTIME_THREE = 15;

    /// <summary>
    /// Only the first tier is float, and SECOND and THREE are int, so in all-int arithmetic they
    /// truncate: USE_MONEY_LASTTIME_SECOND / 4 is 1, not 1.5.
    /// </summary>
    public const float USE_MONEY_LASTTIME_FIRST = 3.0f;
    public const int USE_MONEY_LASTTIME_SECOND = 6;
    public const int USE_MONEY_LASTTIME_THREE = 10;



    /// <summary>
    /// Follows the same float-then-int pattern as the tiers above: 1.0, 2, 3.
    /// </summary>
    public const float USE_MONEY_DOUBTTIME_FIRST = 1.0f;
    public const int USE_MONEY_DOUBTTIME_SECOND = 2;
    public const int USE_MONEY_DOUBTTIME_THREE = 3;




    public const float TOOL_MAX_NPC_MEET_TIME = 0.2f;//遇到NPC的感应距离

    /// <summary>
    /// An int count, unlike the float durations on either side.
    /// </summary>
    public const int TOOL_MAX_BOX_VIEW_MOVE_TIME = 3;  //箱子视力模式 能视动体的次数
    public const float TOOL_MAX_NEEDLE_FAINT_TIME = 5;//针晕持续时间
    public const float TOOL_MAX_FLOWER_LAST_TIME = 15;//鲜花致死时间


    //探照灯视野夹角30度
    public const float MOVE_SHAKE_ANGLE_ZHENCHA = 30;
    //正常NPC视野夹角40度
    public const float MOVE_SHAKE_ANGLE_NORMAL = 40;
    //女NPC视野夹角45度
    public const float MOVE_SHAKE_ANGLE_WOMAN = 45;
    //狗NPC视野夹角45度
    public const float MOVE_SHAKE_ANGLE_DOG = 45;
    //机器人NPC视野夹角45度
    public const float MOVE_SHAKE_ANGLE_ROBOT = 45;

    //探照灯视野摆动速度
    public const float MOVE_SHAKE_SPEED_ZHENCHA = 1;
    //正常NPC视野摆动速度
    public const float MOVE_SHAKE_SPEED_NORMAL = 1;
    //女NPC视野摆动速度
    public const float MOVE_SHAKE_SPEED_WOMAN = 1;
    //狗NPC视野摆动速度
    public const float MOVE_SHAKE_SPEED_DOG = 1;
    //机器人NPC视野摆动速度
    public const float MOVE_SHAKE_SPEED_ROBOT = 1;


    public const int ROLE_PATH_COUNT = 200;                      //主角的路径点数量
    public const float ROLE_PATH_DISTANCE = 0.3f;                //主角的路径点稠密程度
    //道具的数量
    public const int TOOLS_TOTAL_NUMBER = 8;

    //隐藏物品的数量
    public const int HIDEGOODS_TOTAL_NUMBER = 120;  //4*30

    //针孔摄像陀螺仪NPC的发射频率
    public const float ROBOT_SHOOT_SPEED = 0.5f;

    //机器人能射击到物体的最大的长度（4~5个方块）
    public const float ROBOT_DART_FLY_DISTANCE = 3.0f;

    //机器人的飞镖射击达到最大长度所经过的时间
    public const float ROBOT_DART_FLY_SPEED =1.5f;


    //地面上电视的延长时间
    public const float TV_LAST_TIME = 50;

    //关卡数
    public const int MAX_LEVEL_COUNT = 100;

    //道具箱的消息显示区域
    public const int TOOLBOX_AREA = 40;

    //寻找状态的NPC的暂停时间
    public const float NPC_MOVE_PAUSE_TIME = 4f;
    #region 正常NPC数值
    /// <summary>
    /// Every NPC block below declares the same eleven fields under its own prefix (NOR, DOG, SCOUT,
    /// WOMAN, ROBOT), so a new field has to be added to each block.
    /// </summary>
    public const bool NOR_IS_ACROSSWALL = false;                //正常NPC穿越墙壁标记
    public const float NOR_MOVE_SPEED = 1.4f;                   //正常状态NPC的移动速度
    /// <summary>
    /// Pursuit is faster than patrol for every type. Here it is 1.8 against 1.4, a rise of about
    /// 29%.
    /// </summary>
    public const float NOR_PURSUE_SPEED = 1.8f;                //追逐状态NPC的移动速度
    public const bool NOR_MONEY_EFFECT = true;                  //正常NPC能看到金钱
    public const bool NOR_BOX_EFFECT = true;                    //正常NPC能看到陷阱箱子
    public const bool NOR_NEEDLE_EFFECT = true;                 //正常NPC能看到针孔摄像
    public const bool NOR_FLOWER_EFFECT = true;                 //正常NPC能看到四叶草
    /// <summary>
    /// The character before EFFECT is a full-width underscore, not the ASCII one, so the name must
    /// be copied exactly; the same holds for each POISON＿EFFECT below.
    /// </summary>
    public const bool NOR_POISON＿EFFECT = true;                //正常NPC能看到毒药水
    public const bool NOR_PRETEND_EFFECT = true;                //正常NPC能看到假贴纸
    public const bool NOR_MEDICINE_EFFECT = true;               //正常NPC能看到发光药水
    public const bool NOR_BONE_EFFECT = false;                  //正常NPC能看到狗骨头

    #endregion

    #region 狗NPC数值
    /// <summary>
    /// Of the five types, only the dog has ACROSSWALL set to true and only the dog has BONE_EFFECT
    /// set to true.
    /// </summary>
    public const bool DOG_IS_ACROSSWALL = true;                //狗穿越墙壁标记
    public const float DOG_MOVE_SPEED = 1f;                     //正常状态NPC的移动速度
    /// <summary>
    /// The dog doubles its speed when pursuing, from 1 to 2.
    /// </summary>
    public const float DOG_PURSUE_SPEED = 2f;                 //追逐状态NPC的移动速度
    /// <summary>
    /// Money and box are the only two effects set to false for the dog.
    /// </summary>
    public const bool DOG_MONEY_EFFECT = false;                 //狗NPC能看到金钱
    public const bool DOG_BOX_EFFECT = false;                  //狗NPC能看到陷阱箱子
    public const bool DOG_NEEDLE_EFFECT = true;                 //狗NPC能看到针孔摄像
    public const bool DOG_FLOWER_EFFECT = true;                 //狗NPC能看到四叶草
    public const bool DOG_POISON＿EFFECT = true;                //狗NPC能看到毒药水
    public const bool DOG_PRETEND_EFFECT = true;                //狗NPC能看到假贴纸
    public const bool DOG_MEDICINE_EFFECT = true;               //狗NPC能看到发光药水
    public const bool DOG_BONE_EFFECT = true;                   //狗NPC能看到狗骨头
    #endregion



    #region 探照军NPC数值 
    public const bool SCOUT_IS_ACROSSWALL = false;                //穿越墙壁标记
    public const float SCOUT_MOVE_SPEED = 1.4f;                   //正常状态NPC的移动速度
    /// <summary>
    /// The scout goes from 1.4 to 2.3 when pursuing, a gain of 0.9.
    /// </summary>
    public const float SCOUT_PURSUE_SPEED = 2.3f;                  //追逐状态NPC的移动速度
    public const bool SCOUT_MONEY_EFFECT = true;                  //探照灯军NPC能看到金钱
    public const bool SCOUT_BOX_EFFECT = true;                    //探照灯军NPC能看到陷阱箱子
    public const bool SCOUT_NEEDLE_EFFECT = true;                 //探照灯军NPC能看到针孔摄像
    public const bool SCOUT_FLOWER_EFFECT = true;                 //探照灯军NPC能看到四叶草
    public const bool SCOUT_POISON＿EFFECT = true;                //探照灯军NPC能看到毒药水
    public const bool SCOUT_PRETEND_EFFECT = true;                //探照灯军NPC能看到假贴纸
    public const bool SCOUT_MEDICINE_EFFECT = true;               //探照灯军NPC能看到发光药水
    public const bool SCOUT_BONE_EFFECT = false;                  //探照灯军NPC能看到狗骨头

    #endregion


    #region 女NPC数值
    public const bool WOMAN_IS_ACROSSWALL = false;                 //穿越墙壁标记
    public const float WOMAN_MOVE_SPEED = 1.0f;                    //正常状态NPC的移动速度
    /// <summary>
    /// This is the largest pursuit speed of the five types: 2.5, from a patrol speed of 1.0.
    /// </summary>
    public const float WOMAN_PURSUE_SPEED = 2.5f;                  //追逐状态NPC的移动速度
    public const bool WOMAN_MONEY_EFFECT = true;                   //女NPC能看到金钱
    public const bool WOMAN_BOX_EFFECT = true;                     //女NPC能看到陷阱箱子
    public const bool WOMAN_NEEDLE_EFFECT = true;                  //女NPC能看到针孔摄像
    public const bool WOMAN_FLOWER_EFFECT = true;                  //女NPC能看到四叶草
    public const bool WOMAN_POISON＿EFFECT = true;                 //女NPC能看到毒药水
    public const bool WOMAN_PRETEND_EFFECT = true;                 //女NPC能看到假贴纸
    public const bool WOMAN_MEDICINE_EFFECT = true;                //女NPC能看到发光药水
    public const bool WOMAN_BONE_EFFECT = false;                   //女NPC能看到狗骨头
    #endregion


    #region 机器人NPC数值
    public const bool ROBOT_IS_ACROSSWALL = false;                //穿越墙壁标记
    /// <summary>
    /// The robot has the highest patrol speed of the five types (1.8) but the smallest gain when
    /// pursuing, reaching only 2.0.
    /// </summary>
    public const float ROBOT_MOVE_SPEED = 1.8f;                   //正常状态NPC的移动速度
    public const float ROBOT_PURSUE_SPEED = 2.0f;                 //追逐状态NPC的移动速度
    /// <summary>
    /// The robot reacts only to box, pretend and medicine; money, needle, flower, poison and bone
    /// are all false.
    /// </summary>
    public const bool ROBOT_MONEY_EFFECT = false;                 //机器人NPC能看到金钱
    public const bool ROBOT_BOX_EFFECT = true;                   //机器人NPC能看到陷阱箱子
    public const bool ROBOT_NEEDLE_EFFECT = false;                //机器人NPC能看到针孔摄像
    public const bool ROBOT_FLOWER_EFFECT = false;                //机器人NPC能看到四叶草
    public const bool ROBOT_POISON＿EFFECT = false;               //机器人NPC能看到毒药水
    public const bool ROBOT_PRETEND_EFFECT = true;                //机器人NPC能看到假贴纸
    public const bool ROBOT_MEDICINE_EFFECT = true;               //机器人NPC能看到发光药水
    public const bool ROBOT_BONE_EFFECT = false;                  //机器人NPC能看到狗骨头
    #endregion


    /// <summary>
    /// Each id is two numbers joined by a hyphen, the same form as the scene name "0-1" that
    /// MapScale compares against. No two of the thirteen share a value.
    /// </summary>
    public const string GUIDE_BOX = "2-1";                         //触发宝箱教学
    public const string GUIDE_DATOUDING = "77-1";                  //触发大头钉教学
    public const string GUIDE_DUZHEN = "78-1";                     //触发毒针教学
    public const string GUIDE_HUA = "4-1";                         //触发爱情花教学
    public const string GUIDE_HUAZHUANGXING = "9-1";               //触发化妆箱教学
    public const string GUIDE_TUHAOYAOSHUI = "79-1";               //触发吐毫药水教学
    public const string GUIDE_GOU = "13-1";                        //触发狗骼头教学
    public const string GUIDE_SHEXIANGTOU = "8-1";                 //触发摄像头教学
    public const string GUIDE_YAOSHI = "15-1";                     //触发药水教学
    public const string GUIDE_DIANSHIJI = "20-1";                  //触发电视机教学
    public const string GUIDE_WOMEN = "18-1";                      //触发女NPC教学
    public const string GUIDE_ZHENCHABING = "7-1";                 //触发侦察病毒教学
    public const string GUIDE_JIQIREN = "24-1";                    //触发机器人教学


    #region 道具计数体系
    /// <summary>
    /// The money tiers share 1 and the box tiers share 2; the remaining thresholds rise as 4, 9,
    /// 13.
    /// </summary>
    public const int Money1Appear = 1;    //第一种金钱出现
    public const int Money2Appear = 1;    //第二种金钱出现
    public const int Money3Appear = 1;    //第三种金钱出现
    public const int Box1Appear = 2;   //第一种箱子出现
    public const int Box2Appear = 2;   //第二种箱子出现
    public const int Box3Appear = 2;   //第三种箱子出现
    public const int FlowerAppear = 4;    //直线野狼出现
    public const int PowderAppear = 9;    //可以炸坏东西的炸药出现
    public const int BoneAppear = 13;   //可以误导狗的骨头出现
    #endregion


    #region 购买体系
    /*--------------消耗金币--------------------*/
    public const int COST_BOX = 98;           //陷阱箱
    public const int COST_MONEY = 128;          //有毒的金钱
    public const int COST_BONE = 48;             //狗的骨头
    public const int COST_SNAIL = 58;             // 螺旋开锁器
    public const int COST_FLOWER = 188;             // 爱情花
    public const int COST_NEEDLE = 158;             // 毒针
    public const int COST_MAKEUP = 68;              //化妆箱
    public const int COST_MEDICINE = 398;             //发光药水

    /// <summary>
    /// COST_Heart, at 10, is the smallest price in this group.
    /// </summary>
    public const int COST_Heart = 10;            //爱心
    public const int COST_SpeedLv2 = 199;            //二级加速
    public const int COST_SpeedLv3 = 499;            //三级加速
    /*-------------------------消耗IOS的数额--------------*/
    public const int COST_IOSRMB1 = 6;
    //金币的增加 按照特惠的模式进行
    public const int COST_IOSRMB2 = 12;
    /// <summary>
    /// Tiers 1 to 6 run 6, 12, 18, 30, 68, 128. Each stays paired by number with its
    /// COST_IOSRMBnToGAMEGOLD below.
    /// </summary>
    public const int COST_IOSRMB3 = 18;
    public const int COST_IOSRMB4 = 30;
    public const int COST_IOSRMB5 = 68;
    public const int COST_IOSRMB6 = 128;

    //四种礼包的数额
    public const int COST_IOSGift1 = 6;
    public const int COST_IOSGift2 = 12;
    public const int COST_IOSGift3 = 18;

    //购买总结 用来控制按钮的隐藏和打开
    public const int COST_IOSWall = 0;//除广告以外任意商品 广告隐藏

    /*-------------------------能买到道具的总和数--------------*/
    public const int COST_IOSRMB1ToGAMEGOLD = 648;
    //金币的增加 按照特惠的模式进行
    public const int COST_IOSRMB2ToGAMEGOLD = 1318;
    public const int COST_IOSRMB3ToGAMEGOLD = 1998;
    public const int COST_IOSRMB4ToGAMEGOLD = 3398;
    public const int COST_IOSRMB5ToGAMEGOLD = 7688;
    /// <summary>
    /// Per unit of price, tier 6 gives 14688 / 128 = 114.75, against 648 / 6 = 108 for tier 1.
    /// </summary>
    public const int COST_IOSRMB6ToGAMEGOLD = 14688;

    //四种礼包的数额
    public const int COST_IOSGift1ToGAMEGOLD = 3998;
    /// <summary>
    /// The gift amounts pair by number with COST_IOSGift1 to 3 above: 6 gives 3998, 12 gives 4790
    /// and 18 gives 6666.
    /// </summary>
    public const int COST_IOSGift2ToGAMEGOLD = 4790;
    public const int COST_IOSGift3ToGAMEGOLD = 6666;
    /// <summary>
    /// COST_IOSWall is 0 yet its partner here is 100, so the pair is matched by name, not derived
    /// from a price.
    /// </summary>
    public const int COST_IOSWallToGAMEGOLD = 100;

    //购买总结 用来控制按钮的隐藏和打开
    /*------------------消耗安卓的钱数----------------------*/
    public const int COST_AndroidRMB1 = 7;
    /// <summary>
    /// This group has four price tiers and four gifts, against six tiers and three gifts in the IOS
    /// group, so code that walks both groups by index cannot share one count.
    /// </summary>
    public const int COST_AndroidRMB2 = 12;
    public const int COST_AndroidRMB3 = 20;
    public const int COST_AndroidRMB4 = 68;
    public const int COST_AndroidGift1 = 7;
    public const int COST_AndroidGift2 = 10;
    public const int COST_AndroidGift3 = 12;
    public const int COST_AndroidGift4 = 16;
    //购买总结 用来控制按钮的隐藏和打开

    /*------------------能买到道具的总和数----------------------*/
    public const int COST_AndroidRMB1ToGAMEGOLD = 758;
    /// <summary>
    /// Pairs by number with the prices above: 7 gives 758, 12 gives 1318, 20 gives 2228 and 68
    /// gives 7688. Equal prices map to equal amounts on both platforms, e.g. 12 gives 1318 and 68
    /// gives 7688 in the IOS group too.
    /// </summary>
    public const int COST_AndroidRMB2ToGAMEGOLD = 1318;
    public const int COST_AndroidRMB3ToGAMEGOLD = 2228;
    public const int COST_AndroidRMB4ToGAMEGOLD = 7688;
    /// <summary>
    /// Matches by number with COST_AndroidGift1 to 4: 7 gives 4669, 10 gives 3999, 12 gives 4790
    /// and 16 gives 5998.
    /// </summary>
    public const int COST_AndroidGift1ToGAMEGOLD = 4669;
    public const int COST_AndroidGift2ToGAMEGOLD = 3999;
    public const int COST_AndroidGift3ToGAMEGOLD = 4790;
    public const int COST_AndroidGift4ToGAMEGOLD = 5998;

    /*-------------------------------活动自动包-----------------------------*/
    public const int Activity_1_Type = 1;               //活动1打折类型
    /// <summary>
    /// Each activity n has a Type and three Kind/Count pairs, and each Count belongs to the Kind
    /// with the same number. The comments give -1 as the empty Kind, but no activity here uses it.
    /// </summary>
    public const int Activity_1_Kind1 = 1;              //活动1第一个道具类型1 游戏官方计算的道具编号
    public const int Activity_1_Count1 = 100;           //活动1第一个道具数量
    public const int Activity_1_Kind2 = 2;              //活动1第二个道具类型   -1代表无道具
    public const int Activity_1_Count2 = 50;            //活动1第二个道具数量
    /// <summary>
    /// In activities 1 to 3, Kind2 and Kind3 are both 2, so the same kind appears in two pairs.
    /// </summary>
    public const int Activity_1_Kind3 = 2;              //活动1第三个道具类型  -1代表无道具
    public const int Activity_1_Count3 = 50;            //活动1第三个道具数量


    public const int Activity_2_Type = 1;               //活动2打折类型
    public const int Activity_2_Kind1 = 1;              //活动2第一个道具类型1 游戏官方计算的道具编号
    /// <summary>
    /// Activity 2 matches activity 1 except for Count1, which doubles from 100 to 200.
    /// </summary>
    public const int Activity_2_Count1 = 200;           //活动2第一个道具数量
    public const int Activity_2_Kind2 = 2;              //活动2第二个道具类型   -1代表无道具
    public const int Activity_2_Count2 = 50;           //活动2第二个道具数量
    public const int Activity_2_Kind3 = 2;              //活动2第三个道具类型  -1代表无道具
    public const int Activity_2_Count3 = 50;           //活动2第三个道具数量



    public const int Activity_3_Type = 1;               //活动3打折类型
    public const int Activity_3_Kind1 = 1;              //活动3第一个道具类型1 游戏官方计算的道具编号
    /// <summary>
    /// Activity 3 matches activities 1 and 2 except for Count1, which doubles again to 400.
    /// </summary>
    public const int Activity_3_Count1 = 400;           //活动3第一个道具数量
    public const int Activity_3_Kind2 = 2;              //活动3第二个道具类型   -1代表无道具
    public const int Activity_3_Count2 = 50;            //活动3第二个道具数量
    public const int Activity_3_Kind3 = 2;              //活动3第三个道具类型  -1代表无道具
    public const int Activity_3_Count3 = 50;            //活动3第三个道具数量



    /// <summary>
    /// Type 2 starts here. Kind1 becomes 4 with a count of 1, and Kind2 becomes 1 with a count of
    /// 50.
    /// </summary>
    public const int Activity_4_Type = 2;               //活动4打折类型
    public const int Activity_4_Kind1 = 4;              //活动4第一个道具类型1 游戏官方计算的道具编号
    public const int Activity_4_Count1 = 1;             //活动4第一个道具数量
    public const int Activity_4_Kind2 = 1;              //活动4第二个道具类型   -1代表无道具
    public const int Activity_4_Count2 = 50;           //活动4第二个道具数量
    public const int Activity_4_Kind3 = 2;              //活动4第三个道具类型  -1代表无道具
    public const int Activity_4_Count3 = 50;             //活动4第三个道具数量




    public const int Activity_5_Type = 2;               //活动5打折类型
    /// <summary>
    /// Activity 5 has the same Type as activity 4, but Kind1 is 8, and Kind2 (still 1) doubles its
    /// count to 100.
    /// </summary>
    public const int Activity_5_Kind1 = 8;              //活动5第一个道具类型1 游戏官方计算的道具编号
    public const int Activity_5_Count1 = 1;             //活动5第一个道具数量
    public const int Activity_5_Kind2 = 1;              //活动5第二个道具类型   -1代表无道具
    public const int Activity_5_Count2 = 100;           //活动5第二个道具数量
    public const int Activity_5_Kind3 = 2;              //活动5第三个道具类型  -1代表无道具
    public const int Activity_5_Count3 = 50;            //活动5第三个道具数量




    /// <summary>
    /// This is the only activity with Type 3 and the only one whose Kind3 is not 2; here Kind3 is 1
    /// with a count of 200.
    /// </summary>
    public const int Activity_6_Type = 3;               //活动6打折类型
    public const int Activity_6_Kind1 = 4;              //活动6第一个道具类型1 游戏官方计算的道具编号
    public const int Activity_6_Count1 = 2;             //活动6第一个道具数量
    public const int Activity_6_Kind2 = 7;              //活动6第二个道具类型  
    public const int Activity_6_Count2 = 2;            //活动6第二个道具数量
    public const int Activity_6_Kind3 = 1;              //活动6第三个道具类型  
    public const int Activity_6_Count3 = 200;            //活动6第三个道具数量
    #endregion
}
