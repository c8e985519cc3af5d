/*
 * Drives the level-complete screen: Init turns the play time and the enemies-discovered and
 * treasure ratings into a score, saves the best score and earned stars, fills the labels and award
 * icons, and starts the animations. Update then counts the score label up and stops the star
 * panel's scrolling, while a coroutine freezes the last camera frame as the background before the
 * scene is destroyed. Half a second after Init the results go to analytics and Game Center. The
 * button handlers restart the level, return to the level map, open the shop, or walk the level map
 * into the next level through timed Invoke calls.
 */
using UnityEngine;
using System.Collections;

public class WinForm : MonoBehaviour {

    /// <summary>
    /// Filled by Check from the play-time band: the base points and the band's upper bound in
    /// seconds, which Init uses for the time bonus.
    /// </summary>
    private int baseScore_time = 0;
    private int tapUp_time = 0;
    private int tapDown_time = 0;

    /// <summary>
    /// Enemy and treasure base points are filled by Check; ratings outside its cases leave them at
    /// their current value, 0 on a new instance.
    /// </summary>
    private int baseScore_enemy = 0;
    private int tapUp_enemy = 0;
    private int tapDown_enemy = 0;

    private int baseScore_treasure = 0;
    private int tapUp_treasure = 0;
    private int tapDown_treasure = 0;

    /// <summary>
    /// Final score: the value Update counts the label up to, the one saved as best score and the
    /// one sent to Game Center.
    /// </summary>
    private int total = 0;
    private int deathTimes = 0;
    /// <summary>
    /// Multiplier on the time part of the score, picked per level by GetCoefficientByLevelId.
    /// </summary>
    private float Coefficient;    //系数
    private int NumDuration = 0;

    public UILabel PassScore;
    public UILabel BestScore;
    public UILabel PassTime;
    public UILabel UseItemNum;
    public UILabel EnemyFindNum;
    public UILabel HideItemNum;
    public UISprite GoalItem;
    public UISprite Award1;
    public UISprite Award2;
    public UISprite Award3;
    public UISprite Award4;

    /// <summary>
    /// percent and offset set how far the star panel scrolls; change is the running clip offset
    /// that Displacement advances.
    /// </summary>
    private float percent;
    private float offset;
    private float change = 0f;
    public UIPanel PanelStar;
    public UITexture textureBg;

