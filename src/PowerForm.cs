/*
 * When enabled, registers its power labels with the main form manager and refreshes them. AddPower
 * opens the shop with argument 1.
 */
using UnityEngine;

public class PowerForm : MonoBehaviour {
	public UILabel power;
	public UILabel time;
	void OnEnable()
	{
		Global.MainFormMgr.powerValue = power;
		Global.MainFormMgr.powerTime = time;
		Global.MainFormMgr.RefreshPowerShow(0);
	}
	// Update is called once per frame
	void Update () {
	
	}
	private void AddPower()
	{
		Global.audioMgr.PlayAudio("btn",true,false);
		Global.ShopFormMgr.OpenForm(1);
	}
}
