/*
 * Two-level dictionary whose indexer creates an empty inner dictionary on first access, so d[a][b]
 * = c needs no setup.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get {
            if (!ContainsKey(key))
                Add(key, new Dictionary<T2, T3>());

            Dictionary<T2, T3> temp;
            TryGetValue(key, out temp);
            return temp;
        }
            
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> temp;
        TryGetValue(key1, out temp);

        // An absent outer key leaves temp null, so this returns false without creating an entry.
        if (temp == null)
            return false;

        return temp.ContainsKey(key2);
    }
}
