using UnityEngine;
using System.Collections;

public class CreateFloor : MonoBehaviour
{
	
	public IEnumerator LoadAFloor (int i, int j, int w, int h, float bar, ArrayList deleteColliderList, SceneDraw sd)
	{
		// Staggers tiles by position; e.g. i = 2, j = 5 waits 0.0092 × 3 × 5 = 0.138 s, and the
		// whole j = 0 row appears at once.
		yield return new WaitForSeconds(0.0092f * (i+1) * (j));
		#region //处理楼层列数与背景小块
		// Edge tiles pick prefab 1 to 9 by their place on the w × h grid; it becomes a zero-based
		// mapObj index below.
		int name = 0;
		if (i == 0) {
			if (j == 0) {
				// 最左边底部旁小块
				name = 3;
			} else if (j == h-1) {
				// 最左边顶端旁小块
				name = 1;
			} else {
				name = 2;
			}
		} else if (j == 0) { //实例化底部边缘的楼层
			if (i == w-1) {
				// 最右边底部旁小块
				name = 9;
			} else {
				// 底部小块
				name = 6;
			}
		} else if (i == w-1) {
			// 最右边列
			if (j == h-1) {
				// 最右边顶端旁小块
				name = 7;
			} else {
				// 最右边轴线小块
				name = 8;
			}
		} else if (j == h-1) {
			// 最顶端小块
			name = 4;
		} else {
			// 中间小块
			name = 5;
		}
		name -= 1;
		GameObject g = Instantiate (sd.mapObj[name]) as GameObject;
		yield return g;
		g.transform.parent = sd.bg.transform;
		// Isometric placement: x follows j - i and y follows i + j, scaled by half a block and
		// divided by 100; z = i + j + 2000 orders depth.
		g.transform.localPosition = new Vector3 (-(SceneManager.BlockWidth / 2f * (j-i) / 100.0f), (SceneManager.BlockHeight / 2f * (i+j)/100.0f), i+j+2000);
		if (name >= 0 && name <= 8) {
			// 如果是正常的背景(小块房间内部)才加上Floor脚本
			g.AddComponent<Floor> ();
			sd.floor.Add (g.GetComponent<Floor> ());
		}
		// 将小块IJ信息记录下来
		g.AddComponent<FloorXY> ();
		FloorXY fxy = g.GetComponent<FloorXY> ();
		if (fxy != null) {
			fxy.XY = new Vector2 (j, i);
		}
		
		if (sd.needDeleteCollider(deleteColliderList, j, i) && g.collider2D) {
			g.collider2D.enabled = false;
		}
		#endregion
		
		Global.SceneMgr.loadingForm.SetProgressBar (bar, 0);
		
		// 结束读取场景
		if (i >= w-1 && j >= h-1) {
			sd.Invoke ("CloseLoadingForm", 0.15f);
		}
		// Each CreateFloor object loads one tile and then removes itself.
		Destroy (gameObject);
	}
}
