/*
 * Runs coroutines for code that is not a MonoBehaviour, on a component added lazily to
 * GameManager's object. Named coroutines are kept in a dictionary, so starting one under a key
 * already in use stops the old one first. The DelayStart overloads run an action after one frame
 * or after scaled seconds; DelayStartRealTime waits real seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutineManager : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    private static CoroutineManager m_Instance;
    public static CoroutineManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<CoroutineManager>();
            }
            return m_Instance;
        }
    }

	/// <summary>
	/// 索引携程
	/// </summary>
    private Dictionary<string, Coroutine> m_Coroutines = new Dictionary<string, Coroutine>();

	/// <summary>
	/// 添加携程
	/// </summary>
    public void AddCoroutine(string Key, IEnumerator Coroutine)
	{
		// Stopping and removing the old entry first keeps Dictionary.Add from throwing on a
		// repeated key and leaves at most one tracked coroutine per key.
		RemoveCoroutine (Key);
		Coroutine c = StartCoroutine(Coroutine);
		m_Coroutines.Add(Key, c);
	}
    public void RemoveCoroutine(string Key)
    {
        Coroutine c;
        if (m_Coroutines.TryGetValue(Key, out c))
		{
            StopCoroutine(c);
			m_Coroutines.Remove(Key);
		}
    }
    /// <summary>
    /// 延迟一帧调用
    /// </summary>
    public void DelayStart(Action Action)
	{
        StartCoroutine(Delay(Action));
	}
    /// <summary>
    /// 延迟指定时间调用
    /// </summary>
    /// <param name="Time">时间/秒</param>
    public void DelayStart(float Time, Action Action)
    {
        StartCoroutine(Delay(Time, Action));
    }
    /// <summary>
    /// 实时延迟指定时间调用
    /// </summary>
    /// <param name="Time">时间/秒</param>
    public void DelayStartRealTime(float Time, Action Action)
    {
        StartCoroutine(DelayRealTime(Time, Action));
    }

    private IEnumerator Delay(Action Action)
    {
        yield return null;
        Action();
    }
    private IEnumerator Delay(float Time, Action Action)
    {
        // Scaled time: while Time.timeScale is 0 this wait does not advance, unlike DelayRealTime.
        yield return new WaitForSeconds(Time);
        Action();
    }
    private IEnumerator DelayRealTime(float Time, Action Action)
    {
        yield return new WaitForSecondsRealtime(Time);
        Action();
    }
}
