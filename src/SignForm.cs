/*
 * Drives the daily sign-in panel. After a short delay it checks connectivity, then queries a web
 * service for the reward list and for today's sign-in status, and claims the reward when the
 * player clicks. Replies are plain digit strings read at fixed positions, checked by
 * CheckAllCharIsNumbers and stripped of leading zeros by convert. Any failed or malformed reply
 * opens a tips dialog instead. A claimed amount is held in GetCoin and credited only when the
 * player confirms through OnClickYes.
 */
using UnityEngine;
using System.Collections;


public class SignForm : MonoBehaviour
{
	/// <summary>
	/// 背景图片流光
	/// </summary>
	public UISprite SignEffect;
	
	/// <summary>
	/// 领取
	/// </summary>
	public UISprite GetSign;
	
	/// <summary>
	/// 文字数字
	/// </summary>
	public UILabel[] NumArray;
	
	/// <summary>
	/// 显示小球文字列表
	/// </summary>
	public UISprite[] LabelArray;
	
	/// <summary>
	/// 小球
	/// </summary>
	public UISprite[] SmallBallArray;
	
	/// <summary>
	/// 大球
	/// </summary>
	public UISprite[] BigBallArray;

	/// <summary>
	/// Coin amount parsed from the last claim reply. It stays 0 until GetSignGift parses one, and
	/// OnClickYes credits whatever it holds.
	/// </summary>
	private int GetCoin;

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		// Invoke finds init by name and runs it 0.35 s later, so renaming init breaks this without
		// a compile error.
		Invoke("init",0.35f);
	}
	
	/// <summary>
	/// 初始化
	/// </summary>
	private void init()
	{
		// With no network the balls are not reset and no request is made; the tip names
		// OnClickWebyes, which only closes the panel.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips1,false,CConstString.Shop_Ensure,"OnClickWebyes","取消","OnClickNo");
		}
		else
		{
			// Each of LabelArray, SmallBallArray and BigBallArray must hold at least seven
			// entries; every day starts small and unhighlighted.
			for(int i = 0 ; i < 7 ; i++)
			{
				LabelArray[i].transform.localScale = new Vector3(1,1,1);
				SmallBallArray[i].gameObject.SetActive(true);
				BigBallArray[i].gameObject.SetActive(false);
			}
			SignEffect.gameObject.SetActive(false);
			SignEffect.spriteName = "001";
			
			StartCoroutine(GetSignGiftInfo());
			// Both requests run at the same time and either may finish first. Each opens its own
			// failure tip, so a bad connection can raise two.
			StartCoroutine(SignIn());
		}
	}

	/// <summary>
	/// Update()
	/// </summary>
	void Update()
	{
		
	}

	/// <summary>
	/// OnClickItem()
	/// </summary>
	void OnClickItem()
	{
		StartCoroutine(GetSignGift());
	}
	
	/// <summary>
	/// OnClickReturn()
	/// </summary>
	void OnClickReturn()
	{
		Global.audioMgr.PlayAudio("Close", true);
		Global.SignMgr.CloseForm();
	}

	void OnClickYes()
	{
		SignEffect.gameObject.SetActive(true);
		Global.DataMgr.IM.AddMoney(GetCoin);
		for(int i = 0 ; i < 7 ; i++)
		{
			LabelArray[i].transform.localScale = new Vector3(1,1,1);
			SmallBallArray[i].gameObject.SetActive(true);
			BigBallArray[i].gameObject.SetActive(false);
		}		
		Global.SignMgr.CloseForm();
	}
	
	void OnClickWebyes()
	{
		Global.SignMgr.CloseForm();
	}
	/*----------------------------------------------------
	 用于 获得签到礼品 信息 
	----------------------------------------------------*/
	IEnumerator GetSignGiftInfo() 
	{
		//url 
		string url = "http://game-service.example/GetSignGiftInfo.aspx";
		//发送请求 
		WWW www = new WWW(url);
		yield return www;
		
		if( www.error!=null ) 
		{
			Debug.Log("error is :" + www.error);
			Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips1,false,CConstString.Shop_Ensure,"OnClickWebyes","取消","OnClickNo");
		}
		else 
		{
			Debug.Log("request result :" + www.text);
			// A valid reply has 2 + 9 × count characters, where count is the first two digits;
			// count 07 needs 65 characters.
			if (www.text.Length > 10)
			{
				if(CheckAllCharIsNumbers(www.text))
				{
					string str_FirstTwo = www.text.Substring(0,2);
					int times = int.Parse(convert(str_FirstTwo));
					int len = 2 + (times * 9);
					if(www.text.Length == len)
					{
						for(int i = 0 ; i < NumArray.Length ; i++)
						{
							// Record i starts at 2 + 9i, and its last three digits, at 8 + 9i, are
							// the amount. Record 0's amount is at characters 8–10, the same place
							// GetSignGift reads in its 9-digit reply.
							NumArray[i].text = convert(www.text.Substring(8+(i*9),3));
						}
					}
					else
					{
						Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
					}
				}
				else
				{
					Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
				}				
			}
			else
			{
				Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
			}
			
		}
	}
	/*----------------------------------------------------
	 用于 领取 今天的 签到礼物 
	----------------------------------------------------*/
	
	IEnumerator GetSignGift() 
	{
		//DeviceID
		string id = SystemInfo.deviceUniqueIdentifier;
		//url 
		string url = "http://game-service.example/GetSignGift.aspx";
		//发送请求 
		WWW www = new WWW(url + "?DeviceID=" + id);
		yield return www;
		
		if( www.error!=null ) 
		{
			Debug.Log("error is :" + www.error);
			Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3 + www.error,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
		}
		else 
		{
			Debug.Log("request result :" + www.text);
			// A one-character reply always counts as a refusal: 0 and any other single character
			// show the same tip.
			if(www.text.Length == 1)
			{
				if( www.text == "0")
				{
					Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
				}
				else
				{
					
					Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
				}
			}
			else if(www.text.Length == 9)
			{
				if(CheckAllCharIsNumbers(www.text))
				{
					// The last three of the nine digits are the coin amount: 000001050 gives 050,
					// then 50.
					string str_num = convert(www.text.Substring(6,3));
					GetCoin = int.Parse(str_num);
					// The coins are not added here; the dialog names OnClickYes as its confirm
					// handler, and that method credits GetCoin.
					Global.TipsFormMgr.OpenForm(gameObject,string.Format(CConstString.SignTips2, int.Parse(str_num)),false,CConstString.Shop_Ensure,"OnClickYes","取消","OnClickNo");
				}
				else
				{
					Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
				}
			}
			else
			{
				Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
			}
		}
	}
	/*----------------------------------------------------
	 用于 查看 是否还能 签到领礼物	 
	----------------------------------------------------*/
	
	IEnumerator SignIn() 
	{
		//DeviceID
		string id = SystemInfo.deviceUniqueIdentifier;
		//url 
		string url = "http://game-service.example/SignIn.aspx";
		//发送请求 
		WWW www = new WWW(url + "?DeviceID=" + id);
		yield return www;
		
		if( www.error!=null ) 
		{
			Debug.Log("error is :" + www.error);
			Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3 + www.error,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
		}
		else 
		{	
			Debug.Log("request result :" + www.text);
			if(www.text.Length == 3)
			{
				if(CheckAllCharIsNumbers(www.text))
				{
					// The third digit is a status flag and the first two a day number. For
					// example, 030 highlights day 3 (index 2), while 031 shows the claim button
					// instead.
					string resault = www.text.Substring(2,1);
				
					if(resault == "0")
					{
						//enable noicon
						GetSign.gameObject.SetActive(false);
						string str_id = www.text.Substring(0,2);
						ShowBigAndEffect(str_id);
					}
					else if(resault == "1")
					{
						//enable geticon
						GetSign.gameObject.SetActive(true);
					}
					else
					{
						Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
					}	
				}
				else
				{
					Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
				}	
			}
			else
			{
				Global.TipsFormMgr.OpenForm(gameObject,CConstString.SignTips3,false,CConstString.Shop_Ensure,"yes","取消","OnClickNo");
			}
			
		}
	}
																		
	/*----------------------------------------------------
	 用于 检查是否 全是数字字符	 
	----------------------------------------------------*/
	private bool CheckAllCharIsNumbers(string text)
	{
		// Only ASCII 0–9 pass. An empty string returns true, so callers check the length
		// separately.
		for (int z = 0; z < text.Length; z++)
		{
			char c = text[z];
            if ((c < '0') || (c > '9'))
			{
				return false;
			}
		}
		return true;
	}
		/*----------------------------------------------------
	 用于 将 888 去掉 字符串前 的0 
	----------------------------------------------------*/
	private string convert(string str)
    {
        for (int i = 0; i < str.Length; i++)
        {
            char c = str[i];
            if (c != '0')
            {
                return str.Substring(i, str.Length - i);
            }
        }
        // Returns the text from the first non-zero character, so 050 gives 50; all-zero input
        // keeps a single 0, so 000 gives 0 and int.Parse still gets a digit.
        return str.Substring(str.Length - 1, 1);
    }	
	
	/*----------------------------------------------------
	 用于 显示 多少天 球 
	----------------------------------------------------*/
	
	private void ShowBigAndEffect(string id)
	{
		switch(id)
		{
			case "01":
			this.Show(0);
			break;
			case "02":
			this.Show(1);
			break;
			case "03":
			this.Show(2);
			break;
			case "04":
			this.Show(3);
			break;
			case "05":
			this.Show(4);
			break;
			case "06":
			this.Show(5);
			break;
			case "07":
			this.Show(6);
			break;	
			default:
			// Any two-digit code outside 01–07 highlights the last ball, index 6.
			this.Show(6);
			break;			
		}
	}

	private void Show(int index)
	{
		// Marks a day as signed by enlarging its label by 10% and swapping the small ball for the
		// big one; init and OnClickYes undo this.
		LabelArray[index].transform.localScale = new Vector3(1.1f,1.1f,1);
		SmallBallArray[index].gameObject.SetActive(false);
		BigBallArray[index].gameObject.SetActive(true);
	}

	/// <summary>
	/// The failure tips name this as their confirm handler; it is empty, so confirming starts
	/// nothing further here.
	/// </summary>
	void yes()
	{}
}
