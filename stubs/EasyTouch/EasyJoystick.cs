// Stand-in for EasyTouch 3's EasyJoystick and MovingJoystick: the on-screen stick, moved by the host's input.
using UnityEngine;

/// <summary>
/// What a joystick event hands to its listeners: which stick, and where it points.
/// </summary>
public class MovingJoystick
{
    /// <summary>
    /// Name of the stick's object, e.g. "New joystick"
    /// </summary>
    public string joystickName;
    /// <summary>
    /// Stick deflection, each axis in -1..1
    /// </summary>
    public Vector2 joystickAxis;
    public EasyJoystick joystick;
}

/// <summary>
/// The stick. The host holds it with SetAxis and lets go with Release; while it is held and
/// pointed, Update raises On_JoystickMove every frame.
/// </summary>
public class EasyJoystick : MonoBehaviour
{
    public enum JoystickAnchor { None, LowerLeft }

    public delegate void JoystickMoveHandler(MovingJoystick move);
    public delegate void JoystickMoveStartHandler(MovingJoystick move);
    public delegate void JoystickMoveEndHandler(MovingJoystick move);
    public delegate void JoystickTouchStartHandler(MovingJoystick move);
    public delegate void JoystickTouchUpHandler(MovingJoystick move);

    public static event JoystickMoveHandler On_JoystickMove;
    public static event JoystickMoveStartHandler On_JoystickMoveStart;
    public static event JoystickMoveEndHandler On_JoystickMoveEnd;
    public static event JoystickTouchStartHandler On_JoystickTouchStart;
    public static event JoystickTouchUpHandler On_JoystickTouchUp;

    // Layout that EasyTouchForm and RoleControl set; the host moves the stick by axis, not by screen point.
    public JoystickAnchor JoyAnchor;
    public Vector2 JoystickPositionOffset;
    public float ZoneRadius;
    public float TouchSize;
    public Texture areaTexture;

    private Vector2 m_Axis;
    private bool m_IsHeld = false;
    private bool m_IsMoving = false;

    /// <summary>
    /// Touches the stick (the first call raises On_JoystickTouchStart) and points it at axis,
    /// clamped to length 1. A hidden or disabled stick takes no touch.
    /// </summary>
    public void SetAxis(Vector2 axis)
    {
        if (!enabled || !gameObject.activeInHierarchy)
        {
            return;
        }
        m_Axis = axis.magnitude > 1 ? axis.normalized : axis;
        if (!m_IsHeld)
        {
            m_IsHeld = true;
            if (On_JoystickTouchStart != null) On_JoystickTouchStart(Moving());
        }
    }

    /// <summary>
    /// Lets go: the stick returns to the centre (On_JoystickMoveEnd if it was moving) and
    /// On_JoystickTouchUp follows.
    /// </summary>
    public void Release()
    {
        if (!m_IsHeld)
        {
            return;
        }
        m_IsHeld = false;
        m_Axis = Vector2.zero;
        if (m_IsMoving)
        {
            m_IsMoving = false;
            if (On_JoystickMoveEnd != null) On_JoystickMoveEnd(Moving());
        }
        if (On_JoystickTouchUp != null) On_JoystickTouchUp(Moving());
    }

    void Update()
    {
        if (!m_IsHeld)
        {
            return;
        }
        if (m_Axis != Vector2.zero)
        {
            if (!m_IsMoving)
            {
                m_IsMoving = true;
                if (On_JoystickMoveStart != null) On_JoystickMoveStart(Moving());
            }
            if (On_JoystickMove != null) On_JoystickMove(Moving());
        }
        else if (m_IsMoving)
        {
            m_IsMoving = false;
            if (On_JoystickMoveEnd != null) On_JoystickMoveEnd(Moving());
        }
    }

    // A hidden stick loses its touch without events, as the finger's touch is no longer its own.
    void OnDisable()
    {
        m_IsHeld = false;
        m_IsMoving = false;
        m_Axis = Vector2.zero;
    }

    private MovingJoystick Moving()
    {
        MovingJoystick move = new MovingJoystick();
        move.joystickName = gameObject.name;
        move.joystickAxis = m_Axis;
        move.joystick = this;
        return move;
    }
}
