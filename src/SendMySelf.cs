using UnityEngine;

public class SendMySelf : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Hands this object to Global.StealMgr.baoxiang once, when the component starts.
		Global.StealMgr.baoxiang = gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
