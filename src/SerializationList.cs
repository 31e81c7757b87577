/*
 * Wraps a List or Dictionary as a field of a serializable object, so JsonUtility can handle it.
 * SerializationDictionary copies its dictionary into parallel keys and values lists before
 * serializing, and builds a new dictionary from them after deserializing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SerializationList<T>
{
    [SerializeField]
    private List<T> target;
    public SerializationList(List<T> target)
    {
        this.target = target;
    }

    public List<T> ToList()
    {
        return target;
    }
}

[Serializable]
public class SerializationDictionary<TKey, TValue> : ISerializationCallbackReceiver
{
    [SerializeField]
    public List<TKey> keys;
    [SerializeField]
    public List<TValue> values;

    private Dictionary<TKey, TValue> target;
    public SerializationDictionary(Dictionary<TKey, TValue> target)
    {
        this.target = target;
    }

    public Dictionary<TKey, TValue> ToDictionary()
    {
        return target;
    }

    public void OnBeforeSerialize()
    {
        keys = new List<TKey>(target.Keys);
        values = new List<TValue>(target.Values);
    }

    public void OnAfterDeserialize()
    {
        // Pairs are matched by index, and extra entries in the longer list are dropped: 3 keys and
        // 2 values give 2 entries; a repeated key makes Add throw.
        var count = System.Math.Min(keys.Count, values.Count);
        target = new Dictionary<TKey, TValue>(count);
        for (var i = 0; i < count; ++i)
        {
            target.Add(keys[i], values[i]);
        }
    }
}
