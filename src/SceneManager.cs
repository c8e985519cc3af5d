/*
 * Loads and tears down map scenes and converts between scene positions and map grid coordinates.
 * SceneInit blocks re-entry through isCanNext, shows the loading form and schedules SceneInitLater
 * after 0.03 s and SceneInitLater2 after 0.5 s on the Main component's MonoBehaviour.
 * SceneInitLater resets UI or role state, clears the old scene through DestroyScence, draws the
 * new map with MainObject's SceneDraw and stores it in currDate. The static block size is shared
 * by the conversions here and by callers that place the role at map entrances. It also throws
 * items at a target and forwards tool use to the current SceneDraw.
 */
using System;
using UnityEngine;

public class SceneManager
{
    private static GameObject mainObject;
    /// <summary>
    /// Size of one map block in scene units; each conversion divides by these and scales by 100.
    /// </summary>
    private static float blockWidth = 70;
    private static float blockHeight = 40;

    static public float BlockWidth  { get { return blockWidth; } }
    static public float BlockHeight { get { return blockHeight; } }
    public GameObject ExitDoorSign;
    public GameObject SignReturnObj;
    public LoadingForm loadingForm;
    public string SceneNameNow = "";
    public Vector3 roleFirstPosition = Vector3.zero;
    public string LastRoomName = "";

    /// <summary>
    /// The average of the map's two side lengths times the block width, or -1 before any map is
    /// loaded; a 10 by 20 map gives (10+20)/2*70 = 1050.
    /// </summary>
    public float mapWidth  { get { return currDate != null ? (currMapData.Size[0] + currDate.Size[1]) / 2 * blockWidth : -1f; } }
    public float mapHeight { get { return currDate != null ? (currMapData.Size[0] + currDate.Size[1]) / 2 * blockHeight : -1f; } }

    /// <summary>
    /// 根据位置场景象素值(0-屏幕宽)转换为地图上物件矩阵位置
    /// </summary>
    /// <returns></returns>
    public Vector2 getVectorInMap(Vector3 v)
    {
        return getVectorInMap(v.x, v.y);
    }

    /// <summary>
    /// 根据位置场景象素值(0-屏幕宽)转换为地图上物件矩阵位置
    /// </summary>
    /// <returns></returns>
    public Vector2 getVectorInMap(float x, float y)
    {
        // Shifts y by 0.55 before converting; the Vector2 overload below applies no such shift.
        y -= 0.55f;
        // Isometric inverse: map x grows with y and against x, map y grows with both. For example
        // x=0.7, y=0.95 shifts y to 0.4 and gives (-0.01+0.01, 0.01+0.01)*100 = (0, 2).
        return new Vector2(-x / blockWidth + y / blockHeight, x / blockWidth + y / blockHeight) * 100;
    }

    public Vector2 getVectorInMap(Vector2 v)
    {
        return new Vector2(-v.x / blockWidth + v.y / blockHeight, v.x / blockWidth + v.y / blockHeight) * 100;
    }

    /// <summary>
    /// 检测指定场景象素点是否在地图边界范围内
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public bool isOutMap(Vector2 v)
    {
        // Compares against currDate.Size, so it takes grid coordinates such as getVectorInMap
        // returns, and a map must already be loaded.
        if (v.x < 0 || v.y < 0)             return true;
        if (v.x > currDate.Size[0] - 1)     return true;
        if (v.y > currDate.Size[1] - 1)     return true;
                                            return false;
    }

    /// <summary>
    /// 根据位置场景象素值(0-屏幕宽)计算z纵深位置
    /// </summary>
    /// <returns></returns>
    public float getMapZ(float x, float y)
    {
        y -= 0.55f;
        // This is the sum of the two getVectorInMap coordinates; the x terms cancel, leaving
        // 200*(y-0.55)/blockHeight.
        return (-x / blockWidth + y / blockHeight + (x / blockWidth + y / blockHeight)) * 100;
    }

    private string Pass = "";
    private Vector3 RolePosition = Vector3.zero;
    private bool NewScene = true;
    /// <summary>
    /// SceneInit returns early while this is false, and nothing in this class sets it back to true.
    /// </summary>
    public bool isCanNext = true;
    
    private MapData currDate;
    private MonoBehaviour mono;

    public SceneDraw scened;

    public MapData currMapData
    {
        get { return currDate;}
    }

    /// <summary>
    /// 场景切换
    /// </summary>
    /// <param name="pass">关卡序号</param>
    /// <param name="newscene">是否是新场景切换而不是同一场景内不同关卡传送</param>
    public void SceneInit(string pass, Vector3 rolePosition, bool newscene = true)
    {
        // Stops a second load from starting while one is pending.
        if (!isCanNext) return;
        isCanNext = false;
        Pause.isPause = false;
        //show enter loading
        loadingForm.SetFormActive(true, "");

        Pass = pass;
        RolePosition = rolePosition;
        NewScene = newscene;

        if (mono == null)
        {
            mono = Camera.main.GetComponent<Main>().mono;
        }
        // Invoke calls by method name on mono, so that component must define SceneInitLater and
        // SceneInitLater2. The delayed calls read the Pass, RolePosition and NewScene values saved
        // above.
        mono.Invoke("SceneInitLater", 0.03f);
        mono.Invoke("SceneInitLater2",0.5f);
    }

