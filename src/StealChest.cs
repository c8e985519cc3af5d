using UnityEngine;

public class StealChest : MonoBehaviour {

	public StealStage ss;

	// Use this for initialization
	void Start () 
	{
		// Stores the chest's starting local position on the stage.
		ss.chestPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDragEnd()
	{
		// Dropping the chest calls the stage's init by name through SendMessage.
		ss.SendMessage("init");
	}
}
