/*
 * Shares camera and map measurements through static fields. Start caches the camera's starting
 * orthographic size and sets the zoomed size to 6. LoadDataFormMap derives the map width, the
 * height (plus 1.2) and a horizontal offset from the scene manager's current map, dividing by 100.
 * CameraFollow and MapScale read these values.
 */
using UnityEngine;

public class CameraData : MonoBehaviour
{
    public static float mapWidth;              //场景宽
    public static float mapHeight;            //场景高
    public static float mapOffsetX;           //场景关于中心点的偏移量
    public static float orthographicSize;     //摄像机的OrthographicSize数值
    public static float scaledCameraOSize;    //摄像机缩放值
    public static bool pinchOut;             //双指缩放
    // Use this for initialization
    void Start()
    {
        orthographicSize = camera.orthographicSize;
        scaledCameraOSize = 6;
        
     }

    public static void LoadDataFormMap()
    {
        if (Global.SceneMgr.currMapData != null)
        {
            mapWidth = Global.SceneMgr.mapWidth / 100f;
            mapHeight = Global.SceneMgr.mapHeight / 100f + 1.2f;
        }

        if (Global.SceneMgr.currMapData != null)
        {
            float mapX = Global.SceneMgr.currMapData.Size[0] * SceneManager.BlockWidth / 2f;
            float mapY = Global.SceneMgr.currMapData.Size[1] * SceneManager.BlockWidth / 2f;
            // For Size [10, 14], mapY - mapX is 2 × BlockWidth, so the offset comes to BlockWidth
            // / 100.
            mapOffsetX = (mapY - mapX) / 2 / 100;
        }
    }
}
