/*
 * A level panel that is shown and hidden by switching its GameObject on and off; the dark-fade
 * flag has no effect inside this class.
 */
using UnityEngine;

/// <summary>
/// 关卡内的面板,m_IsDrakOpenClose[0] 为真时经黑幕打开和关闭
/// </summary>
public class PanelBase : MonoBehaviour
{
    public bool[] m_IsDrakOpenClose = new bool[] { false };

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
