/// <summary>
/// Names the windows; each name is also its prefab's Resources path.
/// </summary>
public enum WindowName {
    Window_Start,
    Window_Common,
    Window_CW,
    Window_Setting,
    Window_Share,
    Window_Store,
    Window_AlreadyBuyTip,
    Window_Pause,
}
