/*
 * Sets up the on-screen joystick in one of two layouts, fixed in the lower-left or moving with the
 * touch, chosen by the manager's isEasyTouchMove flag. Init hands the stick and both colliders to
 * the manager, then sizes the sprites and colliders. Positions are in an 800-unit-wide reference
 * space scaled to the real screen. In moving mode, SetTouchPositon runs once after a short delay,
 * and Update then keeps the collider centred on the manager's stickRect while any finger is down.
 */
using UnityEngine;

public class EasyTouchForm : MonoBehaviour
{
    //摇杆
    public EasyJoystick stick;

	//移动碰撞体
    public CircleCollider2D collder;

    //移动状态碰撞体
    public CircleCollider2D colliderMove;

    //方向条
    public UISprite RadialSprite;

    //方向条背景
    public UISprite RadialSpriteBg;

    //背景图1
    public Texture FixedTextureBg;

    //背景图2
    public Texture MoveTextureBg;

    //窗体宽度
    private float screenHeight;
    private float screenWidth;
    private float gameHeight;

    //像素符比例
    private float scaleValue;

    //真是参考比例
    private Vector2 easyOffset = Vector2.zero;

	//初始化
	public void Init()
    {
        if (Global.RoleMgr.roleControl != null)
        {
            // The radial direction bar shows only if the role's isAddSpeed is set when Init runs.
            RadialSprite.enabled = Global.RoleMgr.roleControl.isAddSpeed;
        }

        Global.EasyTouchFormMgr.EasyTouchInit();

        //设置摇杆
        Global.EasyTouchFormMgr.stick = stick;

        //设置碰撞体
        Global.EasyTouchFormMgr.easyTouchCollider = collder;
        Global.EasyTouchFormMgr.easyColliderMove = colliderMove;

        //设置偏移值 要求是靠近 屏幕左下角
        easyOffset = new Vector2(116f, Screen.height * 800f / Screen.width - 115f);

        //静态摇杆 动态区域 定位在 左下角
        if (Global.EasyTouchFormMgr.isEasyTouchMove)
        {
            //动态摇杆 补偿轨道位置 和 碰撞体
            RadialSprite.transform.localPosition = new Vector3(2.45f, 0, 0);
            RadialSpriteBg.transform.localPosition = new Vector3(0, 0, 0);
            //动态摇杆不设置控制范围
            //摇杆
            stick.areaTexture = MoveTextureBg;
            //动态摇杆 位置补偿起始值
            stick.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;
            //动态摇杆 添加补偿位置
            stick.JoystickPositionOffset = Vector2.zero;

            //动态摇杆 控制范围
            stick.ZoneRadius = 54;
            //动态摇杆 热点
            stick.TouchSize = 56;

            //点击检测区域
            collder.transform.localPosition = new Vector3(-286f, -124, 0f);

            collder.radius = 87;
            colliderMove.radius = 110;
            //动态摇杆 方向条

            RadialSprite.height = 130;
            RadialSprite.width = 130;

            RadialSpriteBg.height = 135;
            RadialSpriteBg.width = 135;

            //适配到整个窗口
            screenHeight = Screen.height;
            screenWidth = Screen.width;
            // gameHeight is the screen height in the same 800-wide units; Update uses it to flip
            // stickRect's y into a viewport fraction.
            scaleValue = screenWidth / 800;
            gameHeight = screenHeight / scaleValue;

            //开始运行 方向条补偿
            Invoke("SetTouchPositon", 0.05f);
        }
        else
        {
            //固定摇杆 补偿轨道位置 和 碰撞体
            RadialSprite.transform.localPosition = new Vector3(4.0f, 0, 0);
            RadialSpriteBg.transform.localPosition = new Vector3(2.0f, 0, 0);
            //固定摇杆控制范围
            //摇杆
            stick.areaTexture = FixedTextureBg;
            //动态摇杆 位置补偿起始值
            stick.JoyAnchor = EasyJoystick.JoystickAnchor.None;
            //动态摇杆 添加补偿位置
            stick.JoystickPositionOffset = easyOffset;
            stick.transform.localPosition = new Vector3(0.0f, 0, 0);
            //动态摇杆 控制范围
            //动态摇杆 控制范围
            stick.ZoneRadius = 120;
            //动态摇杆 热点
            stick.TouchSize = 27;

            //点击检测区域  
            // 与摇杆定位 一直保持相同
            collder.radius = 95;
            colliderMove.radius = 115;

            //动态摇杆 方向条
            RadialSprite.height = 170;
            RadialSprite.width = 170;

            RadialSpriteBg.height = 175;
            RadialSpriteBg.width = 175;

            //获取摇杆控制位置
            Vector3 screenPoint = Vector3.zero;
            // Pixel point 115 by 116 reference units from the lower-left, scaled by screen width;
            // with width 1600 it is (230, 232).
            screenPoint = new Vector3(115f * Screen.width / 800f, 116f * Screen.width / 800f);
            //设置碰撞体 与摇杆一致
            if (UICamera.currentCamera != null)
            {
                collder.transform.position = UICamera.currentCamera.ScreenToWorldPoint(screenPoint);
            }
        }
    }
	
	void Update()
    {
        //摇杆状态
        if (!Global.EasyTouchFormMgr.isEasyTouchMove)
        {
            return;
        }

        //摇杆状态下 手指按下时
        if (Input.touchCount < 1)
        {
            return;
        }

        //方向条的补偿Y轴补偿坐标位置 生成的时候 会生成到基于Y轴中心点位置 
        float y = (gameHeight - (Global.EasyTouchFormMgr.stickRect.y + 0.5f * Global.EasyTouchFormMgr.stickRect.height)) / gameHeight;

        //方向条X轴补偿坐标位置
        float x = (Global.EasyTouchFormMgr.stickRect.x + 0.5f * Global.EasyTouchFormMgr.stickRect.width) / 800;

        //碰撞体位置
        collder.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(x,y,0));
    }

	//设置方向条 碰撞体
    public void SetTouchPositon()
    {
        //摇杆状态
        if (!Global.EasyTouchFormMgr.isEasyTouchMove)
        {
            return;
        }

        //方向条的补偿Y轴补偿坐标位置 生成的时候 会生成到基于Y轴中心点位置 
        float y = (gameHeight - (Global.EasyTouchFormMgr.stickRect.y + 0.5f * Global.EasyTouchFormMgr.stickRect.height)) / gameHeight;

        //方向条X轴补偿坐标位置
        float x = (Global.EasyTouchFormMgr.stickRect.x + 0.5f * Global.EasyTouchFormMgr.stickRect.width) / 800;

        //碰撞体位置
        collder.transform.position = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(x,y,0));
    }
}
