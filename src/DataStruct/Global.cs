/*
 * Keeps one shared instance of each game manager in a static field and builds it lazily: the
 * getter calls the parameterless constructor on the first read and returns that same object on
 * every later read. A setter acts only on null. Assigning null clears the cache, so the next read
 * builds a new object, and any other assigned value is discarded. audioMgr has no setter. Managers
 * are built in the order they are first read; Main.InitMgr reads several of them at startup, and
 * the others are built the first time gameplay or UI code touches them.
 */
using UnityEngine;
using DataStruct;
namespace DataStruct
{
    /// <summary>
    /// 游戏中全局类
    /// </summary>
    public class Global
    {
        #region 变量
        /// <summary>
        /// Cache behind ResourceMgr; null until the first read, and null again after ResourceMgr is
        /// assigned null.
        /// </summary>
        private static ResourceManager m_resourceMgr = null;

        /// <summary>
        /// 游戏资源下载管理器
        /// </summary>
        public static ResourceManager ResourceMgr
        {
            // Builds the manager on the first read and returns that same object afterwards, so
            // this getter cannot hand back null.
            get
            {
                if (m_resourceMgr == null)
                {
                    m_resourceMgr = new ResourceManager();
                }
                return m_resourceMgr;
            }
            // Only a null assignment has an effect: it drops the cached manager so the next read
            // constructs a fresh one. Assigning a ResourceManager object does not replace the
            // instance and is silently ignored.
            set
            {
                if (value == null)
                {
                    m_resourceMgr = null;
                }
            }
        }
        /// <summary>
        /// 场景切换，Load管理器
        /// </summary>
        private static SceneManager m_sceneMgr = null;

       
        /// <summary>
        /// 场景切换，Load管理器
        /// </summary>
        public static SceneManager SceneMgr
        {
            // Main.Start stores the loading panel on this instance and LevelInfoForm.OnStart loads
            // scenes through it, so both depend on reading the same cached object.
            get
            {
                if (m_sceneMgr == null)
                {
                    m_sceneMgr = new SceneManager();
                }
                return m_sceneMgr;
            }
            // Clearing with null also discards the loadingForm that Main.Start attached. A rebuilt
            // SceneManager is a different object, and Main.Start only fills that field when it
            // runs.
            set
            {
                if (value == null)
                {
                    m_sceneMgr = null;
                }
            }
        }


        /// <summary>
        /// 界面管理器
        /// </summary>
        private static GUIManager m_uiMgr = null;

        /// <summary>
        /// 界面管理器
        /// </summary>
        public static GUIManager UIMgr
        {
            // LevelInfoFormManager opens panels with OpenPanelView and then looks them up in this
            // manager's Forms dictionary, so opening and lookup must go through this one shared
            // instance.
            get
            {
                if (m_uiMgr == null)
                {
                    m_uiMgr = new GUIManager();
                }
                return m_uiMgr;
            }
            // After a null reset, panels recorded in the old manager's Forms can no longer be
            // reached through UIMgr.
            set
            {
                if (value == null)
                {
                    m_uiMgr = null;
                }
            }
        }
        /// <summary>
        /// 失败提示管理器
        /// </summary>
        private static FailedTipsManager m_failedTipsMgr = null;

        /// <summary>
        /// 失败提示管理器
        /// </summary>
        public static FailedTipsManager FailedTipsMgr
        {
            // Main.InitMgr reads this property at startup, so the instance is normally built
            // before the first scene panel opens.
            get
            {
                if (m_failedTipsMgr == null)
                {
                    m_failedTipsMgr = new FailedTipsManager();
                }
                return m_failedTipsMgr;
            }
            // Same rule as the other setters: only null clears the cache, and other values are
            // ignored.
            set
            {
                if (value == null)
                {
                    m_failedTipsMgr = null;
                }
            }
        }

        /// <summary>
        /// 定义CRole变量
        /// </summary>
        private static CRole m_crole = null;

