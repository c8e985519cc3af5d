/*
 * A door that only ever shows a fake-door tip. Triggers tagged Role set isEnter, and a click while
 * inside opens the tip once. The dialog's OnClickYes callback, called by name, allows the tip
 * again.
 */
using UnityEngine;

public class FakeDoor : MonoBehaviour {

    //判断角色是否在门范围内
    private bool isEnter;
    //提示判断
    private bool isOpenTips;

    void Start ()
    {
        isEnter = false;
    }
    
    void Update ()
    {
	    
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        //碰撞区
        if (other.CompareTag("Role"))
        {
            isEnter = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Role"))
        {
            isEnter = false;
        }
    }

    void OnMouseDown()
    {
        if (isEnter && isOpenTips == false)
        {
            isOpenTips = true;
            Global.TipsFormMgr.OpenForm(gameObject, "你被騙了,假門！", false, "確定", "OnClickYes", "取消", "OnClickNo");
        }
    }

    private void OnClickYes()
    {
        isOpenTips = false;
    }
}
