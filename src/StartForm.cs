/*
 * Runs the start menu. Init closes a slide-out button group and pins two anchor objects to the
 * camera's right and left screen edges. Each button handler plays a click sound and opens another
 * panel through its global manager. Several handlers first slide the group back in and clear
 * isOpen so the flag matches the tween. Quit, more-games and both share handlers call methods on
 * the current Android activity through the Java bridge, and the Android share bar grows and
 * shrinks in steps driven by repeating timers.
 */
using UnityEngine;
using cn.sharesdk.unity3d;


public class StartForm : MonoBehaviour 
{
	
	public UISprite sharebar;
	public UISprite rankbar;
	public UISprite AndroidBar;
	public UIButton share;
	public UIButton rank;
	public UIButton AndroidShare;
	
		/// <summary>
	/// 关于
	/// </summary>
	public UIButton Aboutbtn;
	/// <summary>
	/// 兑换
	/// </summary>
	public UIButton ExchangeBtn;//兑换
	/// <summary>
	/// 签到
	/// </summary>
	public UIButton SignBtn;//签到
	/// <summary>
	/// 退出
	/// </summary>
	public UIButton QuitBtn;//退出
	/// <summary>
	/// 更多游戏
	/// </summary>
	public UIButton MoreBtn;
	
	/// <summary>
	/// 三按钮一起移动的 
	/// </summary>
	public TweenPosition MoveTp;
	
	/// <summary>
	/// 适配器1右
	/// </summary>
	public GameObject Adapt1;
	
	/// <summary>
	/// 适配器2左
	/// </summary>
	public GameObject Adapt2;
	/// <summary>
	/// 是否打开
	/// </summary>
	private bool  isOpen;


	/// <summary>
	/// 安卓 Plugin
	/// </summary>
	private AndroidJavaClass m_unityPlayer;
	/// <summary>
	/// Both bridge fields are refilled on every bridge call, so each handler fetches the current
	/// activity fresh.
	/// </summary>
	private AndroidJavaObject m_curActivity ;
	private int state = 2;
	
	public void Init()
	{
		// Starting closed with the tween snapped to its start position keeps isOpen false in step
		// with it, so the first OnMore plays forward.
		isOpen = false;
		MoveTp.transform.localPosition = MoveTp.from;
		
		
		//获得Mainform Camera监视端口的世界坐标的最右边坐标 
        Camera cam = UICamera.currentCamera;
		// When no UI camera is current, the first camera under the object named UI Root is used.
		// If neither exists, the anchors keep their positions.
		if (cam == null)
		{
			cam = GameObject.Find("UI Root").GetComponentInChildren<Camera>();
			if(cam == null)
			{
				Debug.Log("开始界面找不到UICamera");
				return;
			}
		}
		// Viewport x 1 is the right screen edge and x 0 the left. Only x is replaced, so the
		// anchors keep their height and depth on any aspect ratio.
		Adapt1.transform.position = new Vector3(cam.ViewportToWorldPoint(new Vector3(1f,0,0)).x,Adapt1.transform.position.y,Adapt1.transform.position.z);
        Adapt2.transform.position = new Vector3(cam.ViewportToWorldPoint(new Vector3(0,0,0)).x, Adapt2.transform.position.y, Adapt2.transform.position.z);
	}
	
	/************************************************************
	 * 显示 三按钮 接口 
	************************************************************/
	void OnMore()
	{
		// An open group plays backwards with ease-in and a closed one forwards with ease-out;
		// isOpen is flipped afterwards.
		if(isOpen == true)
		{
			MoveTp.method = UITweener.Method.EaseIn;
			MoveTp.PlayReverse();
		}
		else
		{
			MoveTp.method = UITweener.Method.EaseOut;
			MoveTp.Play();
		}
		isOpen = !isOpen;
		
		Global.audioMgr.PlayAudio("dragbox", true);
	}
	
	/************************************************************
	 * 关于 接口
	************************************************************/
	public void OpenAbout()
	{
		//开全屏关于
		Global.AboutFormMgr.OpenForm();
		Global.audioMgr.PlayAudio("btn", true);
	}
	
