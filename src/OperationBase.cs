/*
 * Base for scene objects that perform a level operation. Execute plays a sound, adds the listed
 * items to the bag and removes others. It then sends m_OperationName with m_Parameters to the
 * current level through SendMessage, which does nothing when no method matches.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class OperationBase : MonoBehaviour
{
    public string m_OperationName;
    public string m_SelectItemName;
    public string[] m_GetItemNames;
    public string[] m_DeleteItemNames;
    public string m_Parameters;
    public string m_SoundName;



    protected virtual void Execute()
    {
        // m_SoundName must be a SoundName enum name, because the string overload parses it; the
        // item sound is added when the operation gives items.
        if (!string.IsNullOrEmpty(m_SoundName))
        {
            SoundManager.Instance.PlayEffect(m_SoundName);
            if (m_GetItemNames.Length > 0)
            {
                SoundManager.Instance.PlayEffect(SoundName.ui_item);
            }
        }
        else
        {
            SoundManager.Instance.PlayEffect(SoundName.ui_item);
        }
        // Window_Bag must have been opened before, since GetWindow returns null otherwise.
        var window_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        for (int i = 0; i < m_GetItemNames.Length; ++i)
        {
            window_Bag.GetItem(GameDataManager.GetBagInfo(m_GetItemNames[i]));
        }

        // Removals run after all additions.
        for (int i = 0; i < m_DeleteItemNames.Length; ++i)
        {
            window_Bag.DeleteItem(m_DeleteItemNames[i]);
        }
        LevelManager.Instance.m_LevelNow.SendMessage(m_OperationName, m_Parameters, SendMessageOptions.DontRequireReceiver);
    }
}
