using UnityEngine;

public class FloorMessager : MonoBehaviour
{
	public GameObject target;
	public bool isPC;
	// Use this for initialization
	void Start ()
	{
		isPC = Camera.main.GetComponent<Main>().isPC;
	}
	
	// Update is called once per frame
	void Update ()
	{
				
	}
	
	void OnMouseDown ()
	{
		if (isPC) {
			// Mouse clicks on tiles are forwarded only on PC builds.
			target.SendMessage ("FloorOnMouseDown", transform.position);	
		}
	}
}
