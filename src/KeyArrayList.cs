/*
 * Dictionary from a key to a list of values. Add creates a key's list on first use, and the
 * two-part indexer reaches one element by key and position.
 */
using System;
using System.Collections.Generic;

public class KeyArrayList<TKey,TValue>:Dictionary<TKey, List<TValue>>
{
    public TValue this[TKey key, int index]
    {
        get { return this[key][index]; }
        set { this[key][index] = value; }
    }
    /// <summary>
    /// Hides the base indexer with a get-only version, so a key's list cannot be replaced through
    /// it; a missing key still throws.
    /// </summary>
    public new List<TValue> this[TKey key]
    {
        get { return base[key]; }
    }
    public void Add(TKey key, TValue value)
    {
        if (!ContainsKey(key))
        {
            base.Add(key, new List<TValue>());
        }
        this[key].Add(value);
    }
    public void Add(TKey key)
    {
        if (!ContainsKey(key))
        {
            base.Add(key, new List<TValue>());
        }
    }
    /// <summary>
    /// Returns -1 both when the key is absent and when the value is not in that key's list.
    /// </summary>
    public int IndexOf(TKey key, TValue value)
    {
        if (ContainsKey(key))
        {
            return this[key].IndexOf(value);
        }
        return -1;
    }
}
