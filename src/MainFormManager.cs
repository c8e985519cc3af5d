/*
 * MainFormGrid is one item slot whose UILabel text holds its remaining count, and it forwards a
 * release to MainFormGoods.handle. MainFormManager opens the main panel, passes calls on to its
 * MainForm, and runs the power system. Power recovers one point per 12 minutes, tracked as a
 * seconds countdown in powerTimeInt that RefreshTimeBySceond advances by one per call.
 * DealSaveData stores the moment power will be full in PlayerPrefs as month, day, hour and minute.
 * DealPower rebuilds the power value and countdown from that moment, and CostPower and AddPower
 * change the value and save the moment again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

///<summary>
///主窗体中工具逻辑管理
///</summary>
public class MainFormGrid : MonoBehaviour
{
	public MainFormGoods mfg;
	public ToolsID goodtype = ToolsID.none;
	//工具表现类的icon
	public UISprite icon;
	//工具剩余个数
	public UILabel label;
	/// <summary>
	/// Passed negated to RoleMgr when a tool from this slot is used.
	/// </summary>
	public bool fix = false;

    /// <summary>
    /// Pressing enlarges the slot to 1.2 and raises its child panel to depth 3. Releasing restores
    /// both and sends "handle", which reaches the private MainFormGoods.handle by name.
    /// </summary>
    public void OnPress(bool isDown)
    {

        if (isDown)
            {
                transform.localScale = new Vector3(1.2f, 1.2f, 0);
                GetComponentInChildren<UIPanel>().depth = 3;
            }
        
        else {
        transform.localScale = new Vector3(1.0f, 1.0f, 0);
        GetComponentInChildren<UIPanel>().depth = 2;

        mfg.SendMessage("handle",this);
    }
    }
	
	/// <summary>
	/// The count exists only as label text. Both branches subtract one, and text that is not an
	/// integer makes int.Parse throw.
	/// </summary>
	public void Reduce()
	{
		if (fix)
		{
			label.text = (int.Parse(label.text) - 1).ToString();
		}
		else
		{
			label.text = (int.Parse(label.text) - 1).ToString();
		}
	}
	/// <summary>
	/// Both increase methods add one to the label count in the same way.
	/// </summary>
	public void FixIncrease()
	{
		label.text = (int.Parse(label.text) + 1).ToString();
	}
	
	public void NoFixIncrease()
	{
		label.text = (int.Parse(label.text) + 1).ToString();
	}
}
	

///<summary>
///主窗体中管理类 
///</summary>
public class MainFormManager
{
	/// <summary>
	/// 主面板
	/// </summary>
	public MainForm mainform;                     //主面板管理

    public bool BagIsOpen = false;                 //背包是否打开状态
    private bool IsGuide = false;                 //是否指引状态
    private bool IsNewScene = false;                                 //是否第一次打开关卡（显示关卡名称）
	
    /// <summary>
    /// Held until the panel finishes loading, then handed to MainForm.Init.
    /// </summary>
    private List<ToolInfo> ChooseTools = new List<ToolInfo>();        //界面限制工具

    public UILabel powerValue;                    //体力值 
    public UILabel powerTime;                     //体力恢复时间  

    /// <summary>
    /// Seconds left until the next point; it counts down from 719 for each 12-minute step.
    /// </summary>
    public int powerTimeInt;                      //体力恢复倒计时 
    /// <summary>
    /// True while that countdown runs; false once power is full.
    /// </summary>
    public bool isTimeByTime;                     //是否按时恢复体力
    
	/// <summary>
	/// 打开主界面
	/// </summary>
    /// <param name="chooseTools">界面限制工具</param>
    /// <param name="isNewScene">是否为新开的场景</param>
	public void OpenForm(List<ToolInfo> chooseTools, bool isNewScene = false)
	{
		ChooseTools = chooseTools;
		IsNewScene = isNewScene;
		// The panel loads through a callback, so Init runs in MainFormCallBack with the values
		// stored above.
		DownLoadCallback callBack = MainFormCallBack;
		Global.UIMgr.OpenPanelView("MainForm", callBack, false);
	}

	private void MainFormCallBack(GameObject obj)
	{
		// If the panel is missing from UIMgr.Forms, mainform keeps its earlier value, and Init is
		// skipped only when that is still null.
		if (Global.UIMgr.Forms.ContainsKey("MainForm"))
			mainform = Global.UIMgr.Forms["MainForm"].gameObject.GetComponent<MainForm>();   

		if (mainform == null) {
			return;
		}

		mainform.Init(ChooseTools,IsNewScene);
	}
	
	/// <summary>
	/// 关闭面板
	/// </summary>
	public void CloseForm()
	{
		Global.UIMgr.ClosePanelView("MainForm", false);
	}
    /// <summary>
    /// 设置时间
    /// </summary>
    public void SetTime()
    {
        if (mainform == null)
        {
            return;
        }
        mainform.time.SetTime();
    }

    /// <summary>
    /// 隐藏背包按钮
    /// </summary>
    public void CloseBagIcon()
    {
        if (mainform != null)
        {
            mainform.CloseBagIcon();
        }
    }

    /// <summary>
    /// 显示背包按钮
    /// </summary>
    public void OpenBagIcon()
    {
        // Unlike CloseBagIcon, this call and the next three assume the panel has loaded and
        // mainform is set.
        mainform.OpenBagIcon();
    }

    /// <summary>
    /// 显示选取的图片
    /// </summary>
    public void ShowPickUp(GameObject obj)
    {
        mainform.ShowPickUp(obj);
    }

    /// <summary>
    /// 隐藏选取的图片
    /// </summary>
    public void HidePickUp()
    { 
        mainform.HidePickUp();
    }
    /// <summary>
    /// 打开背包
    /// </summary>
    public void OpenBag()
    {
        mainform.OpenBag();
    }

	
	/// <summary>
	/// 移除道具框
	/// </summary>
	public void RemoveToolBox(bool isAppear,bool AllIsAppear = true)
	{
		if (mainform != null)
		{
			// isAppear toggles only the tool bar; pause and option follow AllIsAppear.
			mainform.tool.SetActive(isAppear);
            mainform.pause.SetActive(AllIsAppear);
            mainform.option.SetActive(AllIsAppear);
		}
	}
	
	/// <summary>
	/// 指引位置
	/// </summary>
	public void GiveASignForPlayer(Vector3 position)
	{
        if (mainform != null)
        {
            mainform.GiveASignForPlayer(position);
        }
	}

    /// <summary>
    /// 处理体力值
    /// </summary>
    public void DealPower()
    {
        //如果没有储存恢复体力的信息
        if (!PlayerPrefs.HasKey("powerMonth"))
        {
            // With nothing saved, power starts full and now is stored as the recovery moment.
            NoteRecoverDate(DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute);
            Global.CRole.PowerValue = ConstPreference.PLAYER_MAX_POWER;//直接设置为最大值
            //因为是最大值，所以不存在恢复时间
           
            RefreshPowerShow();

           
        }
        else//有储存恢复体力的信息
        {
            // Only month through minute are stored, and the year is taken from now. A recovery
            // moment lies at most 120 minutes ahead, so one rebuilt later than that was last year's. A
            // stored 29 February is rebuilt as the 28th in a year that has none.
            DateTime powerDateTime = new DateTime(DateTime.Now.Year, PlayerPrefs.GetInt("powerMonth"), Math.Min(PlayerPrefs.GetInt("powerDay"), DateTime.DaysInMonth(DateTime.Now.Year, PlayerPrefs.GetInt("powerMonth"))), PlayerPrefs.GetInt("powerHour"), PlayerPrefs.GetInt("powerMinute"), 0);
            if (powerDateTime > DateTime.Now.AddMinutes(120))
            {
                powerDateTime = powerDateTime.AddYears(-1);
            }
            // A recovery moment already reached means power refilled while the game was closed.
            if (DateTime.Compare(DateTime.Now, powerDateTime) >= 0)//当前时间已经超过恢复时间
            {
                //直接设置体力值为满
                NoteRecoverDate(DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute);
                Global.CRole.PowerValue = ConstPreference.PLAYER_MAX_POWER;//直接设置为最大值
                //因为是最大值，所以不存在恢复时间

                RefreshPowerShow();
            }
            else//当前时间尚未超过恢复时间
            {
                //先计算相差的时间
                DateTime nowToMinute = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
                // Counts whole minutes from now, truncated to the minute, until the recovery
                // moment, capped at 120. Power becomes (120 - minutes) / 12 and the countdown
                // becomes minutes % 12. For example, 30 minutes left gives 7 points and
                // RefreshPowerShow(6), a 359-second countdown.
                bool isFind = false;
                int sumMinutes = 1;
                //可恢复的最大分钟数为120分钟
                int maxMinute = 120;
                while (!isFind)
                {
                    if (DateTime.Compare(nowToMinute.AddMinutes(sumMinutes), powerDateTime) >= 0)//当前时间+一分钟之后如果超过这个时间
                    {
                        isFind = true;
                    }
                    else
                    {
                        sumMinutes++;
                    }

                    if (sumMinutes == maxMinute)//如果已经达到最大值，体力值也会为0了
                    {
                        isFind = true;
                    }
                }
                // At the cap, power is 0 with a full 12-minute countdown.
                if (sumMinutes == maxMinute)//设置体力值为0
                {
                    Global.CRole.PowerValue = 0;
                    RefreshPowerShow(12);

                }
                else
                {
                    Global.CRole.PowerValue = (maxMinute - sumMinutes) / 12;
                    // A remainder of 0 passes minute 0. That only resets the countdown when power
                    // is full, so otherwise powerTimeInt and isTimeByTime keep their current
                    // values.
                    RefreshPowerShow(sumMinutes % 12);
                }
            }
        }
    }

    /// <summary>
    /// 体力值的消耗
    /// </summary>
    /// <returns></returns>
    public bool CostPower()
    {
        // Returns false without any change at 0. Dropping from full starts a fresh 719-second
        // countdown, while below full the running countdown continues. In both cases the new
        // recovery moment is saved.
        if (Global.CRole.PowerValue <= 0)//没有体力值了
        {
            return false;
        }
        else if (Global.CRole.PowerValue == ConstPreference.PLAYER_MAX_POWER)//体力条是最大的
        {
            Global.CRole.PowerValue--;
            //设置体力恢复时间 60*12-1
            powerTimeInt = 719;
            RefreshPowerShow();
            isTimeByTime = true;
        }
        else//不是最大值
        {
            Global.CRole.PowerValue--;
            RefreshPowerShow();
        }

        //在玩家信息类里面扣除的体力值           
        DealSaveData();//处理储存值
        return true;
    }

    /// <summary>
    /// 添加自定义体力值
    /// </summary>
    /// <param name="val"></param>
    public void AddPower(int val)
    {
        // An overflow is clamped to the maximum and a tip dialog is shown; the result is then
        // saved and displayed.
        Global.CRole.PowerValue += val;
        if (Global.CRole.PowerValue > ConstPreference.PLAYER_MAX_POWER)//提示体力超过限制
        {
            Global.TipsFormMgr.OpenForm(null, "您的體力已經超過上限！", false, "確定", "OnClickYes", "取消", "OnClickNo");
            Global.CRole.PowerValue = ConstPreference.PLAYER_MAX_POWER;
        }

        //刷新储存
        DealSaveData();
        RefreshPowerShow();
    }

    /// <summary>
    /// 刷新体力值显示
    /// </summary>
    public void RefreshPowerShow(int minute = 0)
    {
        //设置体力值显示
        if (powerValue != null)
        {
            // The labels may be absent, so each is null-checked.
            powerValue.text = Global.CRole.PowerValue.ToString() + " / " + ConstPreference.PLAYER_MAX_POWER;
        }
        //设置恢复时间
        if (minute == 0)
        {
            // Minute 0 only settles the full state: "00:00" is shown and the countdown stops. A
            // positive minute starts a countdown of minute*60-1 seconds; for example, 6 gives 359.
            if (Global.CRole.PowerValue >= ConstPreference.PLAYER_MAX_POWER)
            {
                if (powerTime != null)
                {
                    powerTime.text = "00:00";
                }

                powerTimeInt = 0;
                isTimeByTime = false;
            }
        }
        else
        {
            powerTimeInt = minute * 60 - 1;
            isTimeByTime = true;
        }
    }

    /// <summary>
    /// 记录恢复时间
    /// </summary>
    private void NoteRecoverDate(int mouth, int day, int hour, int minute)
    {
        // Only month through minute are stored; DealPower supplies the year.
        PlayerPrefs.SetInt("powerMonth", mouth);
        PlayerPrefs.SetInt("powerDay", day);
        PlayerPrefs.SetInt("powerHour", hour);
        PlayerPrefs.SetInt("powerMinute", minute);
    }
    /// <summary>
    /// 秒响应体力值处理
    /// </summary>
    public void RefreshTimeBySceond()
    {
        // When no countdown runs, full power keeps "00:00" and anything less starts a 719-second
        // countdown.
        if (!isTimeByTime)//如果不是按照时间恢复的话
        {
            if (Global.CRole.PowerValue >= ConstPreference.PLAYER_MAX_POWER)
            {
                powerTimeInt = 0;
                if (powerTime != null)
                {
                    powerTime.text = "00:00";
                }
            }
            else
            {
                powerTimeInt = 719;
                isTimeByTime = true;
            }
        }
        else//按照时间恢复
        {
            //显示倒计时时间
            if (powerTime != null)
            {
                // Each call shows the remaining time and counts one second down. At 0 a point is
                // added, and the countdown either restarts at 719 or stops once power is full.
                powerTime.text = SwitchIntToString(powerTimeInt);
            }

            if (powerTimeInt == 0)//体力恢复时间为0
            {
                Global.CRole.PowerValue++;
                if (powerValue != null)
                {
                    powerValue.text = Global.CRole.PowerValue.ToString() + " / " + ConstPreference.PLAYER_MAX_POWER;
                }
                if (Global.CRole.PowerValue >= ConstPreference.PLAYER_MAX_POWER)//体力已恢复满
                {
                    Global.CRole.PowerValue = ConstPreference.PLAYER_MAX_POWER;
                    isTimeByTime = false;
                }
                else
                {
                    powerTimeInt = 719;
                }
            }
            else//体力恢复时间不为0
            {
                powerTimeInt--;
            }
        }
    }

    /// <summary>
    /// 将int转换成字符串
    /// </summary>
    /// <returns></returns>
    public string SwitchIntToString(int totalSeconds)
    {
        // The input here is a seconds countdown, so this shows minutes and seconds. For example,
        // 719 becomes "11:59".
        int minutes = totalSeconds / 60;
        int seconds = totalSeconds % 60;
        // Each part is padded to two digits; for example, 65 gives "01:05".
        if (minutes >= 10)
        {
            if (seconds >= 10)
            {
                return minutes + ":" + seconds;
            }
            else
            {
                return minutes + ":0" + seconds;
            }
        }
        else
        {
            if (seconds >= 10)
            {
                return "0" + minutes + ":" + seconds;
            }
            else
            {
                return "0" + minutes + ":0" + seconds;
            }
        }
    }

    /// <summary>
    /// 对缓存信息进行处理
    /// </summary>
    private void DealSaveData()
    {
        // Minutes until full are the missing points times 12, less the whole minutes already spent
        // on the current countdown. For example, with 3 points missing and powerTimeInt at 359: 36
        // - (361 / 60) = 36 - 6 = 30, so now + 30 minutes is saved.
        int minutesToFull = (ConstPreference.PLAYER_MAX_POWER - Global.CRole.PowerValue) * 12 - (720 - powerTimeInt) / 60;
        // Zero or less stores now, which DealPower reads as already full.
        if (minutesToFull <= 0)//恰好恢复
        {
            NoteRecoverDate(DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute);
        }
        else//处理时间
        {
            DateTime recoverTime = DateTime.Now.AddMinutes(minutesToFull);
            NoteRecoverDate(recoverTime.Month, recoverTime.Day, recoverTime.Hour, recoverTime.Minute);
        }
    }
}
