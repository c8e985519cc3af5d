/*
 * Startup and per-frame driver for the game. Start reads the core Global managers (which builds
 * them), initialises the role, seeds or loads PlayerPrefs keys, and then opens either the intro
 * cartoon or the start panel. It also opens the touch joystick panel, finds the loading panel and
 * processes power. A repeating Timer then ticks the role, NPC and main-form clocks once per
 * second. Update handles debug and quit keys, taps on hidden treasures and filtering of taps that
 * land on GUI colliders, and it averages the frame rate. Data is saved on quit and when the app is
 * sent to the background.
 */
using System;
using System.Text;
using UnityEngine;

namespace DataStruct
{
    public class Main : MonoBehaviour
    {
        /// <summary>
        /// Immediate-mode debug buttons: a speed boost, 1000 coins, and opening activity forms one
        /// after another.
        /// </summary>
        void aOnGUI()
        {
            if (GUI.Button(new Rect(220, 50, 100, 70), "无敌+加速"))
            {
                Global.RoleMgr.roleControl.AddSpeed = 1.4f;
                Global.RoleMgr.isCanDrugNext = false;
            }
            if (GUI.Button(new Rect(340, 50, 100, 70), "+1000金币"))
            {
                Global.DataMgr.IM.AddMoney(1000);
            }
            if (GUI.Button(new Rect(460, 50, 100, 70), "活动测试:"+activityTestId))
            {
                Global.TipsFormMgr.OpenActivityForm(activityTestId);
                activityTestId++;
                // activityTestId cycles from 1 to 6: after form 6 is shown it becomes 7 and is
                // reset to 1.
                if(activityTestId == 7)
                {
                    activityTestId = 1;
                }
            }
        }


        public bool CheckBug = false;
        public bool isPC;
        private int activityTestId = 1;//用于测试的活动标识
        /// <summary>
        /// The frame rate is averaged over windows of this many seconds.
        /// </summary>
        float updateInterval = 0.5F; //刷新帧率时间
        /// <summary>
        /// Sum of the per-frame timeScale divided by deltaTime within the current window.
        /// </summary>
        float accum = 0; // FPS 总和.
        float frames = 0; // 每个 updateInterval 帧数.
        /// <summary>
        /// Counts down to the end of a window. It is only set in Start's failure branch, so
        /// otherwise it starts at 0 and the first window closes on the first frame.
        /// </summary>
        float timeleft; // 剩余时间。
        public Camera uicamera;//EasyTouch 操作
        [HideInInspector]
        public MonoBehaviour mono;
        /// <summary>
        /// Last averaged frame rate, with two decimals, for example "58.73".
        /// </summary>
        string stext;
        /// <summary>
        /// Update ignores world taps while this is false.
        /// </summary>
        [HideInInspector]
        public bool isCanClick;
        /// <summary>
        /// World taps are ignored while this is true.
        /// </summary>
        [HideInInspector]
        public bool isGuide;
        /// <summary>
        /// Camera.main, cached on first use by the hidden-treasure check.
        /// </summary>
        private Camera m_Camera;
        // Use this for initialization
        void Start()
        {
            // InitMgr reads the core Global getters, so those managers exist before anything below
            // uses them.
            if (InitMgr())
            {
                mono = this;
                Global.CRole.Init();
                IOSGameCenter.AuthenticateLocalPlayer();
                // Timer first runs 0.5 seconds after start and then once per second.
                InvokeRepeating("Timer", 0.5f, 1f);
                Application.targetFrameRate = 60;
                int H = Screen.height;
                float scale = H / 100f;
                // Orthographic half-height of 3 world units for the camera on this GameObject.
                camera.orthographicSize = 3;//设置正交摄像机高度
                // Save keys are seeded before any panel opens.
                LoadData();
                // If guide step 1 still applies, the intro cartoon opens instead of the start
                // panel.
                if (Global.NewbinGuideMgr.CheckGuide(1, ""))
                {
                    Global.CartoonFormMgr.OpenForm();
                }
                else
                {
                    Global.StartFormMgr.OpenForm();
                }
                Global.EasyTouchFormMgr.OpenForm(true, false);
                // The loading panel must sit under "UI Root" and be active, because
                // GetComponentInChildren skips inactive objects by default.
                if (Global.SceneMgr.loadingForm == null)
                {
                    GameObject uiRoot = GameObject.Find("UI Root");
                    if (uiRoot != null)
                    {
                        Global.SceneMgr.loadingForm = uiRoot.GetComponentInChildren<LoadingForm>();
                    }
                    if ( Global.SceneMgr.loadingForm == null)
                    {
                        Debug.LogError("请把LoadingForm预设放在UIRoot下面并且不能隐藏即SetActive（true）");
                    }
                }
                Global.MainFormMgr.DealPower();
            }
            else
            {
                // Runs only when InitMgr returns false. Without a GUIText on this object the
                // component disables itself, so Update stops running.
                if (!guiText)
                {
                    enabled = false;
                    return;
                }
                timeleft = updateInterval;
            }
        }

