/// <summary>
/// 窗口层级,对应 UIRoot.m_WindowPanels 的下标
/// </summary>
public enum WindowDepth
{
    Bottom,
    Middle,
    Top,
}
