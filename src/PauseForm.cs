/*
 * The pause panel. Init closes the new joystick, and the three button handlers resume play,
 * restart the current level, or return to level selection. Each handler clears Pause.isPause,
 * closes the form through Global.PauseFormMgr and plays the button sound.
 */
using UnityEngine;

public class PauseForm : MonoBehaviour {
	
	private GameObject obj1;
	private int a = 10000;
	
	public void Init() {
		Global.EasyTouchFormMgr.CloseNewjoystick();
		this.ChangeHideObj(Global.CRole.HideGoodsInLevel);
	}
	
	void OnContinue() {
		Global.EasyTouchFormMgr.OpenForm(false,false);
		Pause.isPause = false;
		Global.PauseFormMgr.CloseForm();
		Global.audioMgr.PlayAudio("btn",true,false);
	}
	
	void OnReStart() {

		// Logs the abandoned attempt as failed before logging a fresh entry into the same level.
		TalkingDataManager.FailedLevel(Global.CRole.LevelInfo[0].PlayingLevel.ToString()+"关", "重新开始");
		TalkingDataManager.EnterLevel(Global.CRole.LevelInfo[0].PlayingLevel.ToString()+"关");


		Pause.isPause = false;
		string sceneName = Global.SceneMgr.SceneNameNow;
		// Reloads the first scene of the playing level, named from its number plus "-1", so level
		// 3 gives "3-1".
		Global.SceneMgr.SceneInit(Global.CRole.LevelInfo[0].PlayingLevel+"-1",new Vector3(100,100,100),true);
		
		Global.PauseFormMgr.CloseForm();
		Global.audioMgr.PlayAudio("btn",true,false);
	}
	
	void OnReTurn() {
		TalkingDataManager.FailedLevel(Global.CRole.LevelInfo[0].PlayingLevel.ToString()+"关", "返回选关界面");

		Global.PauseFormMgr.CloseForm();
		Global.MainFormMgr.CloseForm();
		Global.LevelFormMgr.OpenForm();
		Global.EasyTouchFormMgr.CloseForm();
		
		Global.audioMgr.PlayAudio("btn",true,false);
		Global.SceneMgr.DestroyScence(true);
		Pause.isPause = false;
		
	}
	
	public void ChangeHideObj(int[] num) {
	}
}