        /// <summary>
        /// 初始化存档信息
        /// </summary>
        private void LoadData()
        {
            // Each value is copied into CRole if the key exists. Otherwise the key is created with
            // a default, and the same default goes into CRole.
            bool hasMaxLevel = PlayerPrefs.HasKey("MaxLevelPass");
            if (!hasMaxLevel)
            {
                PlayerPrefs.SetInt("MaxLevelPass", 0);
                Global.CRole.MaxLevelPass = 0;
            }
            else
            {
                Global.CRole.MaxLevelPass = PlayerPrefs.GetInt("MaxLevelPass");
            }


            bool hasThrowTool = PlayerPrefs.HasKey("ToolsThrowCount");
            if (!hasThrowTool)
            {
                PlayerPrefs.SetInt("ToolsThrowCount", 0);
                Global.CRole.ToolsThrowCount = 0;
            }
            else
            {
                Global.CRole.ToolsThrowCount = PlayerPrefs.GetInt("ToolsThrowCount");
            }


            bool hasNpcPassedCount = PlayerPrefs.HasKey("NpcPassedCount");
            if (!hasNpcPassedCount)
            {
                // Seeds 30 three-character records, "010" to "090" and then "100" to "300",
                // followed by the three-digit total "000": 93 characters in all.
                string str = string.Empty;
                for (int i = 0; i < 30; i++)
                {
                    if (i < 9)
                    {
                        str += "0" + (i + 1).ToString() + "0";
                    }
                    else
                    {
                        str += (i + 1).ToString() + "0";
                    }

                }
                str += "000";
                PlayerPrefs.SetString("NpcPassedCount", str);
                Global.CRole.NpcPassedCount = 0;
            }
            else
            {
                string passedCount = PlayerPrefs.GetString("NpcPassedCount");

                // The total is the last three characters parsed as an integer, so "...005" gives
                // 5. A string shorter than three characters makes Substring throw.
                string countstr = passedCount.Substring(passedCount.Length - 3, 3); //获取最后三位
                Global.CRole.NpcPassedCount = int.Parse(countstr);
            }


            bool guide = PlayerPrefs.HasKey("Guide");
            if (!guide)
            {
                string str = string.Empty;
                // Same 30 records as above but without a trailing total, so 90 characters.
                for (int i = 0; i < 30; i++)
                {
                    if (i < 9)
                    {
                        str += "0" + (i + 1).ToString() + "0";
                    }
                    else
                    {
                        str += (i + 1).ToString() + "0"; ;
                    }

                }
                PlayerPrefs.SetString("Guide", str);
            }

            // Only the "music" key is checked. On first run both volumes are set to 1 in the audio
            // manager, and both keys are stored.
            bool hasMusic = PlayerPrefs.HasKey("music");
            if (!hasMusic)
            {
                Global.audioMgr.SetMusic(1);
                Global.audioMgr.SetSoundEffect(1);
                PlayerPrefs.SetFloat("sound", 1);
                PlayerPrefs.SetFloat("music", 1);
            }


            // Creates the key "asd" with the value "a" when it is absent.
            bool asd = PlayerPrefs.HasKey("asd");
            if (!asd)
            {
                PlayerPrefs.SetString("asd", "a");
            }
        }
       
