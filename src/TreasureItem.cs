/*
 * Loops a pulse on a treasure marker: it scales from 1 to 0.8 over 0.6 s, back to 1, pauses 0.2 s
 * and repeats. The steps are chained through the tween callback names and Invoke, so the method
 * names must not change.
 */
using UnityEngine;

public class TreasureItem : MonoBehaviour {
	public TweenScale tweenScale;
	private bool isFirst = true;
	public GameObject click;

	public void Init(bool isHide = false)
	{
		gameObject.SetActive (true);
		// With isHide set, the object is only activated and does not pulse.
		if (!isHide) {
			HandScale ();
		}
	}

	private void HandScale()
	{
		// Each phase starts a new tween on the object of the previous one, so the field must hold
		// a tween before Init is called.
		tweenScale = UITweener.Begin<TweenScale> (tweenScale.gameObject, 0.6f);
		tweenScale.eventReceiver = gameObject;
		tweenScale.callWhenFinished = "HandOver";
		tweenScale.method = UITweener.Method.EaseIn;
		tweenScale.from = new Vector3 (1, 1, 1);
		tweenScale.to = new Vector3 (0.8f, 0.8f, 1);
		
		tweenScale.Play ();
	}
	void HandOver()
	{
		tweenScale = UITweener.Begin<TweenScale> (tweenScale.gameObject, 0.6f);
		tweenScale.eventReceiver = gameObject;
		tweenScale.callWhenFinished = "HandOverRe";
		tweenScale.method = UITweener.Method.EaseOut;
		tweenScale.from = new Vector3 (0.8f, 0.8f, 1);
		tweenScale.to = new Vector3 (1, 1, 1 );
		
		tweenScale.Play ();
	}
	void HandOverRe()
	{
		Invoke("HandScale",0.2f);
	}
}
