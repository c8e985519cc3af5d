/*
 * Holds three small static helpers. The first is a GameCenter facade whose calls only set a
 * one-time login flag. The second runs GET or POST requests through Unity's WWW inside a coroutine
 * and passes the response text, or null on error, to a callback. The third is an MD5 helper that
 * appends a fixed key before hashing and shares one lazily created hash provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// IOSGameCenter比较特殊所以单独作为一个类
/// </summary>
public class IOSGameCenter
{
	/// <summary>
	/// 如果是在第一次使用才会调用登陆，否则不会调用到登陆
	/// </summary>
	private static bool IsInit = false;
	#region ienterface
    /// <summary>
    /// Only sets IsInit on the first call; every later call does nothing.
    /// </summary>
    public static void AuthenticateLocalPlayer()
    {
        if (!IsInit)
        {
            IsInit = true;
        }
    }
    
    /// <summary>
    /// Score is not used; the call only triggers AuthenticateLocalPlayer, as do the other setters
    /// and both Show methods.
    /// </summary>
    public static void SetPassScore(int Score)
    {
        AuthenticateLocalPlayer();
    }
    
    public static void SetPassNPC(int PassNPCCount)
    {
        AuthenticateLocalPlayer();
    }
    
    /// <summary>
    /// Unlike the other setters, this one does not call AuthenticateLocalPlayer.
    /// </summary>
    public static void UseItme(int ItmeCount)
    {
    }
    
    public static void SetHaveStar(int HaveStars)
    {
        AuthenticateLocalPlayer();
    }
    
    public static void SetHaveTreasure(int Treasures)
    {
        AuthenticateLocalPlayer();
    }
    
    /// <summary>
    /// 显示成就界面
    /// </summary>
    public static void ShowGameCenterAchievements()
    {
        AuthenticateLocalPlayer();
    }
    
    /// <summary>
    /// 显示排行榜界面
    /// </summary>
    public static void ShowGameCenter()
    {
        AuthenticateLocalPlayer();
    }
	#endregion
}

/// <summary>
/// 网络请求类
/// </summary>
public class HttpRequest
{	/// <summary>
	/// Post网络请求
	/// </summary>
	/// <param name="Mono"></param>
	/// <param name="Callback"></param>
	/// <param name="Url"></param>
	/// <param name="Parameters"></param>
	/// <returns></returns>
    public static IEnumerator PostRequest(MonoBehaviour Mono, HttpCallback Callback, string Url, params string[] Parameters)
    {
		// With a null MonoBehaviour nothing is started and the callback is never called.
		if (Mono != null)
		{
			// Yielding the nested coroutine makes this enumerator finish only after the request
			// and its callback have run.
			yield return Mono.StartCoroutine(m_HttpRequest(RequestType.Post, Callback, Url, Parameters));
		}
	}
	
	/// <summary>
	/// GET网络请求
	/// </summary>
	/// <param name="Mono"></param>
	/// <param name="Callback"></param>
	/// <param name="Url"></param>
	/// <param name="Parameters"></param>
	/// <returns></returns>
    public static IEnumerator GetRequest(MonoBehaviour Mono, HttpCallback Callback, string Url, params string[] Parameters)
	{
		if (Mono != null)
		{
			yield return Mono.StartCoroutine(m_HttpRequest(RequestType.Get, Callback, Url, Parameters));
		}
    }
	/// <summary>
	/// 底层网络请求
	/// </summary>
	/// <param name="Type"></param>
	/// <param name="Callback"></param>
	/// <param name="Url"></param>
	/// <param name="Parameters"></param>
	/// <returns></returns>


	private static IEnumerator m_HttpRequest(RequestType Type, HttpCallback Callback, string Url, params string[] Parameters)
    {
		WWW Request = null;
		switch (Type)
		{
			case RequestType.Get:
				
				// GET parameters are joined onto the URL as they are, with no separator or
				// encoding. For example, Url "base" with "?id=" and "5" becomes "base?id=5".
				if (Parameters != null)
				{
					StringBuilder UrlBuilder = new StringBuilder(Url);
					for(int i = 0; i < Parameters.Length; i++)
					{
						UrlBuilder.Append(Parameters[i]);
					}
					Url = UrlBuilder.ToString();
				}
				Request = new WWW(Url);
				break;
			case RequestType.Post:
				WWWForm PostInfo = new WWWForm();
				if (Parameters != null)
				{
					// POST parameters are read as name/value pairs, so their count must be even.
					// For example, ("uid","7","sign","ab") makes two form fields.
					for (int i = 0; i < Parameters.Length; i+=2)
					{
						PostInfo.AddField(Parameters[i], Parameters[i+1]);
					}
				}
				Request = new WWW(Url, PostInfo);
				break;
			default:
				break;
		}
		// Yielding a WWW suspends the coroutine until the download finishes.
		yield return Request;
        Debug.Log(Request.text);
        if (Callback != null)
        {
            // A request error reaches the callback as null, so callbacks must treat null as a
            // failure rather than as empty text.
            if (Request != null && Request.error == null)
            {
                Callback(Request.text);
            }
            else
            {
                Callback(null);
            }
        }
	}
}

/// <summary>
/// MD5加密类
/// </summary>
public class MD5
{
	/// <summary>
	/// Created on the first hash and reused for every later call.
	/// </summary>
	private static MD5CryptoServiceProvider MD5CSP = null; //微软提供的md5算法
	private static readonly string MD5Key = "MD5_KEY_PLACEHOLDER"; //md5秘钥
	/// <summary>
	/// 检查MD5
	/// </summary>
	/// <param name="CheckStr"></param>
	/// <param name="MD5Str"></param>
	/// <returns></returns>
	public static bool CheckMD5(string CheckStr, string MD5Str)
	{
		// BuildMD5String always returns lowercase hex, so the expected hash is lowercased before
		// comparing. MD5Str must not be null.
		if (!BuildMD5String(CheckStr).Equals(MD5Str.ToLower()))
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// 构建2进制加密
	/// </summary>
	/// <param name="BuildStr"></param>
	/// <returns></returns>
	public static string BuildMD5String(string BuildStr)
	{
		if (MD5CSP == null)
		{
			MD5CSP = new MD5CryptoServiceProvider();
		}
		string ComputerStr = null;
		// The fixed key is appended before hashing, so a digest only matches one computed with the
		// same key.
		string InputStr = BuildStr + MD5Key;
		// Trim runs on the joined string, so leading whitespace in BuildStr is dropped before
		// hashing, while trailing whitespace before the key is kept.
		byte[] ContentByte = Encoding.UTF8.GetBytes(InputStr.Trim());
		// BitConverter gives uppercase hex pairs joined by hyphens; removing the hyphens and
		// lowercasing gives a 32-character digest.
		ComputerStr = BitConverter.ToString(MD5CSP.ComputeHash(ContentByte)).Replace("-", string.Empty);
		return ComputerStr.ToLower();
	}
}
