using UnityEngine;

public class RoadSignItem : MonoBehaviour {
	private SpriteRenderer sprite;
	private int c;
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
		c = 0;
		c = 0;
		isAdd = true;
		// Every 0.06 s the alpha steps by 0.1, so one full fade down and back up takes 20 ticks,
		// about 1.2 s.
		InvokeRepeating ("Flash", 0, 0.06f);
	}

	void Flash(){
		if (isAdd) {
			++c;
		} else {
			--c;
		}
		Color color = sprite.color;
		// c runs from 0 to 10, so alpha swings between 1 and 0.
		color.a = 0.1f * (10 - c);
		sprite.color = color;
		if (c == 10) {
			isAdd = false;
		}
		if (c == 0) {
			isAdd = true;
		}
	}
	public void RemoveFlash()
	{
		CancelInvoke ("Flash");
	}
}
