/*
 * Runs the mini-game in which the player drags a box to a goal before a countdown ends. init loads
 * a numbered stage prefab; StealFormCallBack attaches the prefab, links its StealGoal back to this
 * form and starts the countdown. The countdown is a chain of tween callbacks over TimeItem
 * entries. When the chest touches the goal, onSuccedd marks the steal as passed and opens the exit
 * door. If the countdown ends first, OnClose simply shuts the form.
 */
using UnityEngine;

public class StealForm : MonoBehaviour {
    public UIButton box;

    /// <summary>
    /// Screen-space pointer position, refreshed every frame while the box is held.
    /// </summary>
    private Vector2 PressedPosition = Vector2.zero;

    /// <summary>
    /// World-space gap between the box and the pointer when the press started, kept so the box does
    /// not snap its centre to the pointer.
    /// </summary>
    Vector3 offset = new Vector3(0, 0, 0);

    private bool isPressed = false;
    private Camera camera;

    public UILabel lb;

    public StealStage stealstage;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

        if (isPressed)
        {
            PressedPosition.x = Input.mousePosition.x;
            PressedPosition.y = Input.mousePosition.y;
            // ScreenToWorldPoint with z 0 gives a point on the camera plane; adding offset keeps
            // the box at the same relative place under the pointer.
            box.transform.position = offset + camera.ScreenToWorldPoint(new Vector3(PressedPosition.x, PressedPosition.y, 0));
        }
	
	}

    void OnPress()
    {
        camera = Camera.mainCamera;
        // Captures the camera and offset at press time; Update relies on both being set before
        // isPressed becomes true.
        offset = box.transform.position-camera.ScreenToWorldPoint((new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0)));
        isPressed = true;
        lb.text = "offset:" + offset;
    }

    void OnPressUp()
    {
        isPressed = false;
    }


    public GameObject GuideQishiPosition;
    public GameObject GuideZhongdianPosition;
    public GameObject[] GuidePositionItem;

    public TweenScale[] TimeItem;
    private int TimeId;
    private UIAtlas stealAtlas;

    public void init(byte stage)
    {
        Global.EasyTouchFormMgr.CloseForm();
        if (stealstage != null)
        {
            Destroy(stealstage.gameObject);
            stealstage = null;
        }
        DownLoadCallback callBack = new DownLoadCallback(StealFormCallBack);
        // Loads the prefab named after the stage number, e.g. stage 3 loads "Prefabs/Steal/3"; the
        // result arrives in StealFormCallBack.
        Global.ResourceMgr.LoadResource(false, "Prefabs/Steal/", stage.ToString(), callBack, false);
        TimeId = 0;
        // If the role could not throw its next tool, throwing is re-enabled and the ready flag
        // cleared before the stage starts.
        if (!Global.RoleMgr.isCanThrowNext)
        {
            Global.RoleMgr.isCanThrowNext = true;
            Global.RoleMgr.isThrowToolsReady = false;
        }

    }

    private void StealFormCallBack(GameObject obj)
    {

        // Reparents the stage under this form and resets its scale and position so it sits at the
        // form's origin.
        obj.transform.parent = transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, 0);
        transform.localPosition = Vector3.zero;
        stealstage = obj.GetComponentInChildren<StealStage>();
        UISprite sprite = obj.GetComponentInChildren<UISprite>();
        // Prefab sprites with no atlas get the shared steal atlas, loaded once and cached in
        // stealAtlas.
        if (sprite.atlas == null)
        {
            if (stealAtlas == null)
            {
                stealAtlas = Resources.Load<UIAtlas>("Atlas/Atlas_Steal");
            }
            sprite.atlas = stealAtlas;
        }
        StealGoal goal = obj.GetComponentInChildren<StealGoal>();
        // StealGoal calls back into this form by SendMessage("onSuccedd"), so the method name must
        // stay as it is.
        goal.sf = this;
        // The countdown starts only once the stage is in place.
        TimeOut();
    }
    void onFailed()
    {
    }
    void onSuccedd()
    {
        Global.CRole.isPassSteal = true;
        Global.StealMgr.CloseForm();
        // Pause.isPause is cleared before GetTreasures, because GetTreasures returns early while
        // paused.
        Pause.isPause = false;
        Global.StealMgr.HideBaoxiang();
        Global.RoleMgr.isGetBaoxiang = true;
        GetTreasures();
    }

    private void GetTreasures()
    {
        if (Pause.isPause == true)
        {
            return;
        }

        if (Global.SceneMgr.SceneNameNow == "0-1")
        {
            Global.NewbinGuideMgr.TreauresGuide.OpenRoadSignBack();
        }
        else
        {
            Global.EasyTouchFormMgr.OpenForm(false, false);
            // The level number comes from the scene name: "3-2" (length 3) yields 3, "12-4"
            // (length 4) yields 12. ModefySuccess receives that number minus one, e.g. 11 for
            // "12-4".
            if (Global.SceneMgr.SceneNameNow.Length == 3)
            {
                Global.DataMgr.ModefySuccess((int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 1)) - 1));
            }
            else if (Global.SceneMgr.SceneNameNow.Length == 4)
            {
                Global.DataMgr.ModefySuccess((int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 2)) - 1));
            }
        }
        Global.RoleMgr.isGetFinalTreasure = true;

        if (Global.SceneMgr.ExitDoorSign != null)
        {
            Global.SceneMgr.ExitDoorSign.SetActive(true);
        }

        GameObject ExitDoor = GameObject.Find("ExitDoor");
        if (ExitDoor != null)
        {
            // Marks the role as passed, then swaps the visible door child from door1 to door2.
            Global.CRole.Passed = true;
            GameObject door1 = ExitDoor.transform.FindChild("door1").gameObject;
            GameObject door2 = ExitDoor.transform.FindChild("door2").gameObject;
            if (door1 != null)
            {
                door1.SetActive(false);
            }
            if (door2 != null)
            {
                door2.SetActive(true);
            }
        }
        else
        {
            Debug.LogError("ExitDoor获取失败");
        }

    }

    /// <summary>
    /// Grows the current countdown item from half size to full in 0.2s; callWhenFinished names
    /// TimeReturn by string, so renaming it breaks the chain.
    /// </summary>
    void TimeOut()
    {
        TimeItem[TimeId].gameObject.SetActive(true);
        TimeItem[TimeId] = UITweener.Begin<TweenScale>(TimeItem[TimeId].gameObject, 0.2f);
        TimeItem[TimeId].from = new Vector3(0.5f, 0.5f, 1);
        TimeItem[TimeId].to = new Vector3(1, 1, 1);
        TimeItem[TimeId].ignoreStop = true;
        TimeItem[TimeId].eventReceiver = this.gameObject;
        TimeItem[TimeId].callWhenFinished = "TimeReturn";
        TimeItem[TimeId].method = UITweener.Method.EaseOut;
        TimeItem[TimeId].Play();
    }
    void TimeReturn()
    {
        // Indices 0 to 8 are used, so TimeItem needs at least nine entries. Each step takes about
        // 1s (0.2s grow, 0.5s wait, 0.3s shrink), and the ninth item closes the form right after
        // it grows.
        if (TimeId >= 8)
        {
            TimeItem[TimeId].gameObject.SetActive(false);
            OnClose();
        }
        else
        {
            Invoke("TimeOut2", 0.5f);
        }
    }

    void TimeOut2()
    {
        TimeItem[TimeId] = UITweener.Begin<TweenScale>(TimeItem[TimeId].gameObject, 0.3f);
        TimeItem[TimeId].from = new Vector3(1, 1, 1);
        TimeItem[TimeId].to = new Vector3(0.5f, 0.5f, 1);
        TimeItem[TimeId].ignoreStop = true;
        TimeItem[TimeId].eventReceiver = this.gameObject;
        TimeItem[TimeId].callWhenFinished = "TimeReturn2";
        TimeItem[TimeId].method = UITweener.Method.EaseIn;
        TimeItem[TimeId].Play();
    }
    void TimeReturn2()
    {
        TimeItem[TimeId].gameObject.SetActive(false);
        // Moves to the next item and restarts the grow step.
        TimeId += 1;
        TimeOut();
    }

    void OnClose()
    {
        if (Global.SceneMgr.SceneNameNow == "0-1" && Global.NewbinGuideMgr.dialog != null)
        {
            Global.NewbinGuideMgr.dialog.handsto.gameObject.SetActive(false);
            Global.NewbinGuideMgr.dialog.CloseDialogForm();
        }

        Global.StealMgr.CloseForm();
        Global.EasyTouchFormMgr.OpenForm(false, false);
    }

    void OnDisable()
    {
        // Releasing the stop and the NPCs here as well as in StealManager.CloseForm covers the
        // form being disabled by another path, such as StealGoal deactivating it.
        Pause.isStop = false;
        if (Global.SceneMgr.SceneNameNow != "0-1")
        {
            Global.NpcMgr.SetAllNpcStop(false);
        }
    }
}
