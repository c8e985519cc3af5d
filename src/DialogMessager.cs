using UnityEngine;

/// <summary>
/// Passes an NGUI press on this object to the Dialog as a text skip or close.
/// </summary>
public class DialogMessager : MonoBehaviour {

	public Dialog target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnPress(bool isDown){
		if(isDown){
			target.SendMessage("M_OnPressDown");
		}
	}
}
