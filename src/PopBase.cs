/*
 * Open activates the pop-up and makes it the last sibling so it draws above the others; Close
 * hides it.
 */
using UnityEngine;

/// <summary>
/// 关卡弹出框,由 LevelManager 打开,点击弹框外关闭
/// </summary>
public class PopBase : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
