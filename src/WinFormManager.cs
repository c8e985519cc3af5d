using UnityEngine;

public class WinFormManager
{
    private WinForm wf;
    public int WinFlag = -1;

    public WinFormManager()
    {
    }
    /// <summary>
    /// 打开WinForm
    /// </summary>
    public void OpenForm()
    {
        DownLoadCallback callBack = new DownLoadCallback(WinFormCallBack);
        Global.UIMgr.OpenPanelView("WinForm", callBack);

        // Progress is only tracked once MaxLevelPass exists in PlayerPrefs. The level number is
        // the part of the scene name before "-".
        if (PlayerPrefs.HasKey("MaxLevelPass"))
        {
            string s = Global.SceneMgr.SceneNameNow;
            int i = s.IndexOf("-");
            int LevelPassed = int.Parse(s.Substring(0, i));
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
                int tempNpcNum = 0;
                for (int j = 0; j < Global.NpcMgr.NpcModel.Length; j++)
                {
                    if (Global.NpcMgr.NpcModel[j] != null)
                        tempNpcNum++;
                }
                string tempPassedCount = PlayerPrefs.GetString("NpcPassedCount");
                string tempString = string.Empty;
                // NpcPassedCount is a 93-character string. The level's flag sits at character
                // 3*level - 1, and characters 90–92 hold the running count zero-padded to three
                // digits. NPCs are only added the first time a level's flag is still "0".
                if (tempPassedCount[LevelPassed * 3 - 1].ToString() == "0")
                {
                    Global.CRole.NpcPassedCount += tempNpcNum;
                    for (int k = 0; k < 93; k++)
                    {
                        if (k == LevelPassed * 3 - 1)
                        {
                            tempString = tempString + "1";
                        }
                        else
                        {
                            if (k >= 90)
                            {
                                if (Global.CRole.NpcPassedCount < 10)
                                    tempString = tempString + "00" + Global.CRole.NpcPassedCount.ToString();
                                else if (Global.CRole.NpcPassedCount < 100)
                                    tempString = tempString + "0" + Global.CRole.NpcPassedCount.ToString();
                                else
                                    tempString = tempString + Global.CRole.NpcPassedCount.ToString();

                                break;
                            }
                            tempString = tempString + tempPassedCount[k].ToString();
                        }
                    }
                    PlayerPrefs.SetString("NpcPassedCount", tempString);
                }
            }
        }
    }
    private void WinFormCallBack(GameObject obj)
    {
        // The callback ignores its argument and looks the form up by name, so the form must
        // already be registered in Forms.
        if (Global.UIMgr.Forms.ContainsKey("WinForm"))
        {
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
        Global.UIMgr.ClosePanelView("WinForm", true);
        wf = null;
    }
}
