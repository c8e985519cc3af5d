/*
 * Moves a hand along the position list at 180 units per second, one tween per segment, and loops.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandsToPos : MonoBehaviour {
	[HideInInspector]
	public List<Vector3> position = new List<Vector3>();
	public TweenPosition tp;
	private int pointIndex;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Init(){
		Pause.isStop = false;
		gameObject.SetActive(true);
		pointIndex = 0;
		// Starts at the last point. The list needs at least two points.
		tp.transform.localPosition = position[position.Count -1];
		Tween();
	}
	
	void Tween(){
		// Duration is distance / 180, so a 360-unit segment takes 2 s.
		float distance = 0f;
		distance = Vector2.Distance (new Vector2 (position [pointIndex].x, position [pointIndex].y),
		                                     new Vector2 (position [pointIndex + 1].x, position [pointIndex + 1].y)) / 180f;
		tp = UITweener.Begin<TweenPosition> (tp.gameObject, distance);
		tp.from = position [pointIndex];
		tp.to = position [pointIndex + 1];
		tp.duration = distance;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "Finish";
		tp.Play ();
		pointIndex ++;
		// Wraps before pointIndex + 1 would go past the list.
		if(pointIndex == position.Count - 1)
		{
			pointIndex = 0;
		}
	}
	void Finish(){
		Tween();
	}

	public void CloseHands(){
		gameObject.SetActive(false);
		tp = UITweener.Begin<TweenPosition>(tp.gameObject,1f);
		tp.enabled = false;
	}
}
