/*
 * Opens and closes the level-complete form and, when a level is passed, updates saved progress:
 * the highest passed level, one-time activity popups at levels 5, 15 and 25, and a per-level NPC
 * flag string with a running NPC total. Closing destroys the form, so each opening loads it fresh.
 */
using UnityEngine;

public class WinFormManager
{
    private WinForm wf;
    /// <summary>
    /// Level number set by WinForm.OnNext when moving on; -1 until then.
    /// </summary>
    public int WinFlag = -1;

    public WinFormManager()
    {
    }
    /// <summary>
    /// 打开WinForm
    /// </summary>
    public void OpenForm()
    {
        // If the form is already registered, the callback and so WinForm.Init run here, before the
        // progress update below.
        Global.UIMgr.OpenPanelView("WinForm", new DownLoadCallback(WinFormCallBack));

        if (PlayerPrefs.HasKey("MaxLevelPass"))
        {
            string sceneName = Global.SceneMgr.SceneNameNow;
            // The level number is the part of the scene name before the first dash, such as 12 for
            // 12-1.
            int dash = sceneName.IndexOf("-");
            int LevelPassed = int.Parse(sceneName.Substring(0, dash));
            if (LevelPassed > Global.CRole.MaxLevelPass)
            {
                Global.CRole.MaxLevelPass = LevelPassed;
                PlayerPrefs.SetInt("MaxLevelPass", LevelPassed);
                //弹出福利提示框
                if (LevelPassed == 5)
                {
                    Global.TipsFormMgr.OpenActivityForm(1);
                }
                else if (LevelPassed == 15)
                {
                    Global.TipsFormMgr.OpenActivityForm(2);
                }
                else if (LevelPassed == 25)
                {
                    Global.TipsFormMgr.OpenActivityForm(3);
                }

                TalkingDataManager.PassLevel(Global.CRole.MaxLevelPass.ToString() + "关");
            }

            // The tutorial (level 0) has no flag in NpcPassedCount, whose entries are levels 1-30.
            if (LevelPassed > 0 && PlayerPrefs.HasKey("NpcPassedCount"))
            {
                int npcCount = 0;
                for (int j = 0; j < Global.NpcMgr.NpcModel.Length; j++)
                {
                    if (Global.NpcMgr.NpcModel[j] != null)
                        npcCount++;
                }
                string passedCount = PlayerPrefs.GetString("NpcPassedCount");
                string newPassedCount = string.Empty;
                // Positions up to 89 hold three characters per level 1-30, the last of which
                // (index level*3-1) is that level's flag, and 90-92 hold the zero-padded NPC
                // total; level 4 uses index 11, and a total of 7 is stored as 007.
                if (passedCount[LevelPassed * 3 - 1].ToString() == "0")
                {
                    // Only the first pass of a level adds the count of non-null NpcModel entries;
                    // the string is then rebuilt with the flag set to 1 and the new total in the
                    // last three characters.
                    Global.CRole.NpcPassedCount += npcCount;
                    for (int k = 0; k < 93; k++)
                    {
                        if (k == LevelPassed * 3 - 1)
                        {
                            newPassedCount = newPassedCount + "1";
                        }
                        else
                        {
                            if (k >= 90)
                            {
                                if (Global.CRole.NpcPassedCount < 10)
                                    newPassedCount = newPassedCount + "00" + Global.CRole.NpcPassedCount.ToString();
                                else if (Global.CRole.NpcPassedCount < 100)
                                    newPassedCount = newPassedCount + "0" + Global.CRole.NpcPassedCount.ToString();
                                else
                                    newPassedCount = newPassedCount + Global.CRole.NpcPassedCount.ToString();

                                break;
                            }
                            newPassedCount = newPassedCount + passedCount[k].ToString();
                        }
                    }
                    PlayerPrefs.SetString("NpcPassedCount", newPassedCount);
                }
            }
        }
    }
    private void WinFormCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("WinForm"))
        {
            // The form is fetched from Forms, not from obj, which OpenPanelView passes as null.
            wf = Global.UIMgr.Forms["WinForm"].gameObject.GetComponent<WinForm>();
        }

        if (wf == null)
            return;

        wf.Init();

        Global.audioMgr.PlayAudio("BGM_Mistory1", false, true);
    }
    /// <summary>
    /// 关闭WinForm
    /// </summary>
    public void CloseForm()
    {
        Pause.isPause = false;
        // Destroying removes the form from Forms, so the next OpenForm loads a new instance and
        // Init starts from fresh fields.
        Global.UIMgr.ClosePanelView("WinForm", true);
        wf = null;
    }
}
