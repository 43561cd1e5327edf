/*
 * Keeps keys and values in two parallel lists that Unity can serialize, and rebuilds a real
 * dictionary from them on request.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class SerializableDictionary<TKey, TValue>
{
    [SerializeField] private List<TKey> _keys = new List<TKey>();
    [SerializeField] private List<TValue> _values = new List<TValue>();

    public Dictionary<TKey, TValue> ToDictionary()
    {
        var retDict = new Dictionary<TKey, TValue>();
        // Extra entries in the longer list are ignored, and for a repeated key the first pair
        // wins.
        var n = System.Math.Min(_keys.Count, _values.Count);
        for (var i = 0; i < n; i++)
        {
            if (!retDict.ContainsKey(_keys[i]))
            {
                retDict.Add(_keys[i], _values[i]);
            }
        }
        return retDict;
    }
}