    public void SceneInitLater()
    {
        if (NewScene)
        {
            // A new scene resets the main form, the goods form and the role data; a transfer
            // within the scene keeps them.
            Global.MainFormMgr.CloseForm();
            Global.GoodsFormMgr.OpenForm(Pass,false);
            Global.CRole.CleanData();
        }
        else
        {
            Global.RoleMgr.DeleteNailWhenEnterOther();

            // The vector (100,100,100) marks a call without an entry position: roleFirstPosition
            // is left alone and the treasure flags are cleared.
            if (RolePosition != new Vector3(100, 100, 100))
            {
                roleFirstPosition = RolePosition;
            }
            else
            {
                Global.RoleMgr.isGetFinalTreasure = false;
                Global.RoleMgr.isGetBaoxiang = false;
            }
        }
        SceneNameNow = Pass;

        //地图缩放
        MapScale mapScale = Camera.main.GetComponent<MapScale>();
        if (mapScale != null)
        {
            mapScale.reset();
        }

        Pause.isPause = false;

        MapData data = MapManager.getMapMgr.getMapDataByID(Pass);

        // The old scene's objects are destroyed only after the new map data has been fetched and
        // before drawing.
        DestroyScence(NewScene);

        //画地图
        if (mainObject == null)
        {
			// The MainObject lookup is cached in a static field and kept across scenes.
			mainObject = GameObject.Find("MainObject");
        }
		scened = mainObject.GetComponent<SceneDraw>();
        scened.background.SetActive(true);

        scened.loadingAnim.SetActive(false);
        scened.draw(data, NewScene);
        // currDate changes only after drawing, so mapWidth, mapHeight and isOutMap still describe
        // the previous map until this point.
        currDate = data;
    }

    public void DestroyScence(bool newscene = true)
    {
        // A new scene also moves the camera to the origin, swaps the background for the loading
        // animation, and removes the role model and the touch controls. Both kinds of call destroy
        // the NPC models and every child under MainObject's BG and GameObject.
        if (newscene && scened != null)
		{
			//修改 摄影机到场景中心
			Camera.main.transform.position =new Vector3(0,0,0);
        	scened.background.SetActive(false);
			scened.loadingAnim.SetActive(true);
		}
        if (newscene)
        {
            Global.RoleMgr.DestroyRoleModel();
            Global.EasyTouchFormMgr.CloseForm();
        }
        Global.NpcMgr.DestroyNpcModel();

        if (mainObject != null)
        {
            Transform bgTranform = mainObject.transform.FindChild("BG").transform;
            foreach (Transform child in bgTranform)
            {
                // Unity's Object.Destroy takes effect at the end of the frame, so iterating the
                // children while destroying them is fine.
                UnityEngine.Object.Destroy(child.gameObject);
            }

            Transform goTranform = mainObject.transform.FindChild("GameObject").transform;
            foreach (Transform child in goTranform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// 贝塞尔曲线 求取曲线某一点
    /// </summary>
    /// <param name="p0">第0点</param>
    /// <param name="p1">第1点</param>
    /// <param name="p2">第2点</param>
    /// <param name="p3">第3点</param>
    /// <param name="t">参数</param>
    /// <returns>曲线某一点</returns>
    Vector3 Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        // Cubic Bezier in Bernstein form: t=0 gives p0, t=1 gives p3, and t=0.5 gives (p0 + 3p1 +
        // 3p2 + p3)/8.
        return (1 - t) * (1 - t) * (1 - t) * p0 + 3f * p1 * (1 - t) * (1 - t) * t + 3f * p2 * t * t * (1 - t) + p3 * t * t * t;
    }

    //投出道具
    public void castItem(Vector3 aim,ToolInfo toolinfo)
    {
        // The throw starts at the player's current position and ItemObject.fly carries it to aim.
        Vector3 first = new Vector3(Global.CRole.PlayerPosX, Global.CRole.PlayerPosY, 0);
        
        string item = "";
        //设置道具
        switch (toolinfo.toolId)
        {
            case ToolsID.money1:
                item = "cash1";
                break;
            case ToolsID.money2:
                item = "cash2";
                break;
            case ToolsID.money3:
                item = "cash3";
                break;
            case ToolsID.tuding:
                item = "needle";
                break;
            case ToolsID.bone:
                item = "bone";
                break;
            case ToolsID.drug:
                item = "drug";
                break;
            case ToolsID.duzhen:
                item = "vertigoNail";
                break;
            case ToolsID.flower:
                item = "flower";
                break;
            case ToolsID.powder:
                item = "powderBox";
                break;
        }

        GameObject itemgoods = Global.ResourceMgr.LoadByResource("Prefabs/Item/", item);
        Global.NpcMgr.AddObjectForScene.Add(itemgoods);

        PickUpItem pickUp = itemgoods.GetComponent<PickUpItem>();
        if (pickUp != null)
        {
            // Copies the tool's bought flag onto the prefab's PickUpItem when it has one.
            pickUp.toolsIsBought = toolinfo.isBought;
        }
        itemgoods.AddComponent<ItemObject>().fly(first,aim,toolinfo);

        Global.audioMgr.PlayAudio("Throw",true,false);
    }

	public void addHideItemEff(TriggarObject to)
	{
        // Fetches SceneDraw on demand when no scene has been drawn yet; mainObject must already be
        // set.
        if (scened == null)
        {
            scened = mainObject.GetComponent<SceneDraw>();
        }
		scened.addHideItemEff(to);
	}
	public void SceneChange()
	{
	}
    public void LoadingSceneData(int pass)
    {
    }


    //使用排除道具
    public void useTools(ToolsID toolId, bool isBought)
    {
        // Tool use is ignored until a scene has been drawn and scened is set.
        if (scened != null)
        {
            scened.useTools(toolId,isBought);
        }
    }

    public void useTools(bool isGiveUp)
    {
        if (scened != null)
        {
            scened.useTools(isGiveUp);
        }
    }
}
