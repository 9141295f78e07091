/*
 * Stores a map as two parallel lists that Unity can serialize, and finds keys by a linear search
 * with Equals. Add appends without checking, so a duplicate key is kept, but lookups and the
 * setter see only its first occurrence.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SerializableDictionary<TKey,TValue> where TKey : System.IEquatable<TKey> {
	[SerializeField]
	List<TKey> keys = new List<TKey>();
	[SerializeField]
	List<TValue> values = new List<TValue>();
	
	public void Add(TKey key, TValue value) {
		keys.Add(key);
		values.Add(value);
	}
	
	public bool ContainsKey(TKey key) {
		TValue value;
		return TryGetValue(key, out value);
	}
	
	private bool TryGetValue(TKey key, out TValue value) {
		int index;
		for(index=0;index<keys.Count;index++) {
			if(keys[index].Equals(key)) {
				value = values[index];
				return true;
			}
		}
		value = default(TValue);
		return false;
	}
	
	public TValue this[TKey key] {
		// Reading a missing key changes the map: it inserts the key with a default value and
		// returns that default.
		get {
			TValue value;
			if(!TryGetValue(key, out value)) {
				value = default(TValue);
				Add(key, value);
			}
			return value;
		}
		set {
			int index;
			for(index=0;index<keys.Count;index++) {
				if(keys[index].Equals(key)) {
					values[index] = value;
					return;
				}
			}
			Add(key, value);
		}
	}
}

[System.Serializable]
public class StringKeyValuePair {
    public string key;
    public string value;

    public StringKeyValuePair() {

    }

    public StringKeyValuePair(string key, string value) {
        this.key = key;
        this.value = value;
    }
}
