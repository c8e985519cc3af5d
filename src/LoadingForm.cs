/*
 * Shows and hides the loading screen and reports load progress as a fill bar with a percent label.
 * Start registers the instance with Global.SceneMgr. SetFormActive(true) disables the player's
 * collider and closes the touch controls. SetFormActive(false) restores the player's collider,
 * applies any pending position, handles tools and clears the pause flag.
 */
using UnityEngine;

public class LoadingForm : MonoBehaviour {
    public GameObject LoadingView;
    public UISprite ProgressBar;
    public UISprite BigWheel;
    public UISprite SmallWheel;
    public UILabel label;


    private float toolsBar = 0;
    private float floorBar = 0;
    private float sceneBar = 0;
    private float audioBar = 0;
    /// <summary>
    /// One-shot flag read when the screen hides. When it is set, the tools are returned to the
    /// player; otherwise the used-tools list is replaced with an empty one.
    /// </summary>
    [HideInInspector]
    public bool isRepayTools;
    /// <summary>
    /// Pending player position applied when the screen hides. Vector3.zero means none, so a
    /// position of exactly zero cannot be requested.
    /// </summary>
    [HideInInspector]
    public Vector3 giveRolePosition = Vector3.zero;
    // Use this for initialization
    void Start()
    {
        Global.SceneMgr.loadingForm = this;
    }

    bool isFirst = true;
    bool IsActive;
    bool easyTouchActive;
    public void SetFormActive(bool isActive, string pass = "")
    {
        LoadingView.SetActive(isActive);
        IsActive = isActive;
        ProgressBar.fillAmount = 0f;
        label.text = "0%";

        if (!isActive)
        {
            Global.audioMgr.PlayAudio("BGM_Mistory1", true, true);
            // The bar was reset above, so hiding leaves it at 0.1.
            SetProgressBar(0.1f, 0);

            if (Global.RoleMgr.roleControl != null)
            {
                Global.RoleMgr.roleControl.modelColloder.enabled = true;

                if (giveRolePosition != Vector3.zero)
                {
                    Global.RoleMgr.roleControl.transform.position = giveRolePosition;
                    giveRolePosition = Vector3.zero;
                }

                if (isRepayTools)
                {
                    isRepayTools = false;
                	if (Global.MainFormMgr.mainform != null)
					{
						Global.MainFormMgr.mainform.RepayToolsForPlayer();
					}
                }
                else
                {
                    Global.RoleMgr.useToolsData = new System.Collections.Generic.List<ToolInfo>();
                }
                
                // This runs only while a player exists; in scene 0-1 the pause flag is kept.
                if (Global.SceneMgr.SceneNameNow != "0-1" && Pause.isStop)
                {
                    Pause.isStop = false;
                }
            }
        }
        else
        {
            if (Global.RoleMgr.roleControl != null)
            {
                Global.RoleMgr.roleControl.modelColloder.enabled = false;
            }
            Global.EasyTouchFormMgr.CloseForm();
            Global.RoleMgr.isThrowToolsReady = false;
        }
    }

    void aFixedUpdate()
    {
        if (!IsActive)
        {
            return;
        }
        if (BigWheel.transform.localRotation.eulerAngles.z >= 360)
        {
            BigWheel.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        BigWheel.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, BigWheel.transform.localRotation.eulerAngles.z + 1));

        if (SmallWheel.transform.localRotation.eulerAngles.z >= 360)
        {
            SmallWheel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        SmallWheel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, SmallWheel.transform.localRotation.eulerAngles.z + 1));
    }

    /// <summary>
    /// Adds rate to the current fill rather than setting it, then shows the fill as a percent plus
    /// 1, capped at 100. Example: a fill of 0.5 shows 51%, while a fill of 1 computes 101 and shows
    /// 100%.
    /// </summary>
    public void SetProgressBar(float rate,byte id = 0)
    {
        ProgressBar.fillAmount += rate;
        int percent = (int)((ProgressBar.fillAmount) * 100) + 1;
        if (percent > 100)
        {
            percent = 100;
        }
        label.text = percent.ToString() + "%";
    }
}
