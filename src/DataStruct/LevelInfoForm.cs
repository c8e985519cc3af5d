/*
 * Fills the level preparation panel and handles its buttons. LevelInfoFormManager requests the
 * panel from Global.UIMgr with a callback. Once loaded, the callback finds the LevelInfoForm
 * component and calls Init. Init reads the chosen level from Global.CRole, fills the texts, goal
 * icon, minimap, stars, best score and reward icons, and then sets a font size for the info text.
 * OnStart skips the power cost when starting the level right after the one just won; otherwise it
 * spends power before loading the level's first scene, or offers the shop through a tips dialog
 * whose buttons call back into this component.
 */
using UnityEngine;
namespace DataStruct
{
    /// <summary>
    /// Component on the LevelInfoForm panel; its public widgets are assigned in the Inspector and
    /// written by GetLevelInfo and AdaptLabel.
    /// </summary>
    public class LevelInfoForm : MonoBehaviour
    {
        public  UILabel info;
        public  UISprite goal;
        public UITexture map;
        public UILabel title;
        /// <summary>
        /// star1 to star3 take the sprite "star1" for an earned star and "star2" for an empty one.
        /// </summary>
        public UISprite star1;
        public UISprite star2;
        public UISprite star3;
        public UILabel score;
        /// <summary>
        /// give shows the level's item reward; Award1 to Award3 show its three award slots.
        /// </summary>
        public UISprite give;
        public UISprite Award1;
        public UISprite Award2;
        public UISprite Award3;

