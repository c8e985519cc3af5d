using UnityEngine;

public class FloorXY : MonoBehaviour
{
	/// <summary>
	/// Stores the tile's grid position as (j, i).
	/// </summary>
	public Vector2 XY;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