        void Timer()
        {
            // Skipped while Pause.isStop is set; otherwise it runs once per second via
            // InvokeRepeating.
            if (Pause.isStop)
            {
                return;
            }
            Global.RoleMgr.Timer();
            Global.NpcMgr.TimeOut();
            Global.MainFormMgr.RefreshTimeBySceond();
        }

        void Update()
        {
            // Holding Q sets speed 5 and clears isCanDrugNext.
            if (Input.GetKey(KeyCode.Q))
            {
                Global.RoleMgr.roleControl.AddSpeed = 5;
                Global.RoleMgr.isCanDrugNext = false;
            }
            // Any touch while the bag is open hides it; the same touch is then processed further
            // below.
            if(Global.MainFormMgr.BagIsOpen )
            {
                if(Input.touchCount >= 1)
                {
                    Global.MainFormMgr.BagIsOpen = false;
                    Global.MainFormMgr.mainform.HidBags.SetActive(false);
                }
            }
            // On Android, Escape or Home saves before quitting; Escape on any platform also
            // reaches the quit below.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
                {
                    Global.DataMgr.SaveData();
                    Application.Quit();
                }
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
            // First pass: a touch that began this frame over a HiddenTreasures collider gets
            // "GetHidder" sent to it, and Update returns at once, which also skips the frame-rate
            // update.
            if (Input.touchCount >= 1)//有输入点击事件
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).phase != TouchPhase.Began)
                    {
                        continue;
                    }
                    if (m_Camera == null)
                    {
                        m_Camera = Camera.main;
                    }