        /// <summary>
        /// Both helpers index tables with this level number, so it must be a valid index into
        /// CConstString's level arrays and the per-level lookups.
        /// </summary>
        public void Init()
        {
            int PlayingLevel = Global.CRole.LevelInfo[0].PlayingLevel;
            GetLevelInfo(PlayingLevel);
            AdaptLabel(PlayingLevel);
        }
        private void GetLevelInfo(int playinglevel)
        {
            string levelname = playinglevel.ToString();
            info.text = CConstString.Str_LevelInfo[playinglevel];
            title.text = CConstString.Str_LevelTitle[playinglevel];
            // Pads the level number to two digits to build the goal sprite name: 7 gives
            // "ITEM07-00" and 12 gives "ITEM12-00". Level 0 reuses "ITEM01-00". A number of three
            // or more digits leaves the previous sprite name unchanged.
            if (levelname.Length == 1)
            {
                goal.spriteName = "ITEM0" + levelname + "-00";
                if (levelname == "0")
                {
                    goal.spriteName = "ITEM01-00";
                }
            }
            else if (levelname.Length == 2)
            {
                goal.spriteName = "ITEM" + levelname + "-00";
            }

            // The listed levels get a 40 by 32 goal icon; every other level gets 35 by 40.
            if (playinglevel == 2 || playinglevel == 6 || playinglevel == 14 ||
                playinglevel == 15 || playinglevel == 16 || playinglevel == 20 ||
                playinglevel == 21 || playinglevel == 23 || playinglevel == 24 ||
                playinglevel == 26 || playinglevel == 27)
            {
                goal.width = 40;
                goal.height = 32;
            }
            else
            {
                goal.width = 35;
                goal.height = 40;
            }

            // Level 0 also borrows level 1's minimap. Textures come from a Resources folder path,
            // for example "Texture/MiniMap/5".
            if (levelname == "0") { levelname = "1"; }
            map.mainTexture = (Texture)Resources.Load("Texture/MiniMap/" + levelname, typeof(Texture));

            //欢迎界面没有分数和星星
            if (playinglevel == 0)
            {
                star1.spriteName = "star2";
                star2.spriteName = "star2";
                star3.spriteName = "star2";
            }
            else
            {
                // Saved data for level n sits at LData[n - 1], since level 0 has no saved entry.
                LevelSavedData data = Global.DataMgr.GetSavedData().LData[playinglevel - 1];

                // Only the four patterns none, first, first two and all three are mapped. Any
                // other combination of Star values keeps whatever star sprites the widgets already
                // show.
                if (data.Star[0] == 0 && data.Star[1] == 0 && data.Star[2] == 0)
                {
                    star1.spriteName = "star2";
                    star2.spriteName = "star2";
                    star3.spriteName = "star2";
                }
                else if (data.Star[0] == 1 && data.Star[1] == 0 && data.Star[2] == 0)
                {
                    star1.spriteName = "star1";
                    star2.spriteName = "star2";
                    star3.spriteName = "star2";
                }
                else if (data.Star[0] == 1 && data.Star[1] == 1 && data.Star[2] == 0)
                {
                    star1.spriteName = "star1";
                    star2.spriteName = "star1";
                    star3.spriteName = "star2";
                }
                else if (data.Star[0] == 1 && data.Star[1] == 1 && data.Star[2] == 1)
                {
                    star1.spriteName = "star1";
                    star2.spriteName = "star1";
                    star3.spriteName = "star1";
                }
            }

            // Best score comes from the PlayerPrefs key "Score" plus the level, for example
            // "Score5". A missing key reads as 0, which is shown as "000000".
            int bestScore = PlayerPrefs.GetInt("Score" + playinglevel.ToString());
            score.text = bestScore.ToString();
            if (bestScore == 0)
            {
                score.text = "000000";
            }

            RItemData itemData = Global.ReadFormDataMgr.GetItemDataByLevelID((ushort)playinglevel);

            // An item id outside these five cases leaves the give sprite as it was from an earlier
            // level.
            switch (itemData.ItemId)
            {
                case (int)AwardItemId.BaoXiang://宝箱
                    give.spriteName = "item_3";
                    break;
                case (int)AwardItemId.YuZhongBu://鱼竿补
                    give.spriteName = "item_6";
                    break;
                case (int)AwardItemId.YinBian://银鞭
                    give.spriteName = "item_7";
                    break;
                case (int)AwardItemId.XiaoGuang://小光
                    give.spriteName = "item_8";
                    break;
                case (int)AwardItemId.Bag://大钱包
                    give.spriteName = "item_9";
                    break;
            }

            RAwardData award = Global.ReadFormDataMgr.GetAwardDataByLevelID((ushort)playinglevel);

            // All three award slots use the same id-to-sprite map, and any unmatched id keeps that
            // slot's previous sprite.
            switch (award.AwardId1)
            {

                case (int)AwardItemId.JinZhen://金针
                    Award1.spriteName = "item_1";
                    break;
                case (int)AwardItemId.JinZhenTeng://金针藤
                    Award1.spriteName = "item_2";
                    break;
                case (int)AwardItemId.JinBi://金鞭
                    Award1.spriteName = "item_4";
                    break;
                case (int)AwardItemId.XiaoJinBi://金小鞭
                    Award1.spriteName = "item_5";
                    break;
            }
            switch (award.AwardId2)
            {

                case (int)AwardItemId.JinZhen://金针
                    Award2.spriteName = "item_1";
                    break;
                case (int)AwardItemId.JinZhenTeng://金针藤
                    Award2.spriteName = "item_2";
                    break;
                case (int)AwardItemId.JinBi://金鞭
                    Award2.spriteName = "item_4";
                    break;
                case (int)AwardItemId.XiaoJinBi://金小鞭
                    Award2.spriteName = "item_5";
                    break;
            }
            switch (award.AwardId3)
            {
                case (int)AwardItemId.JinZhen://金针
                    Award3.spriteName = "item_1";
                    break;
                case (int)AwardItemId.JinZhenTeng://金针藤
                    Award3.spriteName = "item_2";
                    break;
                case (int)AwardItemId.JinBi://金鞭
                    Award3.spriteName = "item_4";
                    break;
                case (int)AwardItemId.XiaoJinBi://金小鞭
                    Award3.spriteName = "item_5";
                    break;
            }
        }
        /// <summary>
        /// Opens the level select panel before closing this one.
        /// </summary>
        private void OnReturn()
        {
            Global.audioMgr.PlayAudio("Close", true);
            Global.LevelFormMgr.OpenForm();
            Global.LevelInfoFormMgr.CloseForm();
        }
        #region 关卡准备界面方法
        private void OnStart()
        {
            Global.audioMgr.PlayAudio("btn");
            // After a win, only the level right after the won one starts without spending power.
            // For example, WinFlag 4 with PlayingLevel 5 loads directly. In both branches WinFlag
            // goes back to -1 and isWin to false, so a later press always goes through CostPower.
            if (Global.LevelInfoFormMgr.isWin)
            {
                if (Global.WinFormMgr.WinFlag + 1 == Global.CRole.LevelInfo[0].PlayingLevel)
                {
                    Global.WinFormMgr.WinFlag = -1;
                    Global.LevelInfoFormMgr.CloseForm();
                    // The scene name is the level number plus "-1"; level 5 loads "5-1".
                    Global.SceneMgr.SceneInit(Global.CRole.LevelInfo[0].PlayingLevel + "-1", new Vector3(100, 100, 100), true);
                    Global.LevelInfoFormMgr.isWin = false;
                    Pause.isPause = false;
                    return;
                }
                else
                {
                    Global.WinFormMgr.WinFlag = -1;
                    Global.LevelInfoFormMgr.isWin = false;
                }
            }
            // CostPower decides whether the level can start. On success the panel closes, the
            // scene loads, the entry is recorded through EnterLevel with the level number followed
            // by "关", and the pause flag is cleared.
            if (Global.MainFormMgr.CostPower())
            {
                Global.LevelInfoFormMgr.CloseForm();
                Global.SceneMgr.SceneInit(Global.CRole.LevelInfo[0].PlayingLevel + "-1", new Vector3(100, 100, 100), true);
                TalkingDataManager.EnterLevel(Global.CRole.LevelInfo[0].PlayingLevel+"关");
                Pause.isPause = false;
            }
            else
            {
                // This GameObject is passed as the dialog target, and the strings name this
                // component's OnClickYes and OnClickNo handlers for the two buttons.
                Global.TipsFormMgr.OpenForm(gameObject, CConstString.Shop_BuyPower, true, CConstString.Shop_goShop,"OnClickYes","取消","OnClickNo");
            }
        }
        /// <summary>
        /// Marks this panel as the shop's return point before opening the shop with argument 3 and
        /// closing the panel.
        /// </summary>
        private void OnClickYes()
        {
            Global.CRole.FromWhereToShop = "LevelInfoForm";
            Global.ShopFormMgr.OpenForm(3);
            Global.LevelInfoFormMgr.CloseForm();
        }
        /// <summary>
        /// Cancelling changes no state and leaves this panel open.
        /// </summary>
        private void OnClickNo()
        {

        }