        /// <summary>
        /// Shared player record. LevelInfo[0].PlayingLevel selects the level shown by
        /// LevelInfoForm, FromWhereToShop records the shop's return point, and Main.LoadData copies
        /// MaxLevelPass, ToolsThrowCount and NpcPassedCount into it from PlayerPrefs.
        /// </summary>
        public static CRole CRole
        {
            get
            {
                if (m_crole == null)
                {
                    m_crole = new CRole();
                }
                return m_crole;
            }
            // Resetting with null loses the values LoadData copied in. The next read yields a new
            // CRole that has not been filled from PlayerPrefs.
            set
            {
                if (value == null)
                {
                    m_crole = null;
                }
            }
        }

        /// <summary>
        /// 定义CNPC变量
        /// </summary>
        private static CNPC m_cnpc = null;

        /// <summary>
        /// Exposes the CNPC type under a manager-style name. It is created lazily like the rest and
        /// is among those Main.InitMgr reads at startup.
        /// </summary>
        public static CNPC CNPCMgr
        {
            get
            {
                if (m_cnpc == null)
                {
                    m_cnpc = new CNPC();
                }
                return m_cnpc;
            }
            set
            {
                if (value == null)
                {
                    m_cnpc = null;
                }
            }
        }

        /// <summary>
        /// 游戏主界面管理器
        /// </summary>
        private static MainFormManager m_mainMgr = null;
        /// <summary>
        /// 游戏主界面管理器
        /// </summary>
        public static MainFormManager MainFormMgr
        {
            // One instance serves the power calls (CostPower, AddPower, DealPower), the per-second
            // clock refresh from Main.Timer and the BagIsOpen flag read in Main.Update.
            get
            {
                if (m_mainMgr == null)
                {
                    m_mainMgr = new MainFormManager();
                }
                return m_mainMgr;
            }
            // A null assignment drops the instance, and with it the bag state and power state it
            // holds.
            set
            {
                if (value == null)
                {
                    m_mainMgr = null;
                }
            }
        }

        /// <summary>
        /// 游戏暂停界面管理器
        /// </summary>
        private static PauseFormManager m_pauseMgr = null;

        /// <summary>
        /// 游戏暂停界面管理器
        /// </summary>
        public static PauseFormManager PauseFormMgr
        {
            // Built on the first read like the others; nothing in Main's startup reads it, so
            // construction waits until first use.
            get
            {
                if (m_pauseMgr == null)
                {
                    m_pauseMgr = new PauseFormManager();
                }
                return m_pauseMgr;
            }
            set
            {
                if (value == null)
                {
                    m_pauseMgr = null;
                }
            }
        }
        
        /// <summary>
        /// 道具界面管理器
        /// </summary>
        private static ToolsFormManager m_toolsMgr = null;

        /// <summary>
        /// 道具界面管理器
        /// </summary>
        public static ToolsFormManager ToolsFormMgr
        {
            // Lazily created on first access and cached for every later caller.
            get
            {
                if (m_toolsMgr == null)
                {
                    m_toolsMgr = new ToolsFormManager();
                }
                return m_toolsMgr;
            }
            set
            {
                if (value == null)
                {
                    m_toolsMgr = null;
                }
            }
        }

        /// <summary>
        /// 动画界面管理器
        /// </summary>
        private static CartoonFormManager m_CartoonMgr = null;

        /// <summary>
        /// 动画界面管理器
        /// </summary>
        public static CartoonFormManager CartoonFormMgr
        {
            // Main.Start opens this panel instead of the start panel when guide step 1 still
            // applies.
            get
            {
                if (m_CartoonMgr == null)
                {
                    m_CartoonMgr = new CartoonFormManager();
                }
                return m_CartoonMgr;
            }
            set
            {
                if (value == null)
                {
                    m_CartoonMgr = null;
                }
            }
        }

        /// <summary>
        /// 关于界面管理器
        /// </summary>
        private static AboutFormManager m_AboutMgr = null;

        /// <summary>
        /// 关于界面管理器
        /// </summary>
        public static AboutFormManager AboutFormMgr
        {
            // First access constructs the manager; later reads share it.
            get
            {
                if (m_AboutMgr == null)
                {
                    m_AboutMgr = new AboutFormManager();
                }
                return m_AboutMgr;
            }
            set
            {
                if (value == null)
                {
                    m_AboutMgr = null;
                }
            }
        }

