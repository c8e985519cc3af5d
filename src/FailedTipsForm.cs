/*
 * Fills the level-failed panel and handles its buttons. Init freezes the current camera view into
 * textureBg, closes the touch controls, increments a per-scene failure count in PlayerPrefs, and
 * fills the labels and sprites from Global.RoleMgr and the playing level. The restart, continue,
 * return and shop buttons each close this form through Global.FailedTipsMgr, then reload the
 * scene, open the level list or open the shop.
 */
using UnityEngine;
using System.Collections;

public class FailedTipsForm : MonoBehaviour {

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
    public UITexture textureBg;

    public void Init()
    {
        StartCoroutine(getTextureBgByCamera());

        Global.EasyTouchFormMgr.CloseForm();
        string sceneNameNow = string.Empty;
        // The PlayerPrefs key is the scene name without its last two characters: "3-1" gives "3"
        // and "12-1" gives "12".
        if(Global.SceneMgr.SceneNameNow.Length ==3)
        {
            sceneNameNow = Global.SceneMgr.SceneNameNow.Substring(0, 1);
        }
        else if(Global.SceneMgr.SceneNameNow.Length == 4)
        {
            sceneNameNow = Global.SceneMgr.SceneNameNow.Substring(0, 2);
        }
        // GetInt returns 0 for a missing key, so the first failure stores 1.
        int deathTimes = PlayerPrefs.GetInt(sceneNameNow);
        deathTimes++;
        PlayerPrefs.SetInt(sceneNameNow, deathTimes);
        //获取正在玩的关卡
        int playinglevel = Global.CRole.LevelInfo[0].PlayingLevel;
        //根据关卡获取相应信息
        this.GetLevelInfo(playinglevel);
        //获取躲藏物品数量
        HideItemNum.text = Global.RoleMgr.TreasureEvaluate.ToString() + "/" + "4";
        //获取发现的敌人数量
        EnemyFindNum.text = Global.RoleMgr.DiscoveredEvaluate.ToString()+"/"+"0";
        //获取通关时间
        int m = Global.RoleMgr.seconds / 60;
        // Seconds are formatted as mm:ss with zero padding, so 125 becomes "02:05". 100 minutes or
        // more give three minute digits.
        int s = Global.RoleMgr.seconds % 60;
        string strm = m.ToString();
        if(strm.Length == 1)
        {
            strm = "0" + strm;
        }
        string strs = s.ToString();
        if (strs.Length == 1)
        {
            strs = "0" + strs;
        }
        PassTime.text = strm + ":" + strs;
        PassScore.text = "00000/30000";
        //使用道具数量
        UseItemNum.text = Global.RoleMgr.useToolsData.Count.ToString()+"/"+"0";
        // Up to four AwardList entries fill Award1–Award4 in order, and the method returns as soon
        // as the list runs out. Entries other than money1, money2, money4 and money5 leave that
        // slot's sprite unchanged.
        if (Global.RoleMgr.AwardList.Count == 0)
        {
            return;
        }
        switch ((ToolsID)Global.RoleMgr.AwardList[0])
        {
            case ToolsID.money1:
                Award1.spriteName = "item_1";
                break;
            case ToolsID.money2:
                Award1.spriteName = "item_2";
                break;
            case ToolsID.money4:
                Award1.spriteName = "item_4";
                break;
            case ToolsID.money5:
                Award1.spriteName = "item_5";
                break;
        }
        if (Global.RoleMgr.AwardList.Count <= 1)
        {
            return;
        }
        switch ((ToolsID)Global.RoleMgr.AwardList[1])
        {
            case ToolsID.money1:
                Award2.spriteName = "item_1";
                break;
            case ToolsID.money2:
                Award2.spriteName = "item_2";
                break;
            case ToolsID.money4:
                Award2.spriteName = "item_4";
                break;
            case ToolsID.money5:
                Award2.spriteName = "item_5";
                break;
        }
        if (Global.RoleMgr.AwardList.Count <= 2)
        {
            return;
        }
        switch ((ToolsID)Global.RoleMgr.AwardList[2])
        {
            case ToolsID.money1:
                Award3.spriteName = "item_1";
                break;
            case ToolsID.money2:
                Award3.spriteName = "item_2";
                break;
            case ToolsID.money4:
                Award3.spriteName = "item_4";
                break;
            case ToolsID.money5:
                Award3.spriteName = "item_5";
                break;
        }
        if (Global.RoleMgr.AwardList.Count <= 3)
        {
            return;
        }
        switch ((ToolsID)Global.RoleMgr.AwardList[3])
        {
            case ToolsID.money1:
                Award4.spriteName = "item_1";
                break;
            case ToolsID.money2:
                Award4.spriteName = "item_2";
                break;
            case ToolsID.money4:
                Award4.spriteName = "item_4";
                break;
            case ToolsID.money5:
                Award4.spriteName = "item_5";
                break;
        }
    }

