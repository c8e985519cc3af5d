/*
 * On start, registers this GameObject as the scene manager's return sign.
 */
using UnityEngine;

public class ScreenSign : MonoBehaviour 
{

	void Start () 
	{
		//“返回”标志
        Global.SceneMgr.SignReturnObj = gameObject;
	}
	
	void Update () 
	{
	}
}