	/************************************************************
	 * 关卡 接口
	************************************************************/
	public void OnStart()
	{
		// On the first start, with no GuideLevelPass key, 0 is stored under it and the player goes
		// straight to level 0 through the level info panel. Later starts open the level list.
		if(!PlayerPrefs.HasKey("GuideLevelPass"))
		{
			PlayerPrefs.SetInt("GuideLevelPass",0);
			Global.audioMgr.PlayAudio("btn", true);
			Global.CRole.LevelInfo[0].PlayingLevel = 0;
			Global.LevelInfoFormMgr.OpenForm(); 
			Global.StartFormMgr.CloseForm();
			return;
		}
		
		Global.LevelFormMgr.OpenForm();
		Global.StartFormMgr.CloseForm();
		Global.audioMgr.PlayAudio("btn", true);
	}
	
	/************************************************************
	 * 背包 接口
	************************************************************/
	public void OpenShow()
	{
		Global.ShowFormMgr.OpenForm();
		Global.audioMgr.PlayAudio("btn", true);
	}
	
	/************************************************************
	 * 兑换 接口
	************************************************************/
	public void OpenExchange()
	{
		// Forcing the group closed before opening another panel keeps isOpen and the tween in
		// step; PlayReverse runs even if the group was already closed.
		isOpen = false;
		MoveTp.method = UITweener.Method.EaseIn;
		MoveTp.PlayReverse();
		Global.ExchangeMgr.OpenForm();
		Global.audioMgr.PlayAudio("btn", true);
	}
	
	/************************************************************
	 * 签到 接口
	************************************************************/
	public void OpenSign()
	{
		isOpen = false;
		MoveTp.method = UITweener.Method.EaseIn;
		MoveTp.PlayReverse();
		Global.SignMgr.OpenForm();
		Global.audioMgr.PlayAudio("btn", true);
	}
	
	/************************************************************
	 * 商城 接口
	************************************************************/
	public void OpenShop()
	{	
		//传0个参数 进 商城界面
		Global.ShopFormMgr.OpenForm(0);
		// The 0 passed above is kept by ShopFormManager as its retureId.
		Global.audioMgr.PlayAudio("btn", true);
	}
	
	/************************************************************
	 * 帮助 接口
	************************************************************/
	public void OpenHelp()
	{
		isOpen = false;
		MoveTp.method = UITweener.Method.EaseIn;
		MoveTp.PlayReverse();
		Global.HelpFormMgr.OpenForm();
		Global.audioMgr.PlayAudio("btn", true);
	}
	
	/************************************************************
	 * 设置 接口
	************************************************************/
	public void OpenOption()
	{
		isOpen = false;
		MoveTp.method = UITweener.Method.EaseIn;
		MoveTp.PlayReverse();
		// isBlack is set before OpenForm so it is already in place when the option panel opens.
		Global.OptionFormMgr.isBlack = true;
		Global.OptionFormMgr.OpenForm();
		Global.audioMgr.PlayAudio("btn", true);
	}
	
	/************************************************************
	 * 退出 接口
	************************************************************/
	public void Quit()
	{
		Global.audioMgr.PlayAudio("btn", true);
		
		// Looks up the running activity through the UnityPlayer class and asks it to exit; a null
		// activity only logs an error.
		m_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		m_curActivity = m_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");	
		if(null == m_curActivity ){
			Debug.LogError("获得不到JAVA对象");
			return;
		}
		
		m_curActivity.Call("exitGame");
	}
	
	/************************************************************
	 * 其他 接口
	************************************************************/
	public void More()
	{
		Global.audioMgr.PlayAudio("btn", true);
		
		m_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		m_curActivity = m_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");	
		if(null == m_curActivity ){
			Debug.LogError("获得不到JAVA对象");
			return;
		}
		
		m_curActivity.Call("moreGame");
		
	}
	
