using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Called with the loaded instance; GUIManager calls it with null for a form that is already loaded.
/// </summary>
public delegate void DownLoadCallback(GameObject obj);

/// <summary>
/// 游戏资源下载管理器: loads prefabs from Resources and hands the instances to the callers.
/// </summary>
public class ResourceManager
{
    private Dictionary<string, List<DownLoadCallback>> m_Waiting = new Dictionary<string, List<DownLoadCallback>>();

    /// <summary>
    /// Loads folder + name on a later frame, instantiates it and calls callBack with the instance.
    /// A UI form is put under "UI Root" and registered in GUIManager.Forms before the callback,
    /// since every form callback reads the form from there. Other objects are placed by their
    /// callers. isLoading is passed false by every caller and is not used.
    /// </summary>
    public void LoadResource(bool isUI, string folder, string name, DownLoadCallback callBack, bool isLoading)
    {
        // A form asked for again while it is still loading is loaded once; each distinct callback
        // runs once when it arrives and reads its manager's latest request, as GUIManager does for a
        // form that is already loaded.
        if (isUI)
        {
            List<DownLoadCallback> waiting;
            if (m_Waiting.TryGetValue(name, out waiting))
            {
                if (!waiting.Contains(callBack))
                {
                    waiting.Add(callBack);
                }
                return;
            }
            m_Waiting[name] = new List<DownLoadCallback> { callBack };
        }
        // The coroutine runs on Main, as SceneManager's delayed steps do.
        Camera.main.GetComponent<Main>().mono.StartCoroutine(Load(isUI, folder, name, callBack));
    }

    private IEnumerator Load(bool isUI, string folder, string name, DownLoadCallback callBack)
    {
        // Finishing on a later frame matters: GUIManager.OpenPanelView calls the callback itself
        // when the form is already registered once LoadResource returns.
        yield return null;
        GameObject obj = LoadByResource(folder, name);
        if (isUI)
        {
            obj.transform.parent = GameObject.Find("UI Root").transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            // A form takes the UI layer of its root, as NGUI's children do.
            foreach (Transform t in obj.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = obj.transform.parent.gameObject.layer;
            Global.UIMgr.Forms[name] = obj;
            List<DownLoadCallback> waiting = m_Waiting[name];
            m_Waiting.Remove(name);
            foreach (DownLoadCallback cb in waiting)
            {
                if (cb != null)
                {
                    cb(obj);
                }
            }
            // As GUIManager.OpenPanelView does after opening a form that is already loaded.
            Global.UIMgr.AutoAddCameraMask();
            yield break;
        }
        if (callBack != null)
        {
            callBack(obj);
        }
    }

    /// <summary>
    /// 同步加载: loads folder + name and returns a new instance of it.
    /// </summary>
    public GameObject LoadByResource(string folder, string name)
    {
        return Object.Instantiate(Resources.Load(folder + name)) as GameObject;
    }
}