        /// <summary>
        /// 兑换界面管理器
        /// </summary>
        private static ExchangeFormManager m_ExchangeMgr = null;

        /// <summary>
        /// 兑换界面管理器
        /// </summary>
        public static ExchangeFormManager ExchangeMgr
        {
            // Lazily built and cached; assigning null is the only way to force a new instance.
            get
            {
                if (m_ExchangeMgr == null)
                {
                    m_ExchangeMgr = new ExchangeFormManager();
                }
                return m_ExchangeMgr;
            }
            set
            {
                if (value == null)
                {
                    m_ExchangeMgr = null;
                }
            }
        }
        /// <summary>
        /// 签到界面管理器
        /// </summary>
        private static SignFormManager m_SignMgr = null;

        /// <summary>
        /// 签到界面管理器
        /// </summary>
        public static SignFormManager SignMgr
        {
            // Same lazy, shared pattern: first read constructs, later reads reuse.
            get
            {
                if (m_SignMgr == null)
                {
                    m_SignMgr = new SignFormManager();
                }
                return m_SignMgr;
            }
            set
            {
                if (value == null)
                {
                    m_SignMgr = null;
                }
            }
        }



        /// <summary>
        /// 偷窃道具管理器
        /// </summary>
        private static StealManager m_stealMgr = null;

        /// <summary>
        /// 偷窃道具管理器
        /// </summary>
        public static StealManager StealMgr
        {
            // Created on demand and then reused by every caller until cleared with null.
            get
            {
                if (m_stealMgr == null)
                {
                    m_stealMgr = new StealManager();
                }
                return m_stealMgr;
            }
            set
            {
                if (value == null)
                {
                    m_stealMgr = null;
                }
            }
        }

        /// <summary>
        /// 角色管理器
        /// </summary>
        private static RoleManager m_roleMgr = null;

        /// <summary>
        /// 角色管理器
        /// </summary>
        public static RoleManager RoleMgr
        {
            // Main.Timer ticks this manager every second, and Main.Update reads its roleControl
            // and isThrowToolsReady. Main.InitMgr does not read it, so it may first be built
            // inside one of those calls.
            get
            {
                if (m_roleMgr == null)
                {
                    m_roleMgr = new RoleManager();
                }
                return m_roleMgr;
            }
            set
            {
                if (value == null)
                {
                    m_roleMgr = null;
                }
            }
        }

        /// <summary>
        /// 游戏NPC相关管理器
        /// </summary>
        private static NpcManager m_npcMgr = null;

        /// <summary>
        /// 游戏NPC相关管理器
        /// </summary>
        public static NpcManager NpcMgr
        {
            // Ticked through TimeOut by Main.Timer, which is normally where it is first built.
            get
            {
                if (m_npcMgr == null)
                {
                    m_npcMgr = new NpcManager();
                }
                return m_npcMgr;
            }
            set
            {
                if (value == null)
                {
                    m_npcMgr = null;
                }
            }
        }

        /// <summary>
        /// 游戏数据管理器
        /// </summary>
        private static DataManager m_DataMgr = null;

        /// <summary>
        /// 游戏数据管理器
        /// </summary>
        public static DataManager DataMgr
        {
            // Supplies saved per-level data through GetSavedData().LData and runs SaveData on
            // quit, on pause and on the Android back key. After a null reset, the next save goes
            // through a newly built instance.
            get
            {
                if (m_DataMgr == null)
                {
                    m_DataMgr = new DataManager();
                }
                return m_DataMgr;
            }
            set
            {
                if (value == null)
                {
                    m_DataMgr = null;
                }
            }
        }

        /// <summary>
        /// 游戏关卡界面管理器
        /// </summary>
        private static LevelFormManager m_levelMgr = null;



        /// <summary>
        /// 关卡界面管理器
        /// </summary>
        public static LevelFormManager LevelFormMgr
        {
            // LevelInfoForm.OnReturn opens this panel before closing the level info panel.
            get
            {
                if (m_levelMgr == null)
                {
                    m_levelMgr = new LevelFormManager();
                }
                return m_levelMgr;
            }
            set
            {
                if (value == null)
                {
                    m_levelMgr = null;
                }
            }
        }
        /// <summary>
        /// 游戏关卡准备界面管理器
        /// </summary>
        private static LevelInfoFormManager m_levelinfoMgr = null;



