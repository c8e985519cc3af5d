/*
 * Drives a level-select map. From the player's highest passed level and saved star data, it shows
 * which of 31 level buttons, 30 houses and their stars are unlocked. It moves a walking figure
 * between levels and lets the map be panned and zoomed by touch or keys. LevelFormManager opens
 * the panel and, once it has loaded, calls LevelForm.Init, which rebuilds every visibility flag
 * and records the current level in oldClick. Update then runs each frame: it fades cloud groups
 * whose PlayerPrefs flag is 1, steps the walk animation through the state field, and moves or
 * scales the map while keeping its edge markers outside the camera view. Clicking a level starts
 * the walk, and the start button gates levels 10, 20 and 30 on total stars before opening the
 * level info form.
 */
using UnityEngine;
using TongAgent;
using TongAgent.Model;
using SimpleJSON;

public class LevelForm : MonoBehaviour {

    /// <summary>
    /// 缩放动画的状态
    /// </summary>
    byte ChangeState = 1;

    /// <summary>
    /// 当前所在关卡
    /// </summary>
    int oldClick;
    /// <summary>
    /// 目标关卡
    /// </summary>
    int newClick;

    //判断是否在移动中
    int state;

    /// <summary>
    /// NOpass层按钮
    /// </summary>
    public UISprite[] NopassBtnArray;
    /// <summary>
    /// 关卡按钮
    /// </summary>
    public UIButton[] LevelBtnArray;
    /// <summary>
    /// 红星
    /// </summary>
    public UISprite[] StarArray;
    /// <summary>
    /// 层
    /// </summary>
    public UISprite[] HouseArray;
    /// <summary>
    /// 未开始的层
    /// </summary>
    public UISprite[] BlackHouseArray;
    /// <summary>
    /// 开始按钮
    /// </summary>
    public UIButton[] StartBtnArray;

    /// <summary>
    /// Init and Update index the first 4, 3, 6 and 3 entries of these four arrays in turn, so each
    /// must hold at least that many sprites.
    /// </summary>
    public UISprite[] CloudArray1; //前10个关卡的范围
    public UISprite[] CloudArray2;  //前10个关卡的范围
    public UISprite[] CloudArray3;  //11-20关的范围
    public UISprite[] CloudArray4;  //11-20关的范围

    /// <summary>
    /// The bounds checks treat t1 as the map corner kept left of and above the view, and t3 as the
    /// corner kept right of and below it.
    /// </summary>
    public UITexture t1;   //纹理单元
    public UITexture t2;    //纹理单元
    public UITexture t3;   //纹理单元
    public UITexture t4;    //纹理单元
    public UISprite bg;    //背景
    public GameObject ScaleObj;    //包含背景+纹理单元的对象
    /// <summary>
    /// These are edge markers: whenever one of them comes inside the viewport, Update pushes bg
    /// back a little each frame until the marker is outside again.
    /// </summary>
    public UISprite left;
    public UISprite right;
    public UISprite top;
    public UISprite down;

    /// <summary>
    /// Both start at the zero vector and keep the last pinch positions between gestures, so the
    /// first frame of a new pinch is compared with those earlier points.
    /// </summary>
    Vector2 oldPos1;   //第一个点起始坐标
    Vector2 oldPos2;   //第二个点起始坐标
    Vector2 touchDelta;   //临时存放第一个指头滑动过的差值坐标
    /// <summary>
    /// These hold viewport coordinates, where 0 to 1 spans the camera view. The touch and key
    /// handlers write them, and TouchMove and TouchLarger read whatever the latest computation
    /// left.
    /// </summary>
    float vpx1;    //t1.transform.position
    float vpy1;
    float vpx3;
    float vpy3;

