// Stand-in for EasyTouch 3's EasyTouch gesture events and Gesture: the pinch, raised by the host's input.
/// <summary>
/// A recognised gesture; the game reads only the pinch length.
/// </summary>
public class Gesture
{
    /// <summary>
    /// How far the two fingers moved towards (pinch in) or apart (pinch out), in pixels
    /// </summary>
    public float deltaPinch;
}

public static class EasyTouch
{
    public delegate void PinchHandler(Gesture gesture);

    public static event PinchHandler On_PinchIn;
    public static event PinchHandler On_PinchOut;

    /// <summary>
    /// A two-finger pinch from the host: in when the fingers close, out when they spread.
    /// </summary>
    public static void Pinch(float deltaPinch, bool pinchIn)
    {
        Gesture gesture = new Gesture();
        gesture.deltaPinch = deltaPinch;
        PinchHandler handler = pinchIn ? On_PinchIn : On_PinchOut;
        if (handler != null) handler(gesture);
    }
}