        /// <summary>
        /// 关卡准备 界面管理器
        /// </summary>
        public static LevelInfoFormManager LevelInfoFormMgr
        {
            // Because reads return the same instance, its isWin flag and cached lif component
            // survive between openings of the panel.
            get
            {
                if (m_levelinfoMgr == null)
                {
                    m_levelinfoMgr = new LevelInfoFormManager();
                }
                return m_levelinfoMgr;
            }
            set
            {
                if (value == null)
                {
                    m_levelinfoMgr = null;
                }
            }
        }



        /// <summary>
        /// 游戏新手引导
        /// </summary>
        private static NewbieGuideManager m_guideMgr = null;

        /// <summary>
        /// 游戏新手引导
        /// </summary>
        public static NewbieGuideManager NewbinGuideMgr
        {
            // Main.Start asks it whether guide step 1 applies, and Main.GuideFormCallBackLater
            // forwards to it.
            get
            {
                if (m_guideMgr == null)
                {
                    m_guideMgr = new NewbieGuideManager();
                }
                return m_guideMgr;
            }
            set
            {
                if (value == null)
                {
                    m_guideMgr = null;
                }
            }
        }
        /// <summary>
        /// 游戏摇杆界面
        /// </summary>
        private static EasyTouchFormManager m_easytouchMgr = null;

        /// <summary>
        /// 游戏摇杆界面
        /// </summary>
        public static EasyTouchFormManager EasyTouchFormMgr
        {
            // Main.Update ignores world taps while this manager's etf field is null, so tap
            // handling depends on the instance Main.Start opened.
            get
            {
                if (m_easytouchMgr == null)
                {
                    m_easytouchMgr = new EasyTouchFormManager();
                }
                return m_easytouchMgr;
            }
            set
            {
                if (value == null)
                {
                    m_easytouchMgr = null;
                }
            }
        }

        /// <summary>
        /// 提示界面管理器
        /// </summary>
        private static TipsFormManager m_tipsMgr = null;

        /// <summary>
        /// 提示界面管理器
        /// </summary>
        public static TipsFormManager TipsFormMgr
        {
            // Shows the buy-power prompt from LevelInfoForm and the share messages from Main; both
            // go through this one instance.
            get
            {
                if (m_tipsMgr == null)
                {
                    m_tipsMgr = new TipsFormManager();
                }
                return m_tipsMgr;
            }
            set
            {
                if (value == null)
                {
                    m_tipsMgr = null;
                }
            }
        }

        /// <summary>
        /// 游戏开始界面管理器
        /// </summary>
        private static StartFormManager m_startMgr = null;

        /// <summary>
        /// 游戏开始界面管理器
        /// </summary>
        public static StartFormManager StartFormMgr
        {
            // Main.Start opens this panel when guide step 1 does not apply.
            get
            {
                if (m_startMgr == null)
                {
                    m_startMgr = new StartFormManager();
                }
                return m_startMgr;
            }
            set
            {
                if (value == null)
                {
                    m_startMgr = null;
                }
            }
        }
        
        

        /// <summary>
        /// 选项界面管理器
        /// </summary>
        private static OptionFormManager m_optionMgr = null;

        /// <summary>
        /// 选项界面管理器
        /// </summary>
        public static OptionFormManager OptionFormMgr
        {
            // Lazily built on first read and shared afterwards.
            get
            {
                if (m_optionMgr == null)
                {
                    m_optionMgr = new OptionFormManager();
                }
                return m_optionMgr;
            }
            set
            {
                if (value == null)
                {
                    m_optionMgr = null;
                }
            }
        }

        /// <summary>
        /// 音频播放管理器
        /// </summary>
        private static CAuidioMgr m_audioMgr = null;

        /// <summary>
        /// 音频播放管理器
        /// </summary>
        public static CAuidioMgr audioMgr
        {
            // Has no setter, unlike the other properties, so once built the audio manager cannot
            // be cleared or replaced through Global.
            get
            {
                if (m_audioMgr == null)
                {
                    m_audioMgr = new CAuidioMgr();
                }
                return m_audioMgr;
            }
        }
        /// <summary>
        /// 游戏胜利界面
        /// </summary>
        private static WinFormManager m_winMgr = null;