    /// <summary>
    /// Draws a button that sets isOpenMaxLevel, which skips the star gates in OnLevelClick and
    /// OnClickStart. It also shows all 31 level buttons and all 30 houses, with no locked covers.
    /// </summary>
    void aOnGUI()
    {
        if (GUI.Button(new Rect(100, 10 * 7, 100, 10 * 7), "开启所有关卡"))
        {
            isOpenMaxLevel = true;
            for (int i = 0; i <= 30; i++ )
                LevelBtnArray[i].gameObject.SetActive(true);
            for (int i = 0; i <= 29; i++)
            {
                HouseArray[i].gameObject.SetActive(true);
                NopassBtnArray[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 对关卡层进行缩放的调用
    /// </summary>
    public void HouseScale()
    {
        //每0.02秒执行一次change方法
        InvokeRepeating("change", 0, 0.02f);
        // The level comes from the leading characters of the scene name: a 3-character name uses
        // its first character and a 4-character name its first two, so a 4-character name starting
        // with "12" gives 12. Any other length falls back to 0, and non-digit characters make
        // byte.Parse throw.
        string levelStr = Global.SceneMgr.SceneNameNow;
        int levelNum = 0;
        if (levelStr.Length == 3)
        {
            levelNum = byte.Parse(levelStr.Substring(0, 1));
        }
        else if (levelStr.Length == 4)
        {
            levelNum = byte.Parse(levelStr.Substring(0, 2));
        }
        // The sound plays only when that locked-house sprite is visible. The zero scale set next
        // is applied either way, so change() grows the house from nothing.
        if (BlackHouseArray[levelNum].gameObject.activeSelf)
        {
            Global.audioMgr.PlayAudio("house", true, false);
        }
        BlackHouseArray[levelNum].transform.localScale = new Vector3(0, 0, 1);
    }
    //缩放动画执行内容
    void change()
    {
        // The scene name is parsed again on every tick rather than cached, so the animated house
        // always follows the scene name current at that call.
        string levelStr = Global.SceneMgr.SceneNameNow;
        int levelNum = 0;
        if (levelStr.Length == 3)
        {
            levelNum = byte.Parse(levelStr.Substring(0, 1));
        }
        else if (levelStr.Length == 4)
        {
            levelNum = byte.Parse(levelStr.Substring(0, 2));
        }
        switch (ChangeState)
        {
            // At 0.05 per tick the house grows from 0 to 1 in 20 ticks (0.4 s at the 0.02 s rate)
            // and rises 2 units per tick, about 40 in all.
            case 1:
                BlackHouseArray[levelNum].transform.localScale += new Vector3(0.05f, 0.05f);
                BlackHouseArray[levelNum].transform.localPosition += new Vector3(0, 2);
                if (BlackHouseArray[levelNum].transform.localScale.x >= 1)
                {
                    ChangeState = 2;
                }
                break;

            // Y shrinks by 0.001 per tick while the house drops 2 units, so reaching 0.98 takes
            // about 20 ticks and brings the house back near its starting height.
            case 2:
                BlackHouseArray[levelNum].transform.localScale += new Vector3(0, -0.001f);
                BlackHouseArray[levelNum].transform.localPosition +=new Vector3(0,-2);
                if (BlackHouseArray[levelNum].transform.localScale.y <= 0.98f)
                {
                    ChangeState = 3;
                }
                break;
            // Phases 3 to 5 trade width for height at 0.02 per tick, with y moving the opposite
            // way. X goes from 1 to 1.2 in 10 ticks, back to 0.8 in 20, then up to 1 in 10.
            case 3:
                BlackHouseArray[levelNum].transform.localScale += new Vector3(0.02f, -0.02f);
                if (BlackHouseArray[levelNum].transform.localScale.x >= 1.2f)
                {
                    ChangeState = 4;
                }
                break;
            case 4:
                BlackHouseArray[levelNum].transform.localScale += new Vector3(-0.02f, 0.02f);
                if (BlackHouseArray[levelNum].transform.localScale.x <= 0.8f)
                {
                    ChangeState = 5;
                }
                break;
            case 5:
                BlackHouseArray[levelNum].transform.localScale += new Vector3(0.02f, -0.02f);
                if (BlackHouseArray[levelNum].transform.localScale.x >= 1f)
                {
                    // Phase 6 matches no case, so later ticks from the repeating invoke still
                    // parse the name but change nothing.
                    ChangeState = 6;
                   
                }
                break;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init() {
        //初始每个物体的状态
        
        ScaleObj.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        // Every button, house and cover is reset before the saved progress is applied again, so
        // each opening starts from the same base.
        Global.CRole.isPassSteal = false;

        // Indices 0 to 30 require 31 entries in StartBtnArray and LevelBtnArray; level button 0 is
        // the only one left on here.
        for (int i = 0; i <= 30; i++)
        {
            StartBtnArray[i].gameObject.SetActive(false);
            if (i >= 1)
                LevelBtnArray[i].gameObject.SetActive(false);
        }

        // The house, locked-house and cover arrays are indexed 0 to 29 and need 30 entries; every
        // locked house starts out shown.
        for (int i = 0; i <= 29; i++)
        {
            HouseArray[i].gameObject.SetActive(false);
            BlackHouseArray[i].gameObject.SetActive(true);
            NopassBtnArray[i].gameObject.SetActive(false);
        }

        //开启通过关卡的层
        int maxLevelNum = Global.CRole.MaxLevelPass - 1;

        //总通过的小星星数

        Global.CRole.PlayerStarTotal = 0;
        // Stars are shown and counted for levels 0 to MaxLevelPass - 1; for example, MaxLevelPass
        // 5 reads entries 0 to 4 of the saved LData.
        for (int i = 0; i <= 29; i++)
        {
            if (i <= maxLevelNum)
            {
                StarArray[i].gameObject.SetActive(true);
                UISprite blackStar1 = StarArray[i].transform.FindChild("Sprite1").GetComponent<UISprite>();
                UISprite blackStar2 = StarArray[i].transform.FindChild("Sprite2").GetComponent<UISprite>();
                UISprite blackStar3 = StarArray[i].transform.FindChild("Sprite3").GetComponent<UISprite>();

                LevelSavedData lsd = Global.DataMgr.GetSavedData().LData[i];

                // Only the patterns 0-0-0, 1-0-0, 1-1-0 and 1-1-1 are recognised. Any other
                // pattern, such as 0-1-0, shows no black stars and adds nothing to
                // PlayerStarTotal, which the star gates read later.
                if (lsd.Star[0] == 0 && lsd.Star[1] == 0 && lsd.Star[2] == 0)
                {
                    continue;
                }
                else if (lsd.Star[0] == 1 && lsd.Star[1] == 0 && lsd.Star[2] == 0)
                {
                    blackStar1.gameObject.SetActive(true);
                    Global.CRole.PlayerStarTotal++;
                }
                else if (lsd.Star[0] == 1 && lsd.Star[1] == 1 && lsd.Star[2] == 0)
                {
                    blackStar1.gameObject.SetActive(true);
                    blackStar2.gameObject.SetActive(true);
                    Global.CRole.PlayerStarTotal+=2;
                }
                else if (lsd.Star[0] == 1 && lsd.Star[1] == 1 && lsd.Star[2] == 1)
                {
                    blackStar1.gameObject.SetActive(true);
                    blackStar2.gameObject.SetActive(true);
                    blackStar3.gameObject.SetActive(true); 
                    Global.CRole.PlayerStarTotal+=3;
                }
            }
        }

        // With MaxLevelPass 5, level buttons 0 to 5 are shown, houses 0 to 4, and covers 6 to 29,
        // so index 5 gets neither a house nor a cover.
        for (int i = 0; i <= 30; i++)
        {
            if (i <= Global.CRole.MaxLevelPass)
                LevelBtnArray[i].gameObject.SetActive(true);
        }

        for (int i = 0; i <= 29; i++)
        {
            if (i <= Global.CRole.MaxLevelPass - 1)
                HouseArray[i].gameObject.SetActive(true);
        }

        //开启未开启的层
        for (int i = 0; i <= 29; i++)
        {
            if (i > Global.CRole.MaxLevelPass)
                NopassBtnArray[i].gameObject.SetActive(true);
        }

        // Every waiting figure is turned off so that only the one at the current level is turned
        // back on below.
        foreach (UIButton levelBtn in LevelBtnArray)
        {
            levelBtn.transform.FindChild("redman_wait").gameObject.SetActive(false);
        }


        // Uses the same name parsing as HouseScale; when the length is neither 3 nor 4, oldClick
        // keeps its previous value, which is 0 on first use.
        if (Global.SceneMgr.SceneNameNow.Length == 3)
        {
            oldClick = int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 1));
        }
        else if (Global.SceneMgr.SceneNameNow.Length == 4)
        {
            oldClick = int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 2));
        }
        LevelBtnArray[oldClick].transform.FindChild("redman_go").gameObject.SetActive(false);
        LevelBtnArray[oldClick].transform.FindChild("redman_come").gameObject.SetActive(false);
        LevelBtnArray[oldClick].transform.FindChild("redman_wait").gameObject.SetActive(true);

        // Each band of level indices gives the background its own fixed position; indices outside
        // 0 to 30 leave the position unchanged.
        if (oldClick <= 3)
        {
            bg.transform.localPosition = new Vector3(-187.2942f, 866.2496f, 0);
        }
        else if (oldClick >= 4 && oldClick <= 8)
        {
            bg.transform.localPosition = new Vector3(-676.2936f, 725.2497f, 0);
        }
        else if (oldClick >= 9 && oldClick <= 14)
        {
            bg.transform.localPosition = new Vector3(-187.2942f, 530.2497f, 0);
        }
        else if (oldClick >= 15 && oldClick <= 19)
        {
            bg.transform.localPosition = new Vector3(-676.2939f, 305.2497f, 0);
        }
        else if (oldClick >= 20 && oldClick <= 25)
        {
            bg.transform.localPosition = new Vector3(-190.294f, 110.2496f, 0);
        }
        else if (oldClick >= 26 && oldClick <= 30)
        {
            bg.transform.localPosition = new Vector3(-430.294f, -114.7504f, 0);
        }
        //加载云层
        if (Global.CRole.MaxLevelPass >= 10 && PlayerPrefs.GetInt("CLOUD11-20") != 2)
        {
            // In PlayerPrefs, a cloud flag of 1 makes Update run the fade and 2 means the clouds
            // are gone. A flag already at 2 is never set back to 1.
            PlayerPrefs.SetInt("CLOUD11-20", 1);
        }
        // At 2 the clouds are hidden at once rather than faded, which covers both a finished fade
        // and one skipped through OnClickStart.
        if (PlayerPrefs.GetInt("CLOUD11-20") == 2)
        {
            for (int i = 0; i <= 3; i++)
            {
                CloudArray1[i].gameObject.SetActive(false);
            }
            for (int i = 0; i <= 2; i++)
            {
                CloudArray2[i].gameObject.SetActive(false);
            }
        }

        if (Global.CRole.MaxLevelPass >= 20 && PlayerPrefs.GetInt("CLOUD21-30") != 2)
        {
            PlayerPrefs.SetInt("CLOUD21-30", 1);
        }
        if (PlayerPrefs.GetInt("CLOUD21-30") == 2)
        {
            for (int i = 0; i <= 5; i++)
            {
                CloudArray3[i].gameObject.SetActive(false);
            }
            for (int i = 0; i <= 2; i++)
            {
                CloudArray4[i].gameObject.SetActive(false);
            }
        }




        // Only the current level's start button is shown.
        StartBtnArray[oldClick].gameObject.SetActive(true);
        // At MaxLevelPass 30 there is no next level: index 31 would fall outside the 31-entry
        // button array, and index 30 outside the 30-entry locked-house array.
        if (Global.CRole.MaxLevelPass == 30)
        {
            return;
        }
        // The next level's button becomes clickable, and its locked house is shown.
        LevelBtnArray[Global.CRole.MaxLevelPass + 1].gameObject.SetActive(true);

        BlackHouseArray[Global.CRole.MaxLevelPass].gameObject.SetActive(true);
    }
    private bool isPC = false;
    void Start()
    {
        // Needs a Main component on the main camera. The flag makes Update take the key and
        // edge-snap path instead of the touch path.
        isPC = Camera.main.GetComponent<Main>().isPC;
    }

    /// <summary>
    /// Moves bg by the touch delta divided by 300, so a 30-pixel drag moves it 0.1 units. The move
    /// is refused when the vp values, predicted with divisor 290, show t1 no longer left of and
    /// above the view, or t3 no longer right of and below it.
    /// </summary>
    private void TouchMove(float deltaX,float deltaY)
    {
        float x = bg.transform.position.x;
        float y = bg.transform.position.y;
        if (vpx1>0||vpy1<1||vpx3<1||vpy3>0)
            return;
        bg.transform.position = new Vector3(x + (deltaX / 300), y + (deltaY / 300), 0);

    }
    /// <summary>
    /// 当前两指放大
    /// </summary>
    private void TouchLarger()
    {
        
        // Grows in steps of 0.03 up to 1.3, so from 1.28 the next step is refused because 1.31
        // exceeds the cap. The bounds check uses the vp values left by the latest move or shrink
        // instead of recomputing them.
        float x = ScaleObj.transform.localScale.x;
        float y = ScaleObj.transform.localScale.y;
        //t1值x<1 and t2值y>0 and t3的值x>1 and t4的值y<0不缩小了
        if (vpy3 > 0 || vpy1<1||vpx3<1||vpx1>0||(ScaleObj.transform.localScale.x+0.03f)>1.3f)
        { return; }

        ScaleObj.transform.localScale = new Vector3(x + 0.03f, y + 0.03f, 1);
    }
    /// <summary>
    ///  当前两指缩小
    /// </summary>
   private void TouchSmaller()
    {
        // Samples the corners 0.03 units inward before checking, so shrinking stops just before t1
        // or t3 would enter the view. The floor is 0.5, so from 0.53 the next 0.04 step is
        // refused.
        float x = ScaleObj.transform.localScale.x;
        float y = ScaleObj.transform.localScale.y;
        vpx1 = UICamera.currentCamera.WorldToViewportPoint(new Vector3(t1.transform.position.x + 0.03f, t1.transform.position.y, 0)).x;
        vpx3 = UICamera.currentCamera.WorldToViewportPoint(new Vector3(t3.transform.position.x - 0.03f, t3.transform.position.y, 0)).x;
        vpy1 = UICamera.currentCamera.WorldToViewportPoint(new Vector3(t1.transform.position.x, t1.transform.position.y-0.03f, 0)).y;
        vpy3 = UICamera.currentCamera.WorldToViewportPoint(new Vector3(t3.transform.position.x, t3.transform.position.y + 0.03f, 0)).y;
        //t1值x<1 and t2值y>0 and t3的值x>1 and t4的值y<0不缩小了
        if (vpy3 > 0 || vpy1<1||vpx3<1||vpx1>0||(ScaleObj.transform.localScale.x-0.04f)<0.5f)
        { return; }
        ScaleObj.transform.localScale = new Vector3(x - 0.04f, y - 0.04f, 1);
    }

   public void Update()
    {

        //更新NowCloud主页面上的云朵的样子；<10的
        if (PlayerPrefs.GetInt("CLOUD11-20") == 1)
        {
            // Each frame, the first group loses 0.01 alpha and grows 0.005 in scale. Starting from
            // alpha 1 it reaches 0.4 after 60 frames, and only then does the second group begin to
            // fade.
            for (int i = 0; i <= 3; i++)
            {
                CloudArray1[i].alpha -= 0.01f;
                float w = CloudArray1[i].transform.localScale.x;
                float h = CloudArray1[i].transform.localScale.y;
                CloudArray1[i].transform.localScale = new Vector3(w + 0.005f, h + 0.005f, 1);
            }
            if (CloudArray1[0].alpha <= 0.4f)
            {
                for (int i = 0; i <= 2; i++)
                {
                    CloudArray2[i].alpha -= 0.01f;
                    float w = CloudArray2[i].transform.localScale.x;
                    float h = CloudArray2[i].transform.localScale.y;
                    CloudArray2[i].transform.localScale = new Vector3(w + 0.005f, h + 0.005f, 1);
                }
            }

            // The flag turns to 2 when the second group's first sprite reaches alpha 0, about 100
            // frames after it starts if it began at 1. This ends the fade for this and later
            // sessions.
            if (CloudArray2[0].alpha <= 0)
            {
                PlayerPrefs.SetInt("CLOUD11-20", 2);
            }

        }
        // Runs the same two-stage fade for the 21-30 clouds, with six sprites in the first group.
        if (PlayerPrefs.GetInt("CLOUD21-30") == 1)
        {
            for (int i = 0; i <= 5; i++)
            {
                CloudArray3[i].alpha -= 0.01f;
                float w = CloudArray3[i].transform.localScale.x;
                float h = CloudArray3[i].transform.localScale.y;
                CloudArray3[i].transform.localScale = new Vector3(w + 0.005f, h + 0.005f, 1);
            }
            if (CloudArray3[0].alpha <= 0.4f)
            {
                for (int i = 0; i <= 2; i++)
                {
                    CloudArray4[i].alpha -= 0.01f;
                    float w = CloudArray4[i].transform.localScale.x;
                    float h = CloudArray4[i].transform.localScale.y;
                    CloudArray4[i].transform.localScale = new Vector3(w + 0.005f, h + 0.005f, 1);
                }
            }

            if (CloudArray4[0].alpha <= 0)
            {
                PlayerPrefs.SetInt("CLOUD21-30", 2);
            }
        }





        // A state of 0 is idle, 1 plays the leaving figure at oldClick, and 2 plays the arriving
        // figure at newClick before returning to 0. Each stage waits for a named sprite frame at
        // 25 frames per second, so the timing depends on the animation reaching that exact name.
        switch (state)
        {
            case 1:

                LevelBtnArray[oldClick].transform.FindChild("redman_wait").gameObject.SetActive(false);
                LevelBtnArray[oldClick].transform.FindChild("redman_go").gameObject.SetActive(true);
                LevelBtnArray[oldClick].transform.FindChild("redman_go").GetComponent<UISpriteAnimation>().framesPerSecond = 25;
                // On frame 00007 the figure is reset to 00001 before it is hidden, so the next
                // walk starts from the first frame.
                if (LevelBtnArray[oldClick].transform.FindChild("redman_go").GetComponent<UISprite>().spriteName == "00007")
                {
                    LevelBtnArray[oldClick].transform.FindChild("redman_go").GetComponent<UISprite>().spriteName = "00001";
                    LevelBtnArray[oldClick].transform.FindChild("redman_go").gameObject.SetActive(false);
                    state = 2;
                }
                break;

            case 2:
                LevelBtnArray[newClick].transform.FindChild("redman_come").gameObject.SetActive(true);
                LevelBtnArray[newClick].transform.FindChild("redman_come").GetComponent<UISpriteAnimation>().framesPerSecond = 25;
                if (LevelBtnArray[newClick].transform.FindChild("redman_come").GetComponent<UISprite>().spriteName == "00006")
                {
                    LevelBtnArray[newClick].transform.FindChild("redman_come").GetComponent<UISprite>().spriteName = "00001";
                    LevelBtnArray[newClick].transform.FindChild("redman_come").gameObject.SetActive(false);
                    LevelBtnArray[newClick].transform.FindChild("redman_wait").gameObject.SetActive(true);
                    // oldClick takes the destination only after the arrival frame, so OnLevelClick
                    // compares against the old level until the walk ends.
                    oldClick = newClick;
                    state = 0;
                }
                break;
        }
        #region 电脑上操作
        // Arrow keys pan by 0.05 units per frame, and keypad 1 and 0 zoom in and out.
        if (isPC) {
            float x1 = bg.transform.position.x;
            float y1 = bg.transform.position.y;
            if (Input.GetKey("up"))
            {

                // Checks the corner 0.03 units ahead before moving. A refused key returns from
                // Update for this frame, which skips the remaining keys and the edge snapping
                // below.
                vpy3 = UICamera.currentCamera.WorldToViewportPoint(new Vector3(t3.transform.position.x, t3.transform.position.y + 0.03f, 0)).y;
                if (vpy3 > 0)
                {
                    return;
                }
                bg.transform.position = new Vector3(x1, y1 + 0.05f, 0);

            }
            if (Input.GetKey("down"))
            {
                vpy1 = UICamera.currentCamera.WorldToViewportPoint(new Vector3(t1.transform.position.x, t1.transform.position.y - 0.03f, 0)).y;
                if (vpy1 < 1)
                {
                    return;
                }
                bg.transform.position = new Vector3(x1, y1 - 0.05f, 0);

            }
            if (Input.GetKey("left"))
            {
                vpx3 = UICamera.currentCamera.WorldToViewportPoint(new Vector3(t3.transform.position.x - 0.03f, t3.transform.position.y, 0)).x;
                if (vpx3 < 1)
                {
                    return;
                }
                bg.transform.position = new Vector3(x1 - 0.05f, y1, 0);

            }
            if ((Input.GetKey("right")))
            {
                vpx1 = UICamera.currentCamera.WorldToViewportPoint(new Vector3(t1.transform.position.x + 0.03f, t1.transform.position.y, 0)).x;
                if (vpx1 > 0)
                {
                    return;
                }
                bg.transform.position = new Vector3(x1 + 0.05f, y1, 0);

            }
            if ((Input.GetKey(KeyCode.Keypad1)))
            {
                this.TouchLarger();
            }
            if ((Input.GetKey(KeyCode.Keypad0)))
            {
                this.TouchSmaller();
            }
            // Whenever an edge marker is inside the viewport, bg is pushed 0.04 units per frame
            // until the marker leaves it. On touch devices the same is done at 0.02 units, and
            // only while no finger is down.
            float leftX = UICamera.currentCamera.WorldToViewportPoint(left.transform.position).x;
            if (leftX > 0)
            {

                bg.transform.position += new Vector3(-0.04f, 0, 0);

            }
            float rightX = UICamera.currentCamera.WorldToViewportPoint(right.transform.position).x;
            if (rightX < 1)
            {

                bg.transform.position += new Vector3(0.04f, 0, 0);

            }
            float topY = UICamera.currentCamera.WorldToViewportPoint(top.transform.position).y;
            if (topY < 1)
            {

                bg.transform.position += new Vector3(0, 0.04f, 0);

            }
            float downY = UICamera.currentCamera.WorldToViewportPoint(down.transform.position).y;
            if (downY > 0)
            {
                bg.transform.position += new Vector3(0, -0.04f, 0);
            }
        }
        #endregion
        else {
        #region 手机测试功能
        // One finger pans: the vp fields are first set for both corners moved by the touch delta,
        // and TouchMove then refuses the move if either corner would come inside the view.
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                touchDelta = Input.GetTouch(0).deltaPosition;

                Vector3 movedT1 = new Vector3(t1.transform.position.x + (touchDelta.x / 290), t1.transform.position.y + (touchDelta.y / 290), 0);
                vpx1 = UICamera.currentCamera.WorldToViewportPoint(movedT1).x;
                vpy1 = UICamera.currentCamera.WorldToViewportPoint(movedT1).y;


                Vector3 movedT3 = new Vector3(t3.transform.position.x + (touchDelta.x / 290), t3.transform.position.y + (touchDelta.y / 290), 0);
                vpx3 = UICamera.currentCamera.WorldToViewportPoint(movedT3).x;
                vpy3 = UICamera.currentCamera.WorldToViewportPoint(movedT3).y;



                TouchMove(touchDelta.x,touchDelta.y);
            }
        }
        // Two or more fingers zoom. A pinch that widened since the last frame enlarges the map;
        // anything else, including no change, shrinks it. The positions are then stored for the
        // next frame.
        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                Vector2 v1 = Input.GetTouch(0).position;
                Vector2 v2 = Input.GetTouch(1).position;

                if (isEnlarge(v1, v2, oldPos1, oldPos2))
                {
                    TouchLarger();
                }
                else
                {
                    TouchSmaller();
                }

                oldPos1 = v1;
                oldPos2 = v2;
            }
        }
        if (Input.touchCount == 0)
        {
            //x<1 and y>0 and x大于1 and y小于0不移了
            
            float leftX =  UICamera.currentCamera.WorldToViewportPoint(left.transform.position).x;
            if (leftX > 0)
            {
                bg.transform.position += new Vector3(-0.02f, 0, 0);
            }
            float rightX =  UICamera.currentCamera.WorldToViewportPoint(right.transform.position).x;
            if (rightX < 1){
                bg.transform.position += new Vector3(0.02f, 0, 0);
            }
            float topY =  UICamera.currentCamera.WorldToViewportPoint(top.transform.position).y;
            if (topY < 1)
            {
                bg.transform.position += new Vector3(0f, 0.02f, 0);
            }
            float downY =UICamera.currentCamera.WorldToViewportPoint(down.transform.position).y;
            if (downY > 0)
            {
                bg.transform.position += new Vector3(0, -0.02f, 0);
            }
        }
        #endregion
        }
    }

    /// <summary>
    /// Compares the finger distance at the previous positions with the current one. For example,
    /// old points (0,0) and (30,40) give 50 and new points (0,0) and (60,80) give 100, so it
    /// returns true; equal distances return false.
    /// </summary>
    private bool isEnlarge(Vector2 v1, Vector2 v2, Vector2 oldv1, Vector2 oldv2)
    {
        float length1 =  Mathf.Sqrt((oldv1.x - oldv2.x) * (oldv1.x - oldv2.x) + (oldv1.y - oldv2.y) * (oldv1.y - oldv2.y));
        float length2 = Mathf.Sqrt((v1.x - v2.x) * (v1.x - v2.x) + (v1.y - v2.y) * (v1.y - v2.y));
        if (length1 < length2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Opens the start form before closing this one; CloseForm also clears the manager's reference
    /// to this component.
    /// </summary>
    private void OnReturn()
    {
        Global.audioMgr.PlayAudio("Close", true, false);
        Global.StartFormMgr.OpenForm();
        Global.LevelFormMgr.CloseForm();
    }

    /// <summary>
    /// 层点击
    /// </summary>
    /// <param name="idx"></param>
    public void OnLevelClick(byte idx)
    {
        // Clicks are ignored unless state is 0, so a walk cannot be redirected midway. Clicking
        // the level the figure stands on only checks the star gates; clicking another level moves
        // the start button there and starts the walk.
        Global.audioMgr.PlayAudio("btn", true, false);

        if(state==0){
             if (oldClick == idx)
        {

            if (!isOpenMaxLevel)
            {
                // Levels 10, 20 and 30 need 20, 45 and 75 stars. The tip shows the current total
                // against that number and names yes and OnClickNo as its button handlers.
                if (idx==10&&Global.CRole.PlayerStarTotal < 20)
                {
                    Global.TipsFormMgr.OpenForm(gameObject, "集齊20顆星星，立即開啓關卡！\n星星：" + Global.CRole.PlayerStarTotal + "/" + 20, false, "確定", "yes", "取消", "OnClickNo");
                   
                    return;
                }
                if (idx == 20 && Global.CRole.PlayerStarTotal < 45)
                {
                    Global.TipsFormMgr.OpenForm(gameObject, "集齊45顆星星，立即開啓關卡！\n星星：" + Global.CRole.PlayerStarTotal + "/" + 45, false, "確定", "yes", "取消", "OnClickNo");
                    return;
                }
                if (idx == 30 && Global.CRole.PlayerStarTotal < 75)
                {
                    Global.TipsFormMgr.OpenForm(gameObject, "集齊75顆星星，立即開啓關卡！\n星星：" + Global.CRole.PlayerStarTotal + "/" + 75, false, "確定", "yes", "取消", "OnClickNo");
                    return;
                }
            }
        }
        else
        {
            Global.audioMgr.PlayAudio("blink", true, false);

            for(int i=0;i<=30;i++)
                StartBtnArray[i].gameObject.SetActive(false);

            StartBtnArray[idx].gameObject.SetActive(true);
            newClick = idx;
            state = 1;
        }
        }
       
    }

    //开始按钮点击
    public void OnClickStart(byte idx)
    {
        // Applies the same star gates as OnLevelClick. Once they pass, or when isOpenMaxLevel is
        // set, it records idx as the playing level and switches to the level info form.
        if (!isOpenMaxLevel)
        {
            if (idx == 10 && Global.CRole.PlayerStarTotal < 20)
            {
                Global.TipsFormMgr.OpenForm(gameObject, "集齊20顆星星，立即開啓關卡！\n星星：" + Global.CRole.PlayerStarTotal + "/" + 20, false, "確定", "yes", "取消", "OnClickNo");

                return;
            }
            if (idx == 20 && Global.CRole.PlayerStarTotal < 45)
            {
                Global.TipsFormMgr.OpenForm(gameObject, "集齊45顆星星，立即開啓關卡！\n星星：" + Global.CRole.PlayerStarTotal + "/" + 45, false, "確定", "yes", "取消", "OnClickNo");
                return;
            }
            if (idx == 30 && Global.CRole.PlayerStarTotal < 75)
            {
                Global.TipsFormMgr.OpenForm(gameObject, "集齊75顆星星，立即開啓關卡！\n星星：" + Global.CRole.PlayerStarTotal + "/" + 75, false, "確定", "yes", "取消", "OnClickNo");
                return;
            }
        }
        Global.audioMgr.PlayAudio("btn", true, false);
        Global.CRole.LevelInfo[0].PlayingLevel = idx;
        Global.LevelInfoFormMgr.OpenForm();
        Global.LevelFormMgr.CloseForm();
        //11以上都要开启CLOUD11-20
        if (idx >= 11)
        {
            // Starting level 11 or higher marks the 11-20 clouds as cleared, so the next Init
            // hides them without the fade; level 21 or higher does the same for 21-30.
            PlayerPrefs.SetInt("CLOUD11-20", 2);
        }
        //21以上都清除云
        if (idx >= 21)
        {
            PlayerPrefs.SetInt("CLOUD21-30", 2);
        } 
    }

    /// <summary>
    /// Hides all 31 start buttons, the same loop that OnLevelClick runs before showing one.
    /// </summary>
    public void HideAllStartBtn()
    {
        for (int i = 0; i <= 30; i++)
            StartBtnArray[i].gameObject.SetActive(false);
    }

    /// <summary>
    /// Has an empty body, so choosing it in a tip does nothing in this class.
    /// </summary>
    private void yes()
    {
    }

    /// <summary>
    /// Set only by aOnGUI; while it is true the star gates are skipped.
    /// </summary>
    private bool isOpenMaxLevel = false;
    private int oldStarNum = 0;
 
    private void OnLevelDouble(byte idx)
    {
    }
}

/// <summary>
/// Opens and closes the level panel and holds its LevelForm component from the load callback until
/// CloseForm. lf is null before the panel loads and after it closes.
/// </summary>
public class LevelFormManager
{
    public LevelForm lf;


    //主界面
    public void OpenForm()
    {
        // The panel loads through UIMgr, and Init runs only in the callback, so the form is set up
        // after its object exists.
        DownLoadCallback dlcb = new DownLoadCallback(LevelFormCallBack);
        Global.UIMgr.OpenPanelView("LevelForm", dlcb, false);

        Global.CRole.FromWhereToShop = "LevelForm";
    }

    private void LevelFormCallBack(GameObject obj)
    {
        // If the panel is not registered in Forms, lf keeps its earlier value; when that value is
        // null, the callback stops without playing music or calling Init.
        if (Global.UIMgr.Forms.ContainsKey("LevelForm"))
        {
            lf = Global.UIMgr.Forms["LevelForm"].gameObject.GetComponent<LevelForm>();
        }
        if (lf == null)
        {
            return;
        }
        
        //声音//运营要求关卡页面有背景音乐
        Global.audioMgr.PlayAudio("BGM_Mistory1",false, true);
        lf.Init();
        return;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void CloseForm()
    {
        // Once lf is cleared here, anything reaching the form through this manager must check for
        // null.
        Global.UIMgr.ClosePanelView("LevelForm", true);
        lf = null;
    }

}
