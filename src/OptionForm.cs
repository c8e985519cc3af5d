/*
 * Runs the options panel. It loads music and sound volumes into sliders, pauses the game while
 * open, picks the black or grey background, and shows which touch-control mode is active. Slider
 * changes go to the audio manager and are saved to PlayerPrefs. OptionFormManager calls Init after
 * the panel loads; OnReturn closes the panel and unpauses.
 */
using UnityEngine;

public class OptionForm : MonoBehaviour {
	public UISlider musicSlider;
	public UISlider soundSlider;
	public UISprite musicSprite;
	public UISprite soundSprite;
	public UITexture blackBg;
	public UISprite greyBg;
	public UISprite fix;
	public UISprite move;
	public void Init (bool isBlack) {
		// GetFloat returns 0 when no value is saved, so on a first run both sliders start at zero.
		musicSlider.value = PlayerPrefs.GetFloat("music");
		soundSlider.value = PlayerPrefs.GetFloat("sound");
		Pause.isPause = true;
		// Running the loaded values through the change handlers applies them to the audio manager
		// right away.
		OnChangeMusicVolume();
		OnChangeSoundVolume();
		if(isBlack) {
			blackBg.gameObject.SetActive(true);
			greyBg.gameObject.SetActive(false);
		}else {
			blackBg.gameObject.SetActive(false);
			greyBg.gameObject.SetActive(true);
		}
		// The fix and move sprite pairs mirror isEasyTouchMove; OnMove and OnFix set the same
		// pairs when the mode changes.
		if(!Global.EasyTouchFormMgr.isEasyTouchMove) {
			fix.spriteName = "fix_btn_2";
			move.spriteName = "move_btn_1";
		}else{
			fix.spriteName = "fix_btn_1";
			move.spriteName = "move_btn_2";
		}
		if(Global.StealMgr.stealForm != null)
		{
			Global.StealMgr.CloseForm();
		}
	}
	public void OnChangeMusicVolume () {
		Global.audioMgr.SetMusic(musicSlider.value);
		PlayerPrefs.SetFloat("music",musicSlider.value);
	}
	public void OnChangeSoundVolume () {
		Global.audioMgr.SetSoundEffect(soundSlider.value);
		PlayerPrefs.SetFloat("sound",soundSlider.value);
	}
	public void OnReturn () {
		Global.audioMgr.PlayAudio("Close",true,false);
		Global.OptionFormMgr.CloseForm(Global.OptionFormMgr.isBlack);
		// Clearing the flag lets Pause.Update restore timeScale on its next frame.
		Pause.isPause = false;
	}
	public void OnMove() {
		Global.audioMgr.PlayAudio("btn",true,false);
		Global.EasyTouchFormMgr.isEasyTouchMove = false;
		fix.spriteName = "fix_btn_2";
		move.spriteName = "move_btn_1";
	}
	public void OnFix() {
		Global.audioMgr.PlayAudio("btn",true,false);
		Global.EasyTouchFormMgr.isEasyTouchMove = true;
		fix.spriteName = "fix_btn_1";
		move.spriteName = "move_btn_2";
	}
}
