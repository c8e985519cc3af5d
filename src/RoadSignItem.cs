using UnityEngine;

public class RoadSignItem : MonoBehaviour {
	private SpriteRenderer sprite;
	private int fadeStep;
	private bool isAdd = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The sprite is re-fetched every frame.
		sprite = GetComponent<SpriteRenderer> ();
	}

	public void Init()
	{
		sprite = GetComponent<SpriteRenderer> ();
		fadeStep = 0;
		isAdd = true;
		// Every 0.06 s the alpha steps by 0.1, so one full fade down and back up takes 20 ticks,
		// about 1.2 s.
		InvokeRepeating ("Flash", 0, 0.06f);
	}

	void Flash(){
		if (isAdd) {
			++fadeStep;
		} else {
			--fadeStep;
		}
		Color color = sprite.color;
		// fadeStep runs from 0 to 10, so alpha swings between 1 and 0.
		color.a = 0.1f * (10 - fadeStep);
		sprite.color = color;
		if (fadeStep == 10) {
			isAdd = false;
		}
		if (fadeStep == 0) {
			isAdd = true;
		}
	}
	public void RemoveFlash()
	{
		CancelInvoke ("Flash");
	}
}