        #endregion
        /// <summary>
        /// Sets the info label's font size for each level, from 25 to 30; for example, level 8 gets
        /// 25. Levels outside 0 to 30 keep the current size.
        /// </summary>
        private void AdaptLabel(int level)
        {
            switch (level)
            {
                case 0:
                    info.fontSize = 30;
                    break;
                case 1:
                    info.fontSize = 30;
                    break;
                case 2:
                    info.fontSize = 30;
                    break;
                case 3:
                    info.fontSize = 28;
                    break;
                case 4:
                    info.fontSize = 27;
                    break;
                case 5:
                    info.fontSize = 27;
                    break;
                case 6:
                    info.fontSize = 27;
                    break;
                case 7:
                    info.fontSize = 27;
                    break;
                case 8:
                    info.fontSize = 25;
                    break;
                case 9:
                    info.fontSize = 27;
                    break;
                case 10:
                    info.fontSize = 25;
                    break;
                case 11:
                    info.fontSize = 27;
                    break;
                case 12:
                    info.fontSize = 28;
                    break;
                case 13:
                    info.fontSize = 27;
                    break;
                case 14:
                    info.fontSize = 27;
                    break;
                case 15:
                    info.fontSize = 28;
                    break;
                case 16:
                    info.fontSize = 27;
                    break;
                case 17:
                    info.fontSize = 27;
                    break;
                case 18:
                    info.fontSize = 26;
                    break;
                case 19:
                    info.fontSize = 27;
                    break;
                case 20:
                    info.fontSize = 27;
                    break;
                case 21:
                    info.fontSize = 28;
                    break;
                case 22:
                    info.fontSize = 27;
                    break;
                case 23:
                    info.fontSize = 27;
                    break;
                case 24:
                    info.fontSize = 28;
                    break;
                case 25:
                    info.fontSize = 25;
                    break;
                case 26:
                    info.fontSize = 27;
                    break;
                case 27:
                    info.fontSize = 27;
                    break;
                case 28:
                    info.fontSize = 25;
                    break;
                case 29:
                    info.fontSize = 25;
                    break;
                case 30:
                    info.fontSize = 30;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 关卡预备界面管理器
    /// </summary>
    public class LevelInfoFormManager
    {

        /// <summary>
        /// Component found on the last load. It stays set after CloseForm, and keeps its old value
        /// if the panel key is missing on a later load.
        /// </summary>
        public LevelInfoForm lif;
        /// <summary>
        /// LevelInfoForm.OnStart reads this flag and clears it.
        /// </summary>
        public bool isWin;
        #region 读表

        /// <summary>
        /// 打开战前准备界面
        /// </summary>
        public void OpenForm()
        {
            // Passes LevelInfoCallBack as the load callback for the "LevelInfoForm" panel.
            DownLoadCallback callback = new DownLoadCallback(LevelInfoCallBack);
            Global.UIMgr.OpenPanelView("LevelInfoForm", callback);
            // The shop return point is set as soon as the panel is requested, whether or not
            // loading succeeds.
            Global.CRole.FromWhereToShop = "LevelInfoForm";
        }
        private void LevelInfoCallBack(GameObject obj)
        {
            // Looks the component up through UIMgr.Forms rather than using the obj argument.
            if (Global.UIMgr.Forms.ContainsKey("LevelInfoForm"))
            {
                lif = Global.UIMgr.Forms["LevelInfoForm"].gameObject.GetComponent<LevelInfoForm>();
            }
            // lif is null here only when the panel has never been found; Init is then skipped.
            if (null == lif)
            {
                return;
            }
            lif.Init();
        }

        /// <summary>
        /// 关闭指定界面
        /// </summary>
        public void CloseForm()
        {
            Global.UIMgr.ClosePanelView("LevelInfoForm");
        }
        #endregion
    }
}
