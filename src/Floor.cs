using UnityEngine;
using System.Collections.Generic;

public class Floor : MonoBehaviour
{
	public bool useMoney = false;
	public List<Floor> floor;
	
	private ToolsID throwToolsType = ToolsID.money1;
	
	private bool IsBought = false;
	
	public SceneDraw sd;
	
	// Use this for initialization
	void Start ()
	{
		
	}
    
	// Update is called once per frame
	void Update ()
	{
    
	}
    
	/// <summary>
	/// Arms this tile for a throw of the given item kind.
	/// </summary>
	public void useTools (List<Floor> floors, ToolsID toolId, bool isBought)
	{
		floor = new List<Floor> ();
		useMoney = true;
		floor = floors;
        
		throwToolsType = toolId;
		IsBought = isBought;
	}
	
	/// <summary>
	/// A tile clicked on PC (FloorMessager): casts the item this tile was armed with by useTools.
	/// </summary>
	void FloorOnMouseDown (Vector3 position)
	{
		if (!useMoney)
			return;
		ToolInfo toolinfo = new ToolInfo ();
		toolinfo.toolId = throwToolsType;
		toolinfo.isBought = IsBought;
		FloorOnMouseDown (position, toolinfo);
	}

	public void FloorOnMouseDown (Vector3 position, ToolInfo toolinfo)
	{
		// Clears the pending throw flag before the item is cast.
		Global.RoleMgr.ThrowLater();
		
		Global.SceneMgr.castItem (position, toolinfo);
	}
}
