/*
 * Moves the camera after the role each frame while keeping the view inside the map. Vertically the
 * view stays between 0 and CameraData.mapHeight; horizontally it stays within half the map width
 * on either side of CameraData.mapOffsetX. When the role comes within half a view, plus a small
 * margin, of an edge, that axis is pinned at its limit and only the other axis follows. It also
 * restores the normal orthographic size once each time MapScale sets CameraData.pinchOut.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Transform player;
    private float playerSpeed;

    float viewHalfHeight;
    float viewHalfWidth;
    void Start()
    {
        playerSpeed = 0.005f;
        viewHalfHeight = 3.2432432f;
        viewHalfWidth = 4.7619047f;
       }

    void Update()
    {
        TrackPlayer();
    }

    /// <summary>
    /// 追踪玩家走动
    /// </summary>
    private void TrackPlayer()
    {

        //当主角还没生成时候
        if (Global.RoleMgr.RoleModel == null)
            return;
        if (player == null)
            player = Global.RoleMgr.RoleModel.transform;

        #region 还原镜头大小
        // pinchOut is a one-shot request, cleared here so the size is reset only once per request.
        if (CameraData.pinchOut)
        {
            camera.orthographicSize = CameraData.orthographicSize;
            CameraData.pinchOut = false;
        }
        #endregion 还原镜头大小
        //Y 切换限定
        if (player.position.y + viewHalfHeight + playerSpeed > CameraData.mapHeight)
        {
            transform.position = new Vector3(transform.position.x, CameraData.mapHeight - viewHalfHeight, transform.position.z);
        }
        if (player.position.y - viewHalfHeight - playerSpeed < 0)
        {
            transform.position = new Vector3(transform.position.x, viewHalfHeight, transform.position.z);
        }
        //X 切换限定
        if (player.position.x + viewHalfWidth + playerSpeed > CameraData.mapWidth / 2 + CameraData.mapOffsetX)
        {
            transform.position = new Vector3(CameraData.mapWidth / 2 + CameraData.mapOffsetX - viewHalfWidth, transform.position.y, transform.position.z);
        }
        if (player.position.x - viewHalfWidth - playerSpeed < -CameraData.mapWidth / 2  + CameraData.mapOffsetX)
        {
            transform.position = new Vector3(-CameraData.mapWidth / 2 + viewHalfWidth + CameraData.mapOffsetX, transform.position.y, transform.position.z);
        }
        // Near the top or bottom, the y value was already pinned above, so only x follows, and
        // only if x is not also at an edge. The return keeps the final assignment from undoing the
        // pin.
        if (player.position.y + viewHalfHeight + playerSpeed > CameraData.mapHeight || player.position.y - viewHalfHeight - playerSpeed < 0)
        {
            if (!(player.position.x + viewHalfWidth + playerSpeed > CameraData.mapWidth / 2 + CameraData.mapOffsetX) &&
               !((player.position.x - viewHalfWidth - playerSpeed) < -CameraData.mapWidth / 2 + CameraData.mapOffsetX))
            {
                transform.position = new Vector3(player.position.x,
                                            transform.position.y,
                                            transform.position.z);
            }
            return;
        }

        // Mirrors the case above: x is pinned, so y follows unless it is also at an edge.
        if (player.position.x + viewHalfWidth + playerSpeed > CameraData.mapWidth / 2 + CameraData.mapOffsetX || (player.position.x - viewHalfWidth - playerSpeed) < -CameraData.mapWidth / 2 + CameraData.mapOffsetX)
        {
            if (!(player.position.y + viewHalfHeight + playerSpeed > CameraData.mapHeight) && !(player.position.y - viewHalfHeight - playerSpeed < 0))
            {
                transform.position = new Vector3(transform.position.x,
                                        player.position.y,
                                        transform.position.z);
            }
            return;
        }


        // The role is clear of every edge, so the camera follows on both axes and keeps its z.
        transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
    }
}
