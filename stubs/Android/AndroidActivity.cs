// Stand-in for the game's Android activity (UnityPlayer.currentActivity) with its billing, share and "more games" services.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Answers the activity methods the game calls, as the Java side does: by a message to the camera
/// object, which carries Main and StoreManager, arriving on a later frame as UnitySendMessage does.
/// </summary>
public class AndroidActivity : AndroidJavaObject
{
    /// <summary>
    /// Object the Java side sends its answers to
    /// </summary>
    public const string Receiver = "Main Camera";
    /// <summary>
    /// Channel the activity reports; StoreManager.JavaCallAndriodInit maps it to EImsi.Googleplay
    /// </summary>
    public const string Channel = "谷歌商店";
    /// <summary>
    /// Billing answer for a purchase that was not paid (StoreManager.AndroidBuyResult: "1" is paid)
    /// </summary>
    public const string Unpaid = "2";

    public static readonly AndroidActivity current = new AndroidActivity();

    /// <summary>
    /// Answer to the next BuyProduct, used once; null answers Unpaid. Only a test sets it.
    /// </summary>
    public static string NextBuyResult;
    /// <summary>
    /// Every call the game made, as "Name(arg, ...)"
    /// </summary>
    public static List<string> Calls = new List<string>();

    public override void Call(string methodName, params object[] args)
    {
        Calls.Add(methodName + "(" + string.Join(", ", args) + ")");
        Debug.Log("Android activity: " + Calls[Calls.Count - 1]);
        switch (methodName)
        {
        case "UnitCallInit":
            AndroidMessageQueue.Post("JavaCallAndriodInit", Channel);
            break;
        case "BuyProduct":
            string result = NextBuyResult ?? Unpaid;
            NextBuyResult = null;
            AndroidMessageQueue.Post("AndroidBuyResult", result);
            break;
        case "ShareSdkWeixin":
        case "ShareSdkSina":
            AndroidMessageQueue.Post("DealShareSDKCallBack", null);
            break;
        case "exitGame":
            Application.Quit();
            break;
        case "moreGame":
            // Opens the maker's store page: only recorded here
            break;
        default:
            Debug.LogError("Android activity: no method " + methodName);
            break;
        }
    }
}

/// <summary>
/// Holds the activity's answers and sends them to AndroidActivity.Receiver on the first frame
/// after the call. The queue lives on its own scene object, so clearing the scene drops what is pending.
/// </summary>
public class AndroidMessageQueue : MonoBehaviour
{
    private List<string[]> m_Pending = new List<string[]>();
    private List<int> m_Frames = new List<int>();

    public static void Post(string methodName, string arg)
    {
        GameObject go = GameObject.Find("AndroidMessageQueue");
        AndroidMessageQueue queue = go != null ? go.GetComponent<AndroidMessageQueue>() : new GameObject("AndroidMessageQueue").AddComponent<AndroidMessageQueue>();
        queue.m_Pending.Add(new string[] { methodName, arg });
        queue.m_Frames.Add(Time.frameCount);
    }

    void Update()
    {
        while (m_Pending.Count > 0 && m_Frames[0] < Time.frameCount)
        {
            string[] msg = m_Pending[0];
            m_Pending.RemoveAt(0);
            m_Frames.RemoveAt(0);
            GameObject target = GameObject.Find(AndroidActivity.Receiver);
            if (target == null)
            {
                Debug.LogError("UnitySendMessage: object " + AndroidActivity.Receiver + " not found");
            }
            else if (msg[1] == null)
            {
                target.SendMessage(msg[0]);
            }
            else
            {
                target.SendMessage(msg[0], msg[1]);
            }
        }
    }
}
