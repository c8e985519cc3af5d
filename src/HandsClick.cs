/*
 * Shows a guide pointer, either a hand that pulses in scale or an arrow that bobs up and down.
 * Each loops through its own tween callbacks until Close disables it.
 */
using UnityEngine;

public class HandsClick : MonoBehaviour {
	public TweenScale tweenScale;
	public TweenPosition tweenPos;
	Vector3[] vecPos = new Vector3[2];
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    /// <summary>
    /// isHand picks the pulsing hand; false picks the arrow, which bobs between 22 and 42 units
    /// above its current local position.
    /// </summary>
    public void Init(bool isHand = true)  {
		gameObject.SetActive (true);
		tweenScale.gameObject.SetActive((isHand));
		tweenPos.gameObject.SetActive((!isHand));
		if(!isHand){
			vecPos[0] = tweenPos.transform.localPosition + new Vector3(0f,22f,0f);
			vecPos[1] = tweenPos.transform.localPosition + new Vector3(0f,42f,0f);
			SignPos();
		}else{
			HandScale();
		}
	}
	/// <summary>
	/// Scales from 1 to 0.8 over 0.6 s; HandOver brings it back over 0.6 s, then HandOverRe waits
	/// 0.2 s before the next pulse.
	/// </summary>
	void HandScale(){
		tweenScale = UITweener.Begin<TweenScale>(tweenScale.gameObject,0.6f);
		tweenScale.eventReceiver = gameObject;
		tweenScale.callWhenFinished = "HandOver";
		tweenScale.method = UITweener.Method.EaseIn;
		tweenScale.ignoreStop = true;
		tweenScale.from = new Vector3(1,1,1);
		tweenScale.to = new Vector3(0.8f,0.8f,1);
        tweenScale.Play();
    }
	
	void HandOver(){
        tweenScale = UITweener.Begin<TweenScale>(tweenScale.gameObject, 0.6f);
        tweenScale.eventReceiver = gameObject;
		tweenScale.callWhenFinished = "HandOverRe";
		tweenScale.method = UITweener.Method.EaseOut;
		tweenScale.from = new Vector3(0.8f,0.8f,1);
		tweenScale.to = new Vector3(1,1,1);
		tweenScale.ignoreStop = true;
        tweenScale.Play();
	}
	void HandOverRe(){
		Invoke("HandScale",0.2f);
	}

	/// <summary>
	/// Begin is used only to reach each tweener so it can be disabled, which stops both loops.
	/// </summary>
	public void  Close()  {
		gameObject.SetActive (false);
		tweenScale = UITweener.Begin<TweenScale>(tweenScale.gameObject,0.6f);
		tweenScale.enabled = false;
		tweenPos = UITweener.Begin<TweenPosition>(tweenPos.gameObject,0.7f);
		tweenPos.enabled = false;
	}

	/**
	 * 
	 * 指示箭头动画
	 */
	void SignPos(){
		// Moves the arrow down from vecPos[1] to vecPos[0]; JianTou02 moves it back up and calls
		// this again, for a 1.4 s cycle.
		tweenPos = UITweener.Begin<TweenPosition>(tweenPos.gameObject,0.7f);
		
		tweenPos.from = vecPos[1];
		tweenPos.to = vecPos[0];
		tweenPos.callWhenFinished = "JianTou02";
		tweenPos.eventReceiver = gameObject;
		tweenPos.ignoreStop = true;
		tweenPos.method = UITweener.Method.EaseInOut;
		tweenPos.duration = 0.7f;
	}
	void JianTou02(){
		tweenPos = UITweener.Begin<TweenPosition>(tweenPos.gameObject,0.7f);
		
		tweenPos.from = vecPos[0];
		tweenPos.to = vecPos[1];
		tweenPos.callWhenFinished = "SignPos";
		tweenPos.eventReceiver = gameObject;
		tweenPos.ignoreStop = true;
		tweenPos.method = UITweener.Method.EaseInOut;
		tweenPos.duration = 0.7f;
	}
}
