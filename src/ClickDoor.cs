/*
 * Forwards mouse clicks on this object to the AniDoor on target, which is fetched lazily once and
 * cached; target must be assigned.
 */
using UnityEngine;

public class ClickDoor : MonoBehaviour {
	
    public GameObject target;
    private AniDoor m_AniDoor;
	
	void Start()
    {}

	void Update()
    {}
	
    //鼠标按键
    public void OnMouseDown()
    {
        OpenDoor();
    }
    
    //点击开门
    public void OpenDoor()
    {
        if (m_AniDoor == null)
        {
            m_AniDoor = target.GetComponent<AniDoor>();
        }

        if(m_AniDoor!=null)
        {
            m_AniDoor.OpenDoor();
        }
    }
}