        /// <summary>
        /// 游戏胜利界面
        /// </summary>
        public static WinFormManager WinFormMgr
        {
            // LevelInfoForm.OnStart compares this instance's WinFlag plus one with the playing
            // level and resets it to -1 afterwards.
            get
            {
                if (m_winMgr == null)
                {
                    m_winMgr = new WinFormManager();
                }
                return m_winMgr;
            }
            set
            {
                if (value == null)
                {
                    m_winMgr = null;
                }
            }
        }

        /// <summary>
        /// 游戏任务结算管理器
        /// </summary>
        private static ShowFormManager m_showMgr = null;

        /// <summary>
        /// 游戏任务结算界面
        /// </summary>
        public static ShowFormManager ShowFormMgr
        {
            // Constructed on the first read and cached until a null assignment.
            get
            {
                if (m_showMgr == null)
                {
                    m_showMgr = new ShowFormManager();
                }
                return m_showMgr;
            }
            set
            {
                if (value == null)
                {
                    m_showMgr = null;
                }
            }
        }


        /// <summary>
        /// 游戏商店管理器
        /// </summary>
        private static ShopFormManager m_shopMgr = null;

        /// <summary>
        /// 游戏商店管理器
        /// </summary>
        public static ShopFormManager ShopFormMgr
        {
            // LevelInfoForm opens the shop through this instance with argument 3 when power runs
            // out.
            get
            {
                if (m_shopMgr == null)
                {
                    m_shopMgr = new ShopFormManager();
                }
                return m_shopMgr;
            }
            set
            {
                if (value == null)
                {
                    m_shopMgr = null;
                }
            }
        }


        /// <summary>
        /// 地图缩放
        /// </summary>
        private static MapScale m_mapScale = null;

       
        /// <summary>
        /// 地图缩放
        /// </summary>
        public static MapScale MapScale
        {
            // Uses the same lazy logic with the null check written first; the first read creates
            // the MapScale.
            get
            {
                if (null == m_mapScale)
                {
                    m_mapScale = new MapScale();
                }
                return m_mapScale;
            }
            set
            {
                if (null == value)
                {
                    m_mapScale = null;
                }
            }
        }
        /// <summary>
        /// 游戏商店管理器
        /// </summary>
        private static GoodsFormManager m_goodsMgr = null;

        /// <summary>
        /// 游戏商店管理器
        /// </summary>
        public static GoodsFormManager GoodsFormMgr
        {
            // Lazy single instance, rebuilt only after a null assignment.
            get
            {
                if (m_goodsMgr == null)
                {
                    m_goodsMgr = new GoodsFormManager();
                }
                return m_goodsMgr;
            }
            set
            {
                if (value == null)
                {
                    m_goodsMgr = null;
                }
            }
        }

        /// <summary>
        /// 游戏帮助管理器
        /// </summary>
        private static HelpFormManager m_HelpMgr = null;

        /// <summary>
        /// 游戏帮助管理器
        /// </summary>
        public static HelpFormManager HelpFormMgr
        {
            // First read constructs the manager; every later read returns it.
            get
            {
                if (m_HelpMgr == null)
                {
                    m_HelpMgr = new HelpFormManager();
                }
                return m_HelpMgr;
            }
            set
            {
                if (value == null)
                {
                    m_HelpMgr = null;
                }
            }
        }
        
       /// <summary>
       /// //数据读取管理器
       /// </summary>
        private static CDataManager m_ReadFormDataMgr = null;
        /// <summary>
        /// //数据读取管理器
        /// </summary>
        public static CDataManager ReadFormDataMgr
        {
            // LevelInfoForm gets its item and award rows by level ID from this instance, and
            // Main.InitMgr reads it at startup.
            get
            {
                if (m_ReadFormDataMgr == null)
                {
                    m_ReadFormDataMgr = new CDataManager();
                }
                return m_ReadFormDataMgr;
            }
            set
            {
                if (value == null)
                {
                    m_ReadFormDataMgr = null;
                }
            }
        }
        #endregion
    }
}
