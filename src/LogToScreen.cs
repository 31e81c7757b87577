/*
 * Keeps every message Unity logs while this object exists, storing each as its type and text.
 * While m_DrawWindow is set, each OnGUI call draws the list as labels.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 屏幕日志,收集日志并在 m_DrawWindow 为真时绘制
/// </summary>
public class LogToScreen : MonoBehaviour
{
    public bool m_DrawWindow;

    private List<string> m_Logs = new List<string>();

    private void Awake()
    {
        Application.logMessageReceived += OnLog;
    }

    private void OnDestroy()
    {
        Application.logMessageReceived -= OnLog;
    }

    private void OnLog(string Condition, string StackTrace, LogType Type)
    {
        // Only the log type and the message are kept; the stack trace is dropped.
        m_Logs.Add(Type + ": " + Condition);
    }

    private void OnGUI()
    {
        if (!m_DrawWindow)
        {
            return;
        }
        for (int i = 0; i < m_Logs.Count; ++i)
        {
            GUILayout.Label(m_Logs[i]);
        }
    }
}