    public void Init() {
        // Runs after Init has returned, so deathTimes and PlayerStarTotal, set later in Init, are
        // in place when the report is sent.
        Invoke("SendToGameCenter", 0.5f);
        StartCoroutine(getTextureBgByCamera());
        Global.audioMgr.PlayAudio("win", true, false);
        HideItemNum.text = Global.RoleMgr.TreasureEvaluate.ToString() + "/4";
        EnemyFindNum.text = Global.RoleMgr.DiscoveredEvaluate.ToString() + "/0";
        // Time is shown as mm:ss with each part padded to two digits; 75 seconds gives 01:15, and
        // 100 minutes or more shows three minute digits.
        int min = Global.RoleMgr.seconds / 60;
        int scd = Global.RoleMgr.seconds % 60;
        string shmin = min.ToString();
        if (shmin.Length == 1)
            shmin = "0" + shmin;
        string shscd = scd.ToString();
        if(shscd.Length == 1)
            shscd = "0" + shscd;
        PassTime.text = shmin + ":" + shscd;

        // Check and GetCoefficientByLevelId must run before the total is computed, since they set
        // the base points, the time band bound and the multiplier it reads.
        Check();

        int secondsUnder = tapUp_time - Global.RoleMgr.seconds;
        if (secondsUnder < 0)
            secondsUnder = 0;
        GetCoefficientByLevelId();
        // Example: 75 s falls in the 61-119 band (7000 base, bound 119), so the bonus is 44*10; on
        // level 3 (0.98) that gives (int)(7440*0.98)=7291; 2 enemies discovered add
        // 3000+(6-2)*500=5000; 3 treasures add 8000; total 20291. Discoveries above 6 are capped
        // so the enemy bonus never turns negative.
        total = (int)((baseScore_time + secondsUnder * 10) * Coefficient) + (baseScore_enemy + (6 - ((Global.RoleMgr.DiscoveredEvaluate >= 6) ? 6 : Global.RoleMgr.DiscoveredEvaluate)) * 500) + baseScore_treasure;

        //存储关卡最优Score
        string sceneName = Global.SceneMgr.SceneNameNow;
        // The level number is the scene name's one or two leading digits, for names of 3 or 4
        // characters; any other length leaves it 0.
        int level = 0;
        if (sceneName.Length == 3)
        {
            level = byte.Parse(sceneName.Substring(0, 1));
        }
        else if (sceneName.Length == 4)
        {
            level = byte.Parse(sceneName.Substring(0, 2));
        }
        // BestScore keeps the previous best even after the save below, so the later comparison
        // still marks a new record green.
        Global.CRole.BestScore = PlayerPrefs.GetInt("Score" + level.ToString());
        if (Global.CRole.BestScore < total)
        {
            PlayerPrefs.SetInt("Score" + level.ToString(), total);
        }

        //存储经过关卡星级
        if (total < 10000)
            Global.RoleMgr.StartNum = 0;

        // Star bands: 10000-20000 gives one star, 20001-31999 two, 31999 and up three; stars are
        // written for level index level-1 through slots 0, 1 and 2, and a level-0 scene is skipped
        // by the -1 check. At exactly 31999 both the two- and three-star blocks run, leaving
        // StartNum at 3.
        if (total >= 10000 && total <= 20000)
        {
            //存档
            string tempSceneName = Global.SceneMgr.SceneNameNow;
            if (tempSceneName.Length == 3)
            {
                if (int.Parse(tempSceneName.Substring(0, 1)) - 1 != -1)
                {
                    Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 1)) - 1, 0, 1);
                }
            }
            else if (tempSceneName.Length == 4)
            {
                Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 2)) - 1, 0, 1);
            }
            Global.RoleMgr.StartNum = 1;
        }

        if (total > 20000 && total <= 31999)
        {
            //存档
            string tempSceneName = Global.SceneMgr.SceneNameNow;
            if (tempSceneName.Length == 3)
            {
                if (int.Parse(tempSceneName.Substring(0, 1)) - 1 != -1)
                {
                    Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 1)) - 1, 0, 1);
                    Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 1)) - 1, 1, 1);
                }
            }
            else if (tempSceneName.Length == 4)
            {
                Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 2)) - 1, 0, 1);
                Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 2)) - 1, 1, 1);
            }
            Global.RoleMgr.StartNum = 2;
        }

        if (total >= 31999)
        {
            //存档
            string tempSceneName = Global.SceneMgr.SceneNameNow;
            if (tempSceneName.Length == 3)
            {
                if (int.Parse(tempSceneName.Substring(0, 1)) - 1 != -1)
                {
                    Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 1)) - 1, 0, 1);
                    Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 1)) - 1, 1, 1);
                    Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 1)) - 1, 2, 1);
                }
            }
            else if (tempSceneName.Length == 4)
            {
                Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 2)) - 1, 0, 1);
                Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 2)) - 1, 1, 1);
                Global.DataMgr.ModefyStar(int.Parse(tempSceneName.Substring(0, 2)) - 1, 2, 1);
            }
            Global.RoleMgr.StartNum = 3;
        }

        // GetLevelInfo reads the best score back from PlayerPrefs after the save above, so the
        // label shows the new best when it was beaten.
        GetLevelInfo(Global.CRole.LevelInfo[0].PlayingLevel);
        if (Global.CRole.BestScore < total)
            PassScore.effectColor = Color.green;

        UseItemNum.text = Global.RoleMgr.useToolsData.Count.ToString() + "/0";
        Pause.isPause = false;

        // The star panel scrolls to the share of 150 units that total/31999 gives; 20291 gives
        // about 95.1, reached after 238 steps of 0.4 in Displacement, and Update then cancels the
        // repeat.
        if (total <= 31999)
        {
            percent = ((float)total) / 31999;
            offset = percent * 150;
        }
        else
            offset = 150;
        InvokeRepeating("Displacement", 0.1f, 0.001f);

        //刷新人物总星星数
        CountStarTotalNum();
        // The death counter for this level is kept for SendToGameCenter, which reports it 0.5 s
        // later, and reset here.
        deathTimes = GetLevelDeathTimes();
        SetLevelDeathTimesZero();

        //奖品ICON
        if (Global.RoleMgr.AwardList.Count == 0)
            return;
        else
        {
            // Up to four awards are shown, one icon per AwardList entry in order; the method
            // returns at the first missing entry, and ids other than 1, 2, 4 and 5 leave the icon
            // as it was.
            switch ((int)Global.RoleMgr.AwardList[0])
            {
                case 1: Award1.spriteName = "item_1"; break;
                case 2: Award1.spriteName = "item_2"; break;
                case 4: Award1.spriteName = "item_4"; break;
                case 5: Award1.spriteName = "item_5"; break;
            }
        }

        if (Global.RoleMgr.AwardList.Count <= 1)
            return;
        else
        {
            switch ((int)Global.RoleMgr.AwardList[1])
            {
                case 1: Award2.spriteName = "item_1"; break;
                case 2: Award2.spriteName = "item_2"; break;
                case 4: Award2.spriteName = "item_4"; break;
                case 5: Award2.spriteName = "item_5"; break;
            }
        }

        if (Global.RoleMgr.AwardList.Count <= 2)
            return;
        else
        {
            switch ((int)Global.RoleMgr.AwardList[2])
            {
                case 1: Award3.spriteName = "item_1"; break;
                case 2: Award3.spriteName = "item_2"; break;
                case 4: Award3.spriteName = "item_4"; break;
                case 5: Award3.spriteName = "item_5"; break;
            }
        }

        if (Global.RoleMgr.AwardList.Count <= 3)
            return;
        else
        {
            switch ((int)Global.RoleMgr.AwardList[3])
            {
                case 1: Award4.spriteName = "item_1"; break;
                case 2: Award4.spriteName = "item_2"; break;
                case 4: Award4.spriteName = "item_4"; break;
                case 5: Award4.spriteName = "item_5"; break;
            }
        }

    }

    /// <summary>
    /// Any UnityException from these calls is swallowed, and the calls after the failing one are
    /// skipped. CountHideItemNum is called before GetTreasureCount is read.
    /// </summary>
    private void SendToGameCenter()
    {
        try
        {
            TalkingDataManager.NotifPassLevelInfo(Global.CRole.PlayerStarTotal, deathTimes, Global.SceneMgr.SceneNameNow + "关", Global.RoleMgr.seconds);
            IOSGameCenter.SetPassNPC(Global.CRole.NpcPassedCount);
            IOSGameCenter.UseItme(Global.CRole.ToolsThrowCount);
            IOSGameCenter.SetHaveStar(Global.CRole.PlayerStarTotal);
            Global.CRole.CountHideItemNum();
            IOSGameCenter.SetHaveTreasure(Global.CRole.GetTreasureCount);
            IOSGameCenter.SetPassScore(total);
        }
        catch (UnityException)
        {
        }
    }

    IEnumerator getTextureBgByCamera() {
        // Points the main camera at a 900x600 render texture and yields one frame so the camera
        // renders into it, then shows that texture as the background.
        RenderTexture texture = new RenderTexture(900, 600, 1);
        Camera.main.targetTexture = texture;
        yield return texture;//对Camera.main进行截图 texture-dest
        Material material = new Material(Shader.Find("Particles/Alpha Blended"));
        material.mainTexture = texture;
        textureBg.material = material;
        textureBg.MakePixelPerfect();
        // The scene is destroyed only after the frame has been captured, and the camera then
        // renders to the screen again.
        Global.SceneMgr.DestroyScence(true);
        Camera.main.targetTexture = null;
    }

    void Displacement()
    {
        // Each repeat moves the clip offset 0.4 units; Update stops the repeat once offset is
        // reached.
        change += 0.4f;
        PanelStar.clipOffset = new Vector2(change, 0);
    }

    void Update()
    {
        if (PanelStar.clipOffset.x >= offset)
            CancelInvoke("Displacement");

        // The score counts up each frame by one hundredth of the total from the label's number (the
        // label needs a numeric starting text), then snaps to the total once it is reached.
        if (total > 0 && PassScore.text != total.ToString())
        {
            // Steps by total/100 in integer division: for 20291 each step adds 202, so the 101st
            // step passes the total and the label snaps to 20291 with the Score sound.
            PassScore.text = (int.Parse(PassScore.text) + (total / 100)) + "";
            if (int.Parse(PassScore.text) >= total)
            {
                Global.audioMgr.PlayAudio("Score", false, false);
                PassScore.text = total.ToString();
            }
        }
    }

    void GetLevelInfo(int playinglevel)
    {
        // The goal sprite is ITEM plus a two-digit level and -00; level 5 gives ITEM05-00, 12
        // gives ITEM12-00, and level 0 reuses ITEM01-00.
        string level = playinglevel.ToString();
        if (level.Length == 1)
        {
            GoalItem.spriteName = "ITEM0" + level + "-00";
            if (level == "0")
            {
                GoalItem.spriteName = "ITEM01-00";
            }
        }
        else if (level.Length == 2)
        {
            GoalItem.spriteName = "ITEM" + level + "-00";
        }

        // The listed levels get a 40x32 goal icon, all others 35x40.
        if (playinglevel == 2 || playinglevel == 6 || playinglevel == 14 || playinglevel == 15 || playinglevel == 16 || playinglevel == 20 ||
             playinglevel == 21 || playinglevel == 23 || playinglevel == 24 || playinglevel == 26 || playinglevel == 27)
        {
            GoalItem.width = 40;
            GoalItem.height = 32;
        }
        else
        {
            GoalItem.width = 35;
            GoalItem.height = 40;
        }

        // Same Score key scheme as the save in Init; a level with no saved score reads 0 and is
        // shown as 000000.
        int tempSavedScore = PlayerPrefs.GetInt("Score" + (playinglevel).ToString());
        BestScore.text = tempSavedScore.ToString();
        if (tempSavedScore == 0)
        {
            BestScore.text = "000000";
        }
    }

    private void getInfoTime(int basenum, int up, int down)
    {
        baseScore_time = basenum;
        tapUp_time = up;
        tapDown_time = down;
    }

    private void getInfoEnemy(int basenum, int up, int down)
    {
        baseScore_enemy = basenum;
        tapUp_enemy = up;
        tapDown_enemy = down;
    }

    private void getInfoTreasure(int basenum, int up, int down)
    {
        baseScore_treasure = basenum;
        tapUp_treasure = up;
        tapDown_treasure = down;
    }

    private void GetCoefficientByLevelId()
    {
        // The level id comes from the scene name as in Init; ids above 30 match no case and leave
        // Coefficient at its current value, 0 on a new instance, which zeroes the time part of the
        // score.
        ushort levelId = 0;
        if (Global.SceneMgr.SceneNameNow.Length == 3)
        {
            levelId = (ushort)(int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 1)));
        }
        else if (Global.SceneMgr.SceneNameNow.Length == 4)
        {
            levelId = (ushort)(int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 2)));
        }
        switch (levelId)
        {
            case 0:
                Coefficient = 2.8f;
                break;
            case 1:
                Coefficient = 1.5f;
                break;
            case 2:
                Coefficient = 1.0f;
                break;
            case 3:
                Coefficient = 0.98f;
                break;
            case 4:
                Coefficient = 1.5f;
                break;
            case 5:
                Coefficient = 1.5f;
                break;
            case 6:
                Coefficient = 1.37f;
                break;
            case 7:
                Coefficient = 1.4f;
                break;
            case 8:
                Coefficient = 1.0f;
                break;
            case 9:
                Coefficient = 1.38f;
                break;
            case 10:
                Coefficient = 2.1f;
                break;
            case 11:
                Coefficient = 0.98f;
                break;
            case 12:
                Coefficient = 1.36f;
                break;
            case 13:
                Coefficient = 2.1f;
                break;
            case 14:
                Coefficient = 1.4f;
                break;
            case 15:
                Coefficient = 2.0f;
                break;
            case 16:
                Coefficient = 2.1f;
                break;
            case 17:
                Coefficient = 2.0f;
                break;
            case 18:
                Coefficient = 1.8f;
                break;
            case 19:
                Coefficient = 2.1f;
                break;
            case 20:
                Coefficient = 2.0f;
                break;
            case 21:
                Coefficient = 2.27f;
                break;
            case 22:
                Coefficient = 2.23f;
                break;
            case 23:
                Coefficient = 2.5f;
                break;
            case 24:
                Coefficient = 2.5f;
                break;
            case 25:
                Coefficient = 4.0f;
                break;
            case 26:
                Coefficient = 4.1f;
                break;
            case 27:
                Coefficient = 4.2f;
                break;
            case 28:
                Coefficient = 4.3f;
                break;
            case 29:
                Coefficient = 4.4f;
                break;
            case 30:
                Coefficient = 4.5f;
                break;
        }
    }

    private void Check()
    {
        // Time bands: up to 60 s gives 10000 with bound 60, 61-119 gives 7000 with bound 119,
        // 120-179 gives 4500, 180-239 gives 2000, and 240 or more gives 1000 with bound 240, so no
        // time bonus there.
        float seconds = Global.RoleMgr.seconds;
        if (seconds <= 60)
            getInfoTime(10000, 60, 60);
        else if (seconds > 60 && seconds < 120)
            getInfoTime(7000, 119, 61);
        else if (seconds >= 120 && seconds < 180)
            getInfoTime(4500, 179, 120);
        else if (seconds >= 180 && seconds < 240)
            getInfoTime(2000, 239, 180);
        else if (seconds >= 240)
            getInfoTime(1000, 240, 240);

        // Fewer discoveries give more enemy points, from 8000 at 0 down to 250 at 4; higher counts
        // set nothing here.
        if (Global.RoleMgr.DiscoveredEvaluate == 4)
            getInfoEnemy(250, 10, 6);
        else if (Global.RoleMgr.DiscoveredEvaluate == 3)
            getInfoEnemy(1500, 5, 4);
        else if (Global.RoleMgr.DiscoveredEvaluate == 2)
            getInfoEnemy(3000, 3, 2);
        else if (Global.RoleMgr.DiscoveredEvaluate == 1)
            getInfoEnemy(5500, 1, 1);
        else if (Global.RoleMgr.DiscoveredEvaluate == 0)
            getInfoEnemy(8000, 0, 0);

        // Treasure points rise from 250 for none to 12000 for all four; other counts set nothing.
        if (Global.RoleMgr.TreasureEvaluate == 0)
            getInfoTreasure(250, 0, 0);
        else if (Global.RoleMgr.TreasureEvaluate == 1)
            getInfoTreasure(2500, 1, 1);
        else if (Global.RoleMgr.TreasureEvaluate == 2)
            getInfoTreasure(5000, 2, 2);
        else if (Global.RoleMgr.TreasureEvaluate == 3)
            getInfoTreasure(8000, 3, 3);
        else if (Global.RoleMgr.TreasureEvaluate == 4)
            getInfoTreasure(12000, 4, 4);
    }

    private void CountStarTotalNum()
    {
        // Rebuilds the star total from saved data for levels up to MaxLevelPass; a level adds 1, 2
        // or 3 only when its stars are filled from slot 0 upward, and any other pattern adds
        // nothing.
        int lastPassedIndex = Global.CRole.MaxLevelPass - 1;
        Global.CRole.PlayerStarTotal = 0;
        for (int i = 0; i < DataManager.LevelCount; i++)
        {
            if (i <= lastPassedIndex)
            {
                LevelSavedData levelData = Global.DataMgr.GetSavedData().LData[i];
                if (levelData.Star[0] == 0 && levelData.Star[1] == 0 && levelData.Star[2] == 0)
                    continue;
                else if (levelData.Star[0] == 1 && levelData.Star[1] == 0 && levelData.Star[2] == 0)
                    Global.CRole.PlayerStarTotal += 1;
                else if (levelData.Star[0] == 1 && levelData.Star[1] == 1 && levelData.Star[2] == 0)
                    Global.CRole.PlayerStarTotal += 2;
                else if (levelData.Star[0] == 1 && levelData.Star[1] == 1 && levelData.Star[2] == 1)
                    Global.CRole.PlayerStarTotal += 3;
            }
        }
        // Each activity popup is shown once per star range: its PlayerPrefs key is set first, and
        // if an activity form is already open the id is only stored in BothActivityId instead of
        // opening another.
        if (Global.CRole.PlayerStarTotal >= 20 && Global.CRole.PlayerStarTotal <= 22)
        {
            if (!PlayerPrefs.HasKey("Activity4"))
            {
                PlayerPrefs.SetInt("Activity4", 1);
                //弹出福利提示框
                if (Global.TipsFormMgr.activityform != null)
                    Global.TipsFormMgr.BothActivityId = 4;
                else
                    Global.TipsFormMgr.OpenActivityForm(4);
            }
        }
        else if (Global.CRole.PlayerStarTotal >= 45 && Global.CRole.PlayerStarTotal <= 47)
        {
            if (!PlayerPrefs.HasKey("Activity5"))
            {
                PlayerPrefs.SetInt("Activity5", 1);
                //弹出福利提示框
                if (Global.TipsFormMgr.activityform != null)
                    Global.TipsFormMgr.BothActivityId = 5;
                else
                    Global.TipsFormMgr.OpenActivityForm(5);
            }
        }
        else if (Global.CRole.PlayerStarTotal >= 75 && Global.CRole.PlayerStarTotal <= 77)
        {
            if (!PlayerPrefs.HasKey("Activity6"))
            {
                PlayerPrefs.SetInt("Activity6", 1);
                //弹出福利提示框
                if (Global.TipsFormMgr.activityform != null)
                    Global.TipsFormMgr.BothActivityId = 6;
                else
                    Global.TipsFormMgr.OpenActivityForm(6);
            }
        }
    }

    private int GetLevelDeathTimes() {
        string levelKey = string.Empty;
        // Death counts live under a key that is just the level number from the scene name, such as
        // 3 for a scene named 3-1.
        if (Global.SceneMgr.SceneNameNow.Length == 3)
        {
            levelKey = Global.SceneMgr.SceneNameNow.Substring(0, 1);
        }
        else if (Global.SceneMgr.SceneNameNow.Length == 4)
        {
            levelKey = Global.SceneMgr.SceneNameNow.Substring(0, 2);
        }
        return PlayerPrefs.GetInt(levelKey);
    }

    private void SetLevelDeathTimesZero() {
        string levelKey = string.Empty;
        if (Global.SceneMgr.SceneNameNow.Length == 3)
        {
            levelKey = Global.SceneMgr.SceneNameNow.Substring(0, 1);
        }
        else if (Global.SceneMgr.SceneNameNow.Length == 4)
        {
            levelKey = Global.SceneMgr.SceneNameNow.Substring(0, 2);
        }
        PlayerPrefs.SetInt(levelKey, 0);
    }
    //重选关卡
    void OnReStart()
    {
        Global.audioMgr.PlayAudio("btn", true, false);
        //先扣除1点体力,再加载主角形象后
        if (Global.MainFormMgr.CostPower())
        {
            Global.WinFormMgr.CloseForm();
            Global.SceneMgr.SceneInit(Global.CRole.LevelInfo[0].PlayingLevel + "-1", new Vector3(100, 100, 100), true);
        }
        else
        {
            // OnClickYes and OnClickNo are given as strings with this GameObject, so they must
            // keep matching the handler names below.
            Global.TipsFormMgr.OpenForm(this.gameObject, CConstString.Shop_BuyPower, true, CConstString.Shop_goShop, "OnClickYes", "取消", "OnClickNo");
        }
    }

    void OnClickYes()
    {
        Global.MainFormMgr.CloseForm();
        Global.WinFormMgr.CloseForm();
        Global.SceneMgr.DestroyScence(true);
        Global.ShopFormMgr.OpenForm(3);
    }
    void OnClickNo()
    {
        // Declining the purchase returns to the level map, as the return button does.
        OnReTurn();
    }
    //返回关卡地图
    void OnReTurn()
    {
        Global.audioMgr.PlayAudio("btn", true, false);
        Global.WinFormMgr.CloseForm();
        Global.LevelFormMgr.OpenForm();
        Global.MainFormMgr.CloseForm();
        Global.SceneMgr.DestroyScence(true);
    }
    //关卡通关之后按下下一个关卡按钮	
    void OnNext()
    {
        string sceneName = Global.SceneMgr.SceneNameNow;
        int PassLevelProcess = 0;
        // Unlike Init, any name that is not four characters long is read as a one-digit level.
        if (sceneName.Length == 4)
        {
            PassLevelProcess = int.Parse(sceneName.Substring(0, 2));
        }
        else
        {
            PassLevelProcess = int.Parse(sceneName.Substring(0, 1));
        }

        Global.WinFormMgr.WinFlag = PassLevelProcess;//标记通关关卡

        // After the last level there is no next one, so this branch returns to the map as OnReTurn
        // does.
        if (PassLevelProcess == DataManager.LevelCount)
        {
            Global.audioMgr.PlayAudio("btn", true, false);
            //此时返回
            Global.WinFormMgr.CloseForm();
            Global.LevelFormMgr.OpenForm();
            Global.MainFormMgr.CloseForm();
            Global.SceneMgr.DestroyScence(true);
        }
        else
        {
            //通关时播按键音
            Global.audioMgr.PlayAudio("btn", true, false);
            //通关后显示下一关
            Global.MainFormMgr.CloseForm();
            // The win form stays open here: its pending Invoke calls belong to this component and
            // need it alive until EnterNextLevel2 closes it.
            Global.SceneMgr.DestroyScence(true);
            Global.LevelFormMgr.OpenForm();
            Pause.isPause = false;
            Global.LevelInfoFormMgr.isWin = true;

            // Timed steps on the level map: at 0.5 s the house animation, at 1.3 s the next level
            // is selected, at 2.5 s that level is started.
            Invoke("HouseChange", 0.5f);
            Invoke("EnterNextLevel", 1.3f);
            Invoke("EnterNextLevel2", 2.5f);
        }
    }

    void HouseChange()
    {
        // The level map may not exist yet or may already be gone; Unity's object check skips the
        // step then.
        if (Global.LevelFormMgr.lf)
        {
            Global.LevelFormMgr.lf.HouseScale();
        }
    }

    void EnterNextLevel()
    {
        if (!Global.LevelFormMgr.lf)
            return;
        string sceneName = Global.SceneMgr.SceneNameNow;
        byte selectlevel = 0;
        if (sceneName.Length == 3)
        {
            // The next level is the current scene's number plus one, recomputed from SceneNameNow
            // on each call.
            selectlevel = (byte)(byte.Parse(sceneName.Substring(0, 1)) + 1);
        }
        else
        {
            selectlevel = (byte)(byte.Parse(sceneName.Substring(0, 2)) + 1);
        }
        Global.LevelFormMgr.lf.OnLevelClick(selectlevel);
        Global.LevelFormMgr.lf.HideAllStartBtn();
    }

    void EnterNextLevel2()
    {
        if (!Global.LevelFormMgr.lf)
            return;
        string sceneName = Global.SceneMgr.SceneNameNow;
        byte selectlevel = 0;
        if (sceneName.Length == 3)
        {
            selectlevel = (byte)(byte.Parse(sceneName.Substring(0, 1)) + 1);
        }
        else
        {
            selectlevel = (byte)(byte.Parse(sceneName.Substring(0, 2)) + 1);
        }
        //进入下一关卡
        Global.LevelFormMgr.lf.OnClickStart(selectlevel);
        // The win form is destroyed last, after the next level has been started.
        Global.WinFormMgr.CloseForm();
    }
}