	/// <summary>
	/// Plays the click sound and does nothing else.
	/// </summary>
	public void OnClickShare()
	{
		Global.audioMgr.PlayAudio("btn", true);
	}
	public void OnClickRank()
	{
		Global.audioMgr.PlayAudio("btn", true);
	}
	public void OnClickAndroidShareBtn()
	{
		Global.audioMgr.PlayAudio("btn", true);
		// Exact scale checks: 0 means collapsed and starts growing, and 0.33 means fully open and
		// starts shrinking. A bar mid-animation matches neither, so clicks during it are ignored.
		if (AndroidBar.transform.localScale.y == 0)
		{
			InvokeRepeating("StretchBar",0.01f,0.01f);
		}
		else if(AndroidBar.transform.localScale.y == 0.33f)
		{
			InvokeRepeating("ShortenBar",0.01f,0.01f);
		}
		
	}
	
	void Update ()
	{
	}
	
	private void StretchBar()
	{
		// Each 0.01 s tick adds 0.2, so from 0 the second tick reaches 0.4, is clamped to 0.33,
		// and the timer stops.
		AndroidBar.transform.localScale += new Vector3(0,0.2f,0);
		//拉到0.33为止
		if (AndroidBar.transform.localScale.y >= 0.33f)
		{
			AndroidBar.transform.localScale = new Vector3(AndroidBar.transform.localScale.x,0.33f,AndroidBar.transform.localScale.z);
			CancelInvoke("StretchBar");
		}
	}
	private void ShortenBar()
	{
		// This mirrors StretchBar: 0.33 drops to 0.13, then below 0, where it is clamped to 0 and
		// the timer cancelled.
		AndroidBar.transform.localScale += new Vector3(0,-0.2f,0);
		//缩到0为止
		if (AndroidBar.transform.localScale.y <= 0)
		{
			AndroidBar.transform.localScale = new Vector3(AndroidBar.transform.localScale.x,0,AndroidBar.transform.localScale.z);
			CancelInvoke("ShortenBar");
		}
	}
	
	void OnClickGameCenter()
	{
		IOSGameCenter.ShowGameCenter();
	}
	
	void OnClickWeixin()
	{
		isOpen = false;
		MoveTp.method = UITweener.Method.EaseIn;
		MoveTp.PlayReverse();
		
		m_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		m_curActivity = m_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");	
		if(null == m_curActivity ){
			Debug.LogError("获得不到JAVA对象");
			return;
		}
		
		// MaxLevelPass reads 0 when unset, which selects the fixed invitation text; otherwise the
		// level number is inserted into the message.
		int iMaxLevelPass = PlayerPrefs.GetInt("MaxLevelPass");
		string shareText = string.Empty;
		if(iMaxLevelPass == 0)
		{
			shareText = "加入《盜寶記》的神奇世界，讓我們穿過驚險的路線，繞過敏捷的敵人，一起成爲真正的潛行者吧！";
		}
		else
		{
			shareText = "我已經順利闖過第" + iMaxLevelPass + "關啦;超炫酷的《盜寶記》闖關大賽;你敢來挑戰嗎？";
		}
		m_curActivity.Call("ShareSdkWeixin",shareText);		
	}
	
	/// <summary>
	/// Picks the same share text as OnClickWeixin but leaves the button group as it is and calls a
	/// different activity method.
	/// </summary>
	void OnClickSina()
	{
		m_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		m_curActivity = m_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");	
		if(null == m_curActivity ){
			Debug.LogError("获得不到JAVA对象");
			return;
		}
		
		
		int iMaxLevelPass = PlayerPrefs.GetInt("MaxLevelPass");
		string shareText = string.Empty;
		if(iMaxLevelPass == 0)
		{
			shareText = "加入《盜寶記》的神奇世界，讓我們穿過驚險的路線，繞過敏捷的敵人，一起成爲真正的潛行者吧！";
		}
		else
		{
			shareText = "我已經順利闖過第" + iMaxLevelPass + "關啦;超炫酷的《盜寶記》闖關大賽;你敢來挑戰嗎？";
		}
		m_curActivity.Call("ShareSdkSina",shareText);
	}

}
