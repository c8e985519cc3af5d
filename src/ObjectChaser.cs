/*
 * Moves its object in the XY plane toward a target on each physics step. After begin is called it
 * first waits startTime seconds; once it arrives it waits endTime seconds, then hides itself, adds
 * the carried item to the bag and fires onFinish. startFlag and endFlag are two phases that share
 * one timer.
 */
using System;
using UnityEngine;
/// <summary>
/// 控制对象移动到指定对象上面
/// 到达后等待endTime，隐藏对象，再通过onFinish回调
/// 配备的使用函数是begin
/// </summary>
public class ObjectChaser : MonoBehaviour 
{
	public GameObject aimObj;//目标对象
	public float speed;//对象移动速度
	public float therhold = 1f;//动态阈值
	public delegate void OnFinish();//回调函数
	public OnFinish onFinish;//指定路上回调函数
	public string message;//路上回调参数
	
	public float startTime;//开始回调时间
	public float endTime;//结束回调时间
	private bool startFlag = false;
	private bool endFlag = false;
	private float startAndEndCountTimer;//开始和结束计时器
	public string hidName = string.Empty;
	public Vector3 aimObjPosition = Vector3.zero;
   void Start () 
   {
	   
   }
   void FixedUpdate () 
   {
		if (aimObj == null) {
			return;
	   }

		// An empty hidName uses the target's world position directly. Otherwise the position is
		// mapped through screen space, from the UI camera to the main camera, so a UI target lines
		// up with this world object.
		if (hidName == string.Empty){
						aimObjPosition = aimObj.transform.position;
		} else {
				aimObjPosition
						= Camera.main.ScreenToWorldPoint(UICamera.currentCamera.WorldToScreenPoint (aimObj.transform.position));
		}

	    // 开始前的等待，优先检测
	    if(startFlag)
	    {
			
		    if(startAndEndCountTimer >= startTime)
		    {
			    startFlag = false;
		    }
		    else
		    {
				
			    // Inside FixedUpdate, Time.deltaTime returns the fixed step, so both waits count
			    // in fixed-step seconds.
			    startAndEndCountTimer += Time.deltaTime;
		    }
		    return;
	    }

	    //如果完成，则调用完成回调
	    if(endFlag)
	    {
			if (startAndEndCountTimer >= endTime)
		    {
			    endFlag = false;
				disapear();
			    if(onFinish!= null)
			    {
				    onFinish();
			    }
		    }
		    else
		    {
			    startAndEndCountTimer += Time.deltaTime;
		    }		    
		    return ;
	    }

	    //移动到目标点
	    Vector2 aimV2 = new Vector2(aimObjPosition.x, aimObjPosition.y);
	    Vector2 direct = aimV2 - new Vector2( this.transform.position.x, this.transform.position.y);
	    direct.Normalize();
	    // speed is a distance per physics step, not per second, because it is not scaled by time.
	    Vector2 newPos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y) + direct * speed;
		
	    //检测是否到达目标地点，到达则开始结束计时，startAndEndCountTimer计算时间
	    if(Vector2.Distance(transform.position, aimObjPosition) < therhold)
	    {
		    newPos = aimV2;
		    endFlag = true;
		    startAndEndCountTimer = 0;
	    }
	    gameObject.transform.position = new Vector3(newPos.x, newPos.y, 0);              
   }

   public void begin(string treasureName){
		hidName = treasureName;
		startAndEndCountTimer = 0;
		startFlag = true;
   }

	private void disapear(){
		if (hidName != string.Empty) {
				Global.MainFormMgr.mainform.AddHidToBags (hidName);		
		} 

		hidName = string.Empty;
		gameObject.SetActive (false);
	}

	void OnDestroy() {
		// If the object is destroyed before it arrives, the carried item is still added to the
		// bag, provided the main form still exists.
		if (Global.MainFormMgr.mainform != null && hidName != string.Empty) {
						Global.MainFormMgr.mainform.AddHidToBags (hidName);
				}
	}
}