                    Collider2D[] hits = Physics2D.OverlapPointAll(new Vector2(m_Camera.ScreenToWorldPoint(Input.GetTouch(i).position).x, m_Camera.ScreenToWorldPoint(Input.GetTouch(i).position).y));
                    for (int j = 0; j < hits.Length; j++)
                    {
                        if (hits[j].transform.CompareTag("HiddenTreasures"))
                        {
                            hits[j].SendMessage("GetHidder");
                            return;
                        }
                    }
                }

                //是否投掷道具已经准备好，是否能点击，是否点到了ui上
                if (!Global.RoleMgr.isThrowToolsReady || !isCanClick)
                {
                    return;
                }
                if (isGuide || Global.EasyTouchFormMgr.etf == null)
                {
                    return;
                }
                // Each early return here also skips the frame-rate accumulation for this frame.
                if (Pause.isPause)
                {
                    return;
                }
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).phase != TouchPhase.Began)
                    {
                        continue;
                    }
                    // Uses NGUI's current camera for the UI hit test, falling back to the uicamera
                    // set in the Inspector.
                    Camera curcamera = null;
                    curcamera = UICamera.currentCamera;
                    if (curcamera == null)
                    {
                        curcamera = uicamera;
                    }
                    Collider2D[] uiHits = Physics2D.OverlapPointAll(new Vector2(curcamera.ScreenToWorldPoint(Input.GetTouch(i).position).x, curcamera.ScreenToWorldPoint(Input.GetTouch(i).position).y));
                    // A touch over any collider tagged GUI is skipped.
                    bool offGui = true;
                    for (int j = 0; j < uiHits.Length; j++)
                    {
                        if (uiHits[j].transform.CompareTag("GUI"))
                        {
                            offGui = false;
                        }
                    }
                    if (!offGui)
                    {
                        continue;
                    }
                    // World colliders are scanned in order: an Untagged or HiddenTreasures hit
                    // stops the scan for this touch, and a Floor hit returns from Update.
                    Collider2D[] hits = Physics2D.OverlapPointAll(new Vector2(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).x, Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).y));
                    for (int j = 0; j < hits.Length; j++)
                    {
                        if (hits[j].transform.CompareTag("Untagged"))
                        {
                            break;
                        }
                        if (hits[j].transform.CompareTag("HiddenTreasures"))
                        {
                            break;
                        }
                        if (hits[j].transform.CompareTag("Floor"))
                        {
                            return;
                        }
                    }
                }
            }
            timeleft -= Time.deltaTime;
            // Adds the instantaneous frame rate scaled by timeScale; at timeScale 1 and deltaTime
            // 0.02 this adds 50.
            accum += Time.timeScale / Time.deltaTime;
            ++frames;
            if (timeleft <= 0.0)
            {
                // The window average is the sum divided by the frame count: 30 frames summing 1500
                // give "50.00".
                stext = string.Empty + (accum / frames).ToString("f2");
                timeleft = updateInterval;
                accum = 0F;
                frames = 0F;
            }
        }

        /// <summary>
        /// 初始化所有管理器
        /// </summary>
        /// <returns></returns>
        private bool InitMgr()
        {
            // Each check reads a Global getter that builds the manager on first read, so this call
            // also constructs these nine managers in this order.
            if (Global.UIMgr == null)
            {
                return false;
            }

            if (Global.CRole == null)
            {
                return false;
            }
            if (Global.ResourceMgr == null)
            {
                return false;
            }

            if (Global.SceneMgr == null)
            {
                return false;
            }
            if (Global.FailedTipsMgr == null)
            {
                return false;
            }

            if (Global.CNPCMgr == null)
            {
                return false;
            }

            if (Global.MainFormMgr == null)
            {
                return false;
            }
            if (Global.DataMgr == null)
            {
                return false;
            }
            if (Global.ReadFormDataMgr == null)
            {
                return false;
            }
            return true;
        }

        //进入程序
        void OnApplicationFocus()
        {
        }

        //退出程序
        void OnApplicationQuit()
        {
            // Saves on quit; Application.Quit from Update also leads here.
            Global.DataMgr.SaveData();
        }
        void OnApplicationPause(bool pauseStatus)
        {
            // Saves only when the app goes to the background (pauseStatus true), not when it
            // resumes.
            if (pauseStatus)
            {
               
                Global.DataMgr.SaveData();
            }
        }

        /// <summary>
        /// 新手引导回调方法
        /// </summary>
        public void GuideFormCallBackLater()
        {
            // Calls GuideFormCallBack without a GameObject.
            Global.NewbinGuideMgr.GuideFormCallBack(null);
        }

        private void SceneInitLater()
        {
            Global.SceneMgr.SceneInitLater();
        }
        private void SceneInitLater2()
        {
            // Sets the scene manager's isCanNext flag.
            Global.SceneMgr.isCanNext = true;
        }

        /// <summary>
        /// 调用完分享成功后的回调
        /// </summary>
        private void DealShareSDKCallBack()
        {
            // The first share stores today's month and day and goes on to the reward.
            if (!PlayerPrefs.HasKey("shareMonth"))
            {
                PlayerPrefs.SetInt("shareMonth", DateTime.Now.Month);
                PlayerPrefs.SetInt("shareDay", DateTime.Now.Day);
            }
            else
            {
                // Only month and day are stored, so both dates are built in a leap year (2000), where a
                // stored 29 February exists too.
                DateTime oldTime = new DateTime(2000, PlayerPrefs.GetInt("shareMonth"), PlayerPrefs.GetInt("shareDay"), 0, 0, 0);
                DateTime curTime = new DateTime(2000, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                // If today's month and day match the stored ones, only the daily-limit message is
                // shown and no power is given; any other day is stored and rewarded. The year is
                // not kept, so the same date in another year also counts as already shared.
                if (DateTime.Compare(curTime, oldTime) == 0)
                {
                    Global.TipsFormMgr.OpenForm(null, "分享成功！\n分享獎勵每日限領一次哦", false,"確定","OnClickYes","取消", "OnClickNo");
                    return;
                }
                else
                {
                    PlayerPrefs.SetInt("shareMonth", DateTime.Now.Month);
                    PlayerPrefs.SetInt("shareDay", DateTime.Now.Day);
                }
            }
            // Grants 5 power and shows the reward message.
            Global.MainFormMgr.AddPower(5);
            Global.TipsFormMgr.OpenForm(null, "分享成功！恭喜您獲得5點體力！", false, "確定", "OnClickYes", "取消", "OnClickNo");
        }
    }
}
