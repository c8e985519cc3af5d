/*
 * Keeps UI form GameObjects by name, loads a missing one from Prefabs/GUI/ through the resource
 * manager, and shows, hides or destroys forms on request. After each such change it repositions
 * one shared camera mask and switches it on only while an option or pause form is registered and
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIManager
{
    public Dictionary<string, GameObject> Forms = new Dictionary<string, GameObject>();

    public string[] BothOpenForm = { "EasyTouchForm", "MainForm", "LoadingForm", "HelpForm", "OptionForm", "TipsForm", "LoadingForm", "AboutForm", "ExchangeForm", "SignForm","ActivityTipsForm" };
    private GameObject m_CameraMask;
    private bool IsContinue;
    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="viewName">界面名称</param>
    public void OpenPanelView(string viewName, DownLoadCallback callBack = null, bool isLoading = false)
    {
        // A form not yet in Forms is handed to the loader together with the callback; the separate
        // check below then activates any form that is registered, calls the callback with null and
        // refreshes the mask.
        if (!Forms.ContainsKey(viewName))
        {
            Global.ResourceMgr.LoadResource(true, "Prefabs/GUI/", viewName, callBack, isLoading);
        }

        if (Forms.ContainsKey(viewName))
        {
            Forms[viewName].SetActive(true);


            if (callBack != null)
                callBack(null);

            AutoAddCameraMask();
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="viewName">界面名称</param>
    public void ClosePanelView(string viewName, bool isDestroy = false)
    {
        if (Forms.ContainsKey(viewName))
        {
            if (isDestroy)
            {
                // Destroying also removes the entry, so a later OpenPanelView loads the prefab
                // again instead of reactivating it.
                GameObject.Destroy(Global.UIMgr.Forms[viewName]);
                Global.UIMgr.Forms.Remove(viewName);
                AutoAddCameraMask();
            }
            else
            {
                Forms[viewName].SetActive(false);
                AutoAddCameraMask();
            }
        }
    }

    /// <summary>
    /// 自动添加摄像机（相机）遮罩
    /// </summary>
    public void AutoAddCameraMask()
    {
        // The mask is created once and reused: a root-level object with a 1000 by 1000 box
        // collider, moved on every call to 0.1 units along z from the main camera.
        if (m_CameraMask == null)
        {
            m_CameraMask = new GameObject("CameraMask");
            m_CameraMask.AddComponent<BoxCollider>().size = new Vector3(1000, 1000, 0);
            m_CameraMask.transform.parent = null;
        }

        m_CameraMask.transform.position = Camera.main.transform.position + new Vector3(0.0f, 0.0f, 0.1f);

        m_CameraMask.SetActive(HaveOpenform());
    }


    private bool HaveOpenform()
    {
        if (Forms.ContainsKey("OptionForm") && Forms["OptionForm"].activeSelf == true)
        {
            return true;
        }
        if (Forms.ContainsKey("PauseForm") && Forms["PauseForm"].activeSelf == true)
        {
            return true;
        }
        return false;
    }
}
