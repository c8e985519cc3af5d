using UnityEngine;
/// <summary>
/// 通过timeScale控制游戏暂停
/// </summary>
public class Pause : MonoBehaviour {
	public static bool isPause = false;
	public static bool isStop;
	private bool pauseState = false;
	// Update is called once per frame
	void Update () {
		// pauseState makes timeScale change only when the flag flips. While the flag stays the
		// same, other code can set timeScale without it being overwritten.
		if(isPause && !pauseState) {
			Time.timeScale = 0;
			pauseState = true;
		}else if(!isPause && pauseState) {
			Time.timeScale = 1;
			pauseState = false;
		}
	}
}