    /// <summary>
    /// Goal sprite names pad the level to two digits: 7 gives "ITEM07-00", 12 gives "ITEM12-00",
    /// and level 0 uses "ITEM01-00". Levels with three or more digits keep the previous sprite.
    /// </summary>
    void GetLevelInfo(int playinglevel)
    {
        string strPlayinglevel = playinglevel.ToString();
        if(strPlayinglevel.Length == 1)
        {
            GoalItem.spriteName = "ITEM0" + strPlayinglevel+"-00";
            if (strPlayinglevel == "0")
            {
                GoalItem.spriteName = "ITEM01-00";
            }
        }
        else if(strPlayinglevel.Length == 2)
            GoalItem.spriteName = "ITEM" + strPlayinglevel + "-00";
        // The listed levels get a 40×32 goal icon; all other levels get 35×40.
        if (playinglevel ==2 || playinglevel == 6 || playinglevel == 14 || playinglevel == 15 || playinglevel == 16 || playinglevel == 20 || playinglevel == 21 || playinglevel == 23 || playinglevel == 24 || playinglevel == 26 || playinglevel == 27)
        {
            GoalItem.width = 40;
            GoalItem.height = 32;
        }
        else
        {
            GoalItem.width = 35;
            GoalItem.height = 40;
        }
        //初始化最佳成绩
        int score = PlayerPrefs.GetInt("Score" + playinglevel.ToString());
        BestScore.text = score.ToString();
        // A missing best score reads as 0 and is shown as six zeros.
        if(score == 0)
        {
            BestScore.text = "000000";
        }
    }

    /// <summary>
    /// Points the main camera at a 900×600 render texture for one frame. It then wraps that texture
    /// in an alpha-blended particle material on textureBg and returns the camera to the screen,
    /// leaving a still image of the last gameplay frame behind the panel.
    /// </summary>
    IEnumerator getTextureBgByCamera()
    {
        RenderTexture renderTexture = new RenderTexture(900,600,1);
        Camera.main.targetTexture = renderTexture;
        yield return renderTexture;
        Material material = new Material(Shader.Find("Particles/Alpha Blended"));
        material.mainTexture = renderTexture;
        textureBg.material = material;
        textureBg.MakePixelPerfect();
        Camera.main.targetTexture = null;
    }

    void OnReStart()
    {
        // When CostPower returns false, the tip offers the shop through OnClickYes, and OnClickNo
        // falls back to OnReTurn.
        if (Global.MainFormMgr.CostPower() == true)
        {
            TalkingDataManager.FailedLevel(Global.CRole.LevelInfo[0].PlayingLevel.ToString() + "关", "重新开始");
            TalkingDataManager.EnterLevel(Global.CRole.LevelInfo[0].PlayingLevel.ToString() + "关");
            // Restart always loads the first sub-scene of the playing level, so level 5 loads
            // "5-1".
            Global.SceneMgr.SceneInit(Global.CRole.LevelInfo[0].PlayingLevel + "-1", new Vector3(100, 100, 100),true);
            Pause.isPause = false;
            Global.FailedTipsMgr.CloseForm();
            Global.audioMgr.PlayAudio("btn", true, false);
        }
        else
        {
            Global.TipsFormMgr.OpenForm(gameObject, CConstString.Shop_BuyPower, true, CConstString.Shop_goShop, "OnClickYes", "取消", "OnClickNo");
        }
    }

    /// <summary>
    /// Leaves the level for the shop: both forms close and the scene is destroyed before
    /// ShopFormMgr.OpenForm(3).
    /// </summary>
    void OnClickYes()
    {
        Global.MainFormMgr.CloseForm();
        Global.FailedTipsMgr.CloseForm();
        Global.SceneMgr.DestroyScence(true);
        Global.ShopFormMgr.OpenForm(3);
    }
    void OnClickNo()
    {
        OnReTurn();
    }

    void OnContinue()
    {
        // Outside scene "0-1", continuing reloads the same scene with a false last argument, sets
        // isRepayTools, and puts the role back at roleFirstPosition, standing still. UseToolsByBox
        // runs first only when isCanBoxNext is false.
        if (Global.SceneMgr.SceneNameNow != "0-1")
        {
            if (Global.RoleMgr.isCanBoxNext == false)
            {
                Global.RoleMgr.UseToolsByBox(false, true, true, 1);
            }
            Global.SceneMgr.SceneInit(Global.SceneMgr.SceneNameNow, new Vector3(100, 100, 100),false);
            Global.SceneMgr.loadingForm.isRepayTools = true;
            Global.RoleMgr.roleControl.transform.localPosition = Global.SceneMgr.roleFirstPosition;
            Global.RoleMgr.roleControl.rigidbody2D.velocity = Vector2.zero;
            Global.RoleMgr.roleControl.roleAnim.Play("role_stand");
        }
        else
        {
            Global.SceneMgr.SceneInit(Global.SceneMgr.SceneNameNow, new Vector3(100, 100, 100),true);
        }
        Global.FailedTipsMgr.CloseForm();
        Global.audioMgr.PlayAudio("btn", true, false);
    }

    /// <summary>
    /// Closes this form before the main form, opens the level list, and destroys the scene last.
    /// </summary>
    void OnReTurn()
    {
        TalkingDataManager.FailedLevel(Global.CRole.LevelInfo[0].PlayingLevel.ToString() + "关", "返回选关界面");
        Global.FailedTipsMgr.CloseForm();
        Global.MainFormMgr.CloseForm();
        Global.LevelFormMgr.OpenForm();
        Global.audioMgr.PlayAudio("btn", true, false);
        Global.SceneMgr.DestroyScence(true);
    }

    void ShowSprite(UISprite sp)
    {
        sp.gameObject.SetActive(true);
    }

    void HideSprite(UISprite sp)
    {
        sp.gameObject.SetActive(false);
    }

    public void Update()
    {
        
    }
}
