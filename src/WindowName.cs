/// <summary>
/// Window names, numbered 0 to 8 in the order they are declared.
/// </summary>
public enum WindowName
{
    Window_Start,
    Window_Bag,
    Window_Common,
    Window_Setting,
    Window_Store,
    Window_CW,
    Window_Tip,
    Window_Pause,
    Window_Result,
}
