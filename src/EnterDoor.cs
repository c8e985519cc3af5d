/*
 * When a collider tagged roleWall enters this trigger, asks the target's AniDoor to teleport,
 * which acts only after that door has opened.
 */
using UnityEngine;

public class EnterDoor : MonoBehaviour {
	
    public GameObject target;
    private AniDoor m_AniDoor;
	
	void Start()
    {}

	void Update()
    {}
	
    //碰撞体
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("roleWall")) return;

        if (m_AniDoor == null)
        {
            m_AniDoor = target.GetComponent<AniDoor>();
        }

        if (m_AniDoor != null)
        {
            m_AniDoor.Telport();
        }
    }
}
