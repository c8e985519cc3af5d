/*
 * Coroutine that builds one background tile of a w-by-h map grid at column i, row j, after a delay
 * that grows with i and j. It picks a prefab by the tile's border position, places the tile under
 * sd.bg, records its grid position and updates the loading bar, then destroys its own host object.
 */
using UnityEngine;
using System.Collections;

public class CreateFloor : MonoBehaviour
{
	
	public IEnumerator LoadAFloor (int i, int j, int w, int h, float bar, ArrayList deleteColliderList, SceneDraw sd)
	{
		// With j = 0 the delay is zero, so the whole bottom row starts at once.
		yield return new WaitForSeconds(0.0092f * (i+1) * (j));
		#region //处理楼层列数与背景小块
		int prefabIndex = 0;
		if (i == 0) {
			if (j == 0) {
				// 最左边底部旁小块
				prefabIndex = 3;
			} else if (j == h-1) {
				// 最左边顶端旁小块
				prefabIndex = 1;
			} else {
				prefabIndex = 2;
			}
		} else if (j == 0) { //实例化底部边缘的楼层
			if (i == w-1) {
				// 最右边底部旁小块
				prefabIndex = 9;
			} else {
				// 底部小块
				prefabIndex = 6;
			}
		} else if (i == w-1) {
			// 最右边列
			if (j == h-1) {
				// 最右边顶端旁小块
				prefabIndex = 7;
			} else {
				// 最右边轴线小块
				prefabIndex = 8;
			}
		} else if (j == h-1) {
			// 最顶端小块
			prefabIndex = 4;
		} else {
			// 中间小块
			prefabIndex = 5;
		}
		// The chosen numbers run from 1 to 9, and subtracting 1 turns them into indexes 0 to 8 of
		// sd.mapObj.
		prefabIndex -= 1;
		GameObject tile = Instantiate (sd.mapObj[prefabIndex]) as GameObject;
		yield return tile;
		tile.transform.parent = sd.bg.transform;
		// For example, i = 1 and j = 0 gives x = BlockWidth/200, y = BlockHeight/200 and z = 2001.
		tile.transform.localPosition = new Vector3 (-(SceneManager.BlockWidth / 2f * (j-i) / 100.0f), (SceneManager.BlockHeight / 2f * (i+j)/100.0f), i+j+2000);
		if (prefabIndex >= 0 && prefabIndex <= 8) {
			// 如果是正常的背景(小块房间内部)才加上Floor脚本
			tile.AddComponent<Floor> ();
			sd.floor.Add (tile.GetComponent<Floor> ());
		}
		// 将小块IJ信息记录下来
		tile.AddComponent<FloorXY> ();
		FloorXY floorXY = tile.GetComponent<FloorXY> ();
		if (floorXY != null) {
			// Stored as (j, i), with the row first.
			floorXY.XY = new Vector2 (j, i);
		}
		
		if (sd.needDeleteCollider(deleteColliderList, j, i) && tile.collider2D) {
			tile.collider2D.enabled = false;
		}
		#endregion
		
		Global.SceneMgr.loadingForm.SetProgressBar (bar, 0);
		
		// 结束读取场景
		if (i >= w-1 && j >= h-1) {
			sd.Invoke ("CloseLoadingForm", 0.15f);
		}
		// Destroys the host object, not the tile.
		Destroy (gameObject);
	}
}
