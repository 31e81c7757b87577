/*
 * Base class of the UI windows. Open shows a window and makes it the last sibling so it draws on
 * top, Close hides it, and Init does nothing unless a subclass overrides it.
 */
using UnityEngine;

/// <summary>
/// 窗口基类
/// </summary>
public class WindowBase : MonoBehaviour
{
    public WindowDepth m_Depth;

    public virtual void Init(WindowName Name)
    {
    }

    public virtual void Open()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
