/*
 * Pop-up dialog with two modes: a text message with one or two buttons, or a goods list of up to
 * four icons with names and one button. Both Init overloads fill the content, scale the panel from
 * 0.1 to full size over 0.4s, and then start a squash-and-stretch chain through TweenSize,
 * TweenSize2 and TweenSize3. Button clicks close the dialog through TipsFormManager and forward
 * the stored method name to the receiver object by SendMessage.
 */
using UnityEngine;
/// <summary>
/// 提示界面
/// </summary>
public class TipsForm : MonoBehaviour
{


    public TweenScale formObj;
    public TweenScale TwSize;


    public GameObject singleBtn;            
    public GameObject doubleBtn;            
    public UILabel label;                   
                         
    /// <summary>
    /// Two OK labels, one per button layout, so the same text shows whether the single or the
    /// double layout is active.
    /// </summary>
    public UILabel[] BtnOk;
    public UILabel BtnNo;

    public GameObject mObject1;
    public GameObject mObject2;

    public UISprite[] spGoods;              
    public UILabel[] stName;                
    public GameObject[] goodsItem;

    private GameObject messageObj;
    /// <summary>
    /// Method names sent to messageObj on OK and on cancel; an empty string means no message is
    /// sent.
    /// </summary>
    private string strOk = string.Empty;
    private string strNo = string.Empty;

    /// <summary>
    /// 初始化界面,并播放动画
    /// </summary>
    /// <param name="text">显示文字</param>
    /// <param name="isDoubleBtn">true 是双按钮 false 是单按钮</param>
    public void Init(GameObject receiver, string text, bool isDoubleBtn,  string btnOk, string btnOkMsg, string btnNo, string btnNoMsg)
    {
        mObject1.SetActive(true);
        mObject2.SetActive(false);
        formObj.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        BtnOk[0].text = btnOk;
        BtnOk[1].text = btnOk;
        BtnNo.text = btnNo;
        strOk = btnOkMsg;
        strNo = btnNoMsg;

        label.text = text;
        messageObj = receiver;
        // Exactly one button layout is active, chosen by isDoubleBtn.
        singleBtn.SetActive(!isDoubleBtn);
        doubleBtn.SetActive( isDoubleBtn );

        formObj = UITweener.Begin<TweenScale>(formObj.gameObject, 0.4f);
        formObj.from = new Vector3(0.1f, 0.1f, 1f);
        formObj.to = new Vector3(1f, 1f, 1f);
        formObj.ignoreStop = true;
        // ignoreTimeScale lets the pop-up animate even while the game's time scale is zero.
        formObj.ignoreTimeScale = true;
        formObj.eventReceiver = this.gameObject;
        // The chain continues by method name, so TweenSize must keep this name.
        formObj.callWhenFinished = "TweenSize";
        formObj.Play();
    }

    /// <summary>
    /// 初始化界面,并播放动画
    /// </summary>
    /// <param name="spName">道具图标名</param>
    /// <param name="name">道具名称</param>
    public void Init(GameObject receiver, string[] spName, string[] name, string yesName)
    {
        messageObj = receiver;
        strOk = yesName;

        mObject1.SetActive(false);
        mObject2.SetActive(true);
        singleBtn.SetActive(true);
        doubleBtn.SetActive(false);
        formObj.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        // With one or two goods the list is lowered by 20 units; with three or four it sits at the
        // origin.
        if (spName.Length <= 2)
        {
            mObject2.transform.localPosition = new Vector2(0f, -20f);
        }
        else 
        {
            mObject2.transform.localPosition = Vector2.zero;
        }
        // Only four slots exist, so goods after the fourth are not shown. For three goods, slots 0
        // to 2 are filled and slot 3 is hidden. name must have at least as many entries as spName.
        for (int i = 0; i < 4; i++)
        {
            goodsItem[i].SetActive(spName.Length > i ? true : false);
            if (i >= spName.Length)
            {
                continue;
            }
            stName[i].text = name[i];
            spGoods[i].spriteName = spName[i];
        }

        formObj = UITweener.Begin<TweenScale>(formObj.gameObject, 0.4f);
        formObj.from = new Vector3(0.1f, 0.1f, 1f);
        formObj.to = new Vector3(1f, 1f, 1f);
        formObj.ignoreStop = true;
        formObj.ignoreTimeScale = true;
        formObj.eventReceiver = this.gameObject;
        formObj.callWhenFinished = "TweenSize";
        formObj.Play();
    }


    /// <summary>
    /// 弹出动画1
    /// </summary>
    private void TweenSize()
    {
        // Squash, then stretch, then settle: scale goes 1 to (1.2, 0.8), then to (0.8, 1.2), then
        // back to 1, over 0.18s, 0.36s and 0.18s.
        TwSize = UITweener.Begin<TweenScale>(TwSize.gameObject, 0.18f);
        TwSize.from = new Vector3(1f, 1f, 1f);
        TwSize.to = new Vector3(1.2f, 0.8f, 1f);
        TwSize.eventReceiver = this.gameObject;
        TwSize.ignoreStop = true;
        TwSize.ignoreTimeScale = true;
        TwSize.callWhenFinished = "TweenSize2";
        TwSize.method = UITweener.Method.EaseIn;
        TwSize.Play();
    }

    /// <summary>
    /// 弹出动画2
    /// </summary>
    private void TweenSize2()
    {
        TwSize = UITweener.Begin<TweenScale>(TwSize.gameObject, 0.36f);
        TwSize.from = new Vector3(1.2f, 0.8f, 1f);
        TwSize.to = new Vector3(0.8f, 1.2f, 1f);
        TwSize.eventReceiver = this.gameObject;
        TwSize.ignoreStop = true;
        TwSize.ignoreTimeScale = true;
        TwSize.callWhenFinished = "TweenSize3";
        TwSize.method = UITweener.Method.EaseOut;
        TwSize.Play();
    }

    /// <summary>
    /// 弹出动画3
    /// </summary>
    private void TweenSize3()
    {
        // Last step: it sets no callWhenFinished, so the chain ends here at scale 1.
        TwSize = UITweener.Begin<TweenScale>(TwSize.gameObject, 0.18f);
        TwSize.from = new Vector3(0.8f, 1.2f, 1f);
        TwSize.to = new Vector3(1f, 1f, 1f);
        TwSize.ignoreStop = true;
        TwSize.ignoreTimeScale = true;
        TwSize.method = UITweener.Method.EaseIn;
        TwSize.Play();
    }

    /// <summary>
    /// 弹出动画结束
    /// </summary>
    private void TweenOver()
    {
        TwSize.enabled = false;
        TwSize.transform.localScale = new Vector3(1f, 1f, 1f);
    }


    #region 按钮点击系统
    /// <summary>
    /// 点击“确定”按钮
    /// </summary>
    private void OnClickOK()
    {
     
        Global.audioMgr.PlayAudio("btn", true, false);
        // The dialog is closed before the receiver gets its message, so a handler that opens a new
        // dialog is not closed by this click.
        Global.TipsFormMgr.CloseForm();

        if (messageObj != null && strOk != string.Empty)
        {
            messageObj.SendMessage(strOk);
        }

    }

    /// <summary>
    /// 点击“取消”按钮
    /// </summary>
    private void OnClickNo()
    {

        Global.audioMgr.PlayAudio("btn", true, false);
        Global.TipsFormMgr.CloseForm();

        if (messageObj != null && strNo != string.Empty)
        {
            messageObj.SendMessage(strNo);
        }

    }
    #endregion
}
