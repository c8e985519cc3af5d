/*
 * Connects in-app purchases to the Android activity. OnEnable asks Java to start initialization,
 * and Java answers through JavaCallAndriodInit with a channel name, which selects the EImsi
 * channel and builds the product list. BuyProduct sends an ID to Java, records a BuyProductInfo
 * and sets a wait flag that blocks further purchases. AndroidBuyResult clears the flag and reports
 * through the static delegates. m_InitSetp moves from -1 to 100 once setup succeeds, and product
 * lookups return null before that.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 
/// 
/// 商店管理器，通过安卓原生接口进行购买
/// 作用是初始化，进行购买接口，两个回调
/// 
/// 
/// </summary>
public class StoreManager : MonoBehaviour
{
	/// <summary>
	/// 产品列表，通过Andriod脚本初始化
	/// </summary>
	private List<Product> m_Products;
	
	/// <summary>
	/// 判断是否已经初始化
	/// </summary>
	private int m_InitSetp = -1;
	/// <summary>
	/// 购买成功，失败的回调，安卓的依据request进行回调
	/// </summary>
	public static BuySuccessNotfie BuySuccess;
	public static BuyFailedNotife BuyFailed;
	public static StoremanagerInitFinish InitFinish;
	
	private bool m_IsWait = false;//是否正在等待购买
	
	
	private string[] m_ProductIDs = new string[9]{"DBJ_648","DBJ_1318","DBJ_1998","DBJ_3398","DBJ_7688","DBJ_14688","DBJ_LB1","DBJ_LB2","DBJ_LB3"};
	
	/// <summary>
	/// 等待的纹理
	/// </summary>
	private Texture2D m_StoreWait;
	private float m_StoreWaitSize = -1.0f;
	/// <summary>
	/// 等待界面的旋转角度
	/// </summary>
	private float m_WaitAngle = 0.0f;
	
	/// <summary>
	/// 当前正在处理的购买产品的数据
	/// </summary>
	private BuyProductInfo m_CurBuyProduct;
	private System.DateTime StartCheckTime = new System.DateTime(2015, 4, 12);
	/// <summary>
	/// 购买日志，调试用
	/// </summary>
	private string logstring = string.Empty;
	private AndroidJavaClass m_unityPlayer; 
	private AndroidJavaObject m_curActivity;
	/// <summary>
	/// 通道,如果值为NA,查询通道出错
	/// </summary>
	public static string m_Channel = "N/A";
	void OnEnable()
	{
		// Unity's UnityPlayer class exposes the running activity, which receives the UnitCallInit
		// and BuyProduct calls.
		m_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		m_curActivity = m_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		if (m_curActivity == null)
		{
			Debug.LogError("获得不到JAVA对象");
			return ;
		}
		// Initialization is requested only while m_InitSetp is still -1, so re-enabling after
		// success does not start it again.
		if (m_InitSetp == -1)
		{
			
			m_curActivity.Call("UnitCallInit");
		}
	}
	/// <summary>
	/// 此函数用于JAVA回调初始化
	/// </summary>
	/// <param name="Channle"></param>
	private void JavaCallAndriodInit(string Channle)
	{
		// Rejects a second initialization, a null channel, or the N/A marker that means the
		// channel query failed.
		if (m_InitSetp != -1 || Channle == null || Channle.Equals("N/A") == true)
		{
			Debug.LogError("初始化调用错误:"+Channle);
			return ;
		}
		EImsi sim = EImsi.None;
		// An unknown channel name logs an error and returns, leaving the store uninitialized and
		// m_Channel at N/A.
		switch(Channle)
		{
		case "联通沃":
		{
			sim = EImsi.ChianUni;
			break;
		}
		case "移动MM":
		{
			sim = EImsi.ChinaMobileMM;
			break;
		}
		case "电信":
		{
			sim = EImsi.Telecom;
			break;
		}
		case "移动基地":
		{
			sim = EImsi.ChinaMobile;
			break;
		}
		case "欢乐沃":
		{
			sim = EImsi.HappyWo;
			break;
		}
		case "谷歌商店":
		{
			sim = EImsi.Googleplay;
			break;
		}
		default:
		{
			Debug.LogError("初始化调用错误:"+Channle);
			return ;
		}
		}
		
		m_Channel = Channle;
		
		// Errors from analytics startup are caught and ignored, so they cannot block the product
		// setup below.
		try
		{
			TalkingDataManager.AndroidStar();
		}
		catch
		{
		}
		
		// 100 is the only value IsInit treats as ready.
		m_InitSetp = 100;
		// A fresh list is made here, so InitProductList always appends to an empty list.
		m_Products = new List<Product>(8);
		AndroidProductInfo.InitProductList(ref m_Products,sim);
	}
	void OnDisable()
	{
	}
	/// <summary>
	/// 是否已经初始化完成
	/// </summary>
	/// <returns></returns>
	public bool IsInit()
	{
		return m_InitSetp == 100;
	}
	/// <summary>
	/// 是否可以开始购买
	/// </summary>
	/// <returns></returns>
	public bool IsCanPay()
	{
		bool state = false;
		return state && !m_IsWait;
	}
	
	/// <summary>
	/// 初始化函数，通知初始化状态
	/// </summary>
	/// <param name="IDlist"></param>
	public void Init(string[] IDlist = null)
	{
		if (InitFinish != null)
		{
			// Only reports the current step, -1 or 100, to listeners; it does not start
			// initialization.
			InitFinish(m_InitSetp);
		}
	}

	public List<Product> GetProductsList()
	{
		return m_Products;
	}
	
	public float GetPriceByID(string ID)
	{
		Product P = GetProductByID(ID);
		if (P == null)
		{
			return -1;
		}
		// Parses the Price string, so "18" gives 18. Unknown IDs, or a store that is not
		// initialized, give -1.
		return System.Convert.ToSingle(P.Price);
	}
	
	public Product GetProductByID(string ID)
	{
		if (IsInit() == false || m_Products == null || m_Products.Count  < 1)
		{
			return null;
		}
		for (int i = 0; i < m_Products.Count; i++)
		{
			// Returns the first product whose ID compares equal to the requested one.
			if (m_Products[i].ID.CompareTo(ID) == 0)
			{
				return m_Products[i];
			}
		}
		return null;
	}
	/// <summary>
	/// 本方法只有安卓会调用，会调MM的方法
	/// </summary>
	/// <param name="ID"></param>
	/// <param name="Count"></param>
	public void BuyProduct(string ID, int Count)
	{
		// Only one purchase may be in progress; extra calls are ignored until AndroidBuyResult
		// clears m_IsWait.
		if (m_IsWait == true)
		{
			return ;
		}
		if (m_curActivity == null)
		{
			Debug.LogError("获得不到JAVA对象");
			return ;
		}
		m_curActivity.Call("BuyProduct", ID);
		// The transaction ID joins the device ID, a random number from 0 to 999998 and the current
		// millisecond. For example, device "abc", 42 and 7 give "abc427".
		m_CurBuyProduct = new BuyProductInfo(GetProductByID(ID), 1,(TalkingDataGA.GetDeviceId()+Random.Range(0,999999).ToString()+System.DateTime.Now.Millisecond.ToString()));
		// Reads the product's name, price, currency and coin amount, so the ID must match an entry
		// in the current list.
		TalkingDataManager.PayRequest(m_CurBuyProduct.transactionIdentifier, m_CurBuyProduct.ProductInfo.Name, m_CurBuyProduct.ProductInfo.Price_float, m_CurBuyProduct.ProductInfo.CurrencyCode, m_CurBuyProduct.ProductInfo.VitaulMoney, m_Channel);
		m_IsWait = true;
	}
	/// <summary>
	/// 安卓对象回调接口
	/// </summary>
	/// <param name="Result"></param>
	public void AndroidBuyResult(string Result)
	{
		// A result that arrives with no pending purchase is logged and dropped.
		if ( m_CurBuyProduct == null || m_IsWait == false)
		{
			Debug.LogError("错误返回，不存在购买等待");
			return ;
		}
		// "1" is success. "2", "3" and any other value go to BuyFailed, with the result parsed as
		// an integer failure code.
		switch(Result)
		{
		case "1":
		{
			BuySuccess(m_CurBuyProduct.ProductInfo.ID, m_CurBuyProduct.Count);
			TalkingDataManager.PaySuccess(m_CurBuyProduct.transactionIdentifier);
			break;
		}
		case "2":
		{
			BuyFailed(m_CurBuyProduct.ProductInfo.ID, m_CurBuyProduct.Count, System.Convert.ToInt32(Result));
			break;
		}
		case "3":
		{
			BuyFailed(m_CurBuyProduct.ProductInfo.ID, m_CurBuyProduct.Count, System.Convert.ToInt32(Result));
			break;
		}
		default:
		{
			BuyFailed(m_CurBuyProduct.ProductInfo.ID, m_CurBuyProduct.Count, System.Convert.ToInt32(Result));
			Debug.LogError("错误的返回结果");
			break;
		}
		}
		
		// Clearing both fields lets the next BuyProduct call go through.
		m_CurBuyProduct = null;
		m_IsWait = false;
	}
	
	/// <summary>
	/// OK and NOTOK only append to logstring; aOnGUI subscribes them.
	/// </summary>
	private void OK(string ID, int Count)
	{
		logstring += "成功购买物品:" + ID + Count.ToString() + "个\n";
	}
	private void NOTOK(string ID, int Count,int FailedType)
	{
		logstring += "购买物品:" + ID + Count.ToString() + "个-失败，原因:" + FailedType.ToString() +"\n";
	}
	
	/// <summary>
	/// IOS GameCenter 测试专用
	/// </summary>
	void aOnGUI()
	{
		// Handlers are added only when none are subscribed, so the test logging is not added on
		// top of existing handlers.
		if (StoreManager.BuySuccess == null)
		{
		  BuySuccess += OK;
		}
		if (StoreManager.BuyFailed == null)
		{
		    BuyFailed += NOTOK;
		}
		// The test buttons fill the right half of the screen.
		GUILayout.BeginArea(new Rect(Screen.width/2,0,Screen.width/2,Screen.height));
		if (GUILayout.Button("随机过关分数"))
		{
			IOSGameCenter.SetPassScore(Random.Range(0,300000));
		}
		if (GUILayout.Button("设置NPC成就"))
		{
			IOSGameCenter.SetPassNPC(100);
		}
		if (GUILayout.Button("设置星星成就"))
		{
			IOSGameCenter.SetHaveStar(70);
		}
		if (GUILayout.Button("设置物品成就"))
		{
			IOSGameCenter.UseItme(50);
		}
		if (GUILayout.Button("设置宝物成就"))
		{
			IOSGameCenter.SetHaveTreasure(60);
		}
		if (GUILayout.Button("显示成就页面"))
		{
			IOSGameCenter.ShowGameCenterAchievements();
		}
		if (GUILayout.Button("显示排行榜"))
		{
			IOSGameCenter.ShowGameCenter();
		}
		GUILayout.EndArea();
	}
}
