using UnityEngine;

/// <summary>
/// One area to highlight or click: a circle with radius widthOrRadius, or a rectangle with
/// widthOrRadius and height used as half sizes.
/// </summary>
public class CarveInfo{
	/// <summary>
	/// 半径或者宽
	/// </summary>
	public int widthOrRadius;
	/// <summary>
	/// /高
	/// </summary>
	public int height;
	/// <summary>
	/// 图形类型
	/// </summary>
	public CarveFigureType carveType = CarveFigureType.Circle;
	/// <summary>
	/// 位置
	/// </summary>
	public Vector3 position = Vector3.zero;
	/// <summary>
	/// True when position is already in NGUI world space; otherwise Dialog converts it from the
	/// main camera.
	/// </summary>
	public bool isNGUI = true;

	public byte id;
}
