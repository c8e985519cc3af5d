/*
 * Adjusts a UI object once, when it is first enabled, for the current screen size against the
 * reference size in ConstPreference. DengbiScale stretches the local x scale by the real width
 * divided by the width the reference aspect would give. On screens narrower than 5:3, SingleObject
 * moves the object sideways according to its distance from the view centre. WholeForm scales the
 * whole object by the aspect ratio relative to the reference width.
 */
using UnityEngine;

public class ScreenAdapt : MonoBehaviour
{
    private bool isAdapt;
    private float screen_width;
    private float screen_height;
    private Camera camera;
    public AdaptType type = AdaptType.SingleObject;

    public void OnEnable()
    {
        // isAdapt limits the adjustment to the first enable, so re-enabling does not stack the
        // scaling or shifting.
        if (isAdapt)
        {
            return;
        }
        isAdapt = true;

        camera = UICamera.currentCamera;
        if (camera == null)
        {
            camera = GameObject.Find("UI Root").GetComponentInChildren<Camera>();
        }

        screen_width = Screen.width;
        screen_height = Screen.height;

        //按800x480的比例横向等比缩放
        if (type == AdaptType.DengbiScale)
        {
            float scaleX = screen_width / (screen_height / ConstPreference.SCREEN_HEIGHT * ConstPreference.SCREEN_WIDTH);
            transform.localScale = new Vector3(transform.localScale.x * scaleX, transform.localScale.y, transform.localScale.z);
            return;
        }

        //宽高比不小于5:3时不做调整
        if (screen_width / screen_height < 1.6666666f)
        {
            if (type == AdaptType.SingleObject)
            {
                float centerX = camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f)).x;
                float distance = Vector2.Distance(new Vector2(transform.position.x, 0f), new Vector2(centerX, 0f));
                float ratio = distance / 400f;
                float viewWidth = screen_width / screen_height * ConstPreference.SCREEN_HEIGHT;
                // The offset is half the current view width times the object's distance from
                // centre as a fraction of 400. It is applied on the same side of centre the object
                // was already on.
                float offset = viewWidth / 2f * ratio;

                if (centerX > transform.position.x)
                {
                    transform.position = new Vector3(centerX - offset, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(centerX + offset, transform.position.y, transform.position.z);
                }
            }
            else if (type == AdaptType.WholeForm)
            {
                float scale = screen_width / screen_height * ConstPreference.SCREEN_HEIGHT / ConstPreference.SCREEN_WIDTH;
                transform.localScale *= scale;
            }
        }
    }

    void Update()
    {
    }
}
