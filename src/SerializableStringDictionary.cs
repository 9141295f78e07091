using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Provides an unity serializable sting keyed dictionary, based on http://wiki.unity3d.com/index.php?title=SerializableHashtable
/// </summary>
[System.Serializable]
public class SerializableStringDictionary
{
    /// <summary>
    /// Entries are kept as a list so Unity can serialize them. Lookups are linear scans.
    /// </summary>
    [SerializeField]
    List<StringKeyValuePair> data = new List<StringKeyValuePair>();

    /// Provides an unity serializable sting keyed dictionary based on 
    /// http://wiki.unity3d.com/index.php?title=SerializableHashtable
    public SerializableStringDictionary()
    {
    }

    /// <summary>
    /// Adds an entry
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void Add(string key, string value)
    {
        // No duplicate check is made; lookups return the first entry with a matching key.
        data.Add( new StringKeyValuePair( key, value ) );
    }

    /// <summary>
    /// Does the dictionary contain a string at the given key ?
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool ContainsKey(string key)
    {
        string str;
        return TryGetString(key, out str );
    }

    /// <summary>
    /// Keys are compared with Equals, so matching is exact and case-sensitive.
    /// </summary>
    private bool TryGetString( string key, out string value )
    {
        for(int i = 0; i < data.Count; i++) {
            if ( data[i].key.Equals( key ) ) 
            {
                value = data[i].value;
                return true;
            }
        }

        value = null;
        
        return false;
    }

    /// <summary>
    /// Gets or sets a string at the given key.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public string this[string key]
    {
        get
        {
            string str;
            if ( TryGetString( key, out str ) ) 
            {
                return str;
            }
            else 
            {
                // Reading a missing key inserts it with a null value. After that read, ContainsKey
                // reports true for that key.
                str = null;
                this.Add(key, str);
                return str; // return default string
            }
        }
        // An existing entry is overwritten in place; otherwise a new one is appended.
        set
        {
            for ( int i = 0; i < data.Count; i++) 
            {
                if ( data[i].key.Equals( key ) ) 
                {
                    data[i].value = value;
                    return;
                }
            }

            this.Add(key, value);
        }
    }
}
