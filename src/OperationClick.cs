/*
 * Triggers an operation by a click or by dropping a dragged bag item on it. When m_SelectItemName
 * is set, either way requires that item to be selected in the bag.
 */
using UnityEngine.EventSystems;

public class OperationClick : OperationBase
    , IPointerClickHandler
    , IPointerExitHandler
{
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (!string.IsNullOrEmpty(m_SelectItemName))
        {
            if (!WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).IsSelect(m_SelectItemName))
            {
                return;
            }
        }
        Execute();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (string.IsNullOrEmpty(m_SelectItemName))
        {
            return;
        }
        var _window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (!_window_Bag.m_IsDragItemNow || !_window_Bag.IsSelect(m_SelectItemName))
        {
            return;
        }
        // A drop counts as the pointer leaving this object while the first touch ends, so this
        // path depends on touch input.
        if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Ended)
        {
            Execute();
        }
    }
}
