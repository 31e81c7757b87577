/*
 * A clickable operation that also plays its Animation clip. After the base operation's message, it
 * sends the current level the operation name plus Positive or Reverse; reversible ones alternate
 * between forward and backward playback. For a name of Door, clicks send Door then DoorPositive,
 * next Door then DoorReverse, and so on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Animation))]
public class OperationAnim : OperationClick
{
    public Animation m_Anim;
    public bool m_CanReverse;
    private bool m_IsReverse;

    protected override void Execute()
    {
        base.Execute();
        if (m_CanReverse)
        {
            if (m_IsReverse)
            {
                if (!m_Anim.isPlaying)
                {
                    // A stopped clip starts from its end so backward playback has frames to play;
                    // a clip still playing reverses from its current point.
                    m_Anim[m_Anim.clip.name].normalizedTime = 1;
                }
                m_Anim[m_Anim.clip.name].speed = -1;
                LevelManager.Instance.m_LevelNow.SendMessage(m_OperationName + "Reverse", null, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                m_Anim[m_Anim.clip.name].speed = 1;
                LevelManager.Instance.m_LevelNow.SendMessage(m_OperationName + "Positive", null, SendMessageOptions.DontRequireReceiver);
            }
            m_IsReverse = !m_IsReverse;
        }
        else
        {
            LevelManager.Instance.m_LevelNow.SendMessage(m_OperationName + "Positive", null, SendMessageOptions.DontRequireReceiver);
        }
        m_Anim.Play();
    }
}
