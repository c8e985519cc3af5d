/// <summary>
/// How ScreenAdapt fits an object to the screen.
/// </summary>
public enum AdaptType
{
    SingleObject,
    DengbiScale,        //等比缩放
    WholeForm,
}
