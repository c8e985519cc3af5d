using UnityEngine;

public class UseBoxCollider : MonoBehaviour
{
	public RoleControl target;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		// Forwards view-cone contacts to the role only while it is hidden in a box.
		if (other.CompareTag ("View") && target.isBoxState)
		{
			target.SendMessage ("BoxOnTriggerEnter2D", other);
		}
	}
	
	void OnTriggerExit2D (Collider2D other)
	{
		if (other.CompareTag ("View") && target.isBoxState)
		{
			target.SendMessage ("BoxOnTriggerExit2D", other);
		}
	}
}
