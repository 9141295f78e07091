/*
 * Gives the debugger a flat array view of a ReadOnlyDictionary's entries, copied fresh each time
 * Items is read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace TordeRel.Collections
{
	internal sealed class ReadOnlyDictionaryDebugView<TKey, TValue>
	{
		IDictionary<TKey, TValue> dict;
		
		public ReadOnlyDictionaryDebugView (ReadOnlyDictionary<TKey, TValue> dictionary)
		{
			if (dictionary == null) {
				throw new ArgumentNullException ("dictionary");
			}
			
			dict = dictionary;
		}
		
		/// <summary>
		/// RootHidden shows the array's entries directly under the dictionary instead of under an
		/// Items node.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.RootHidden)]
		public KeyValuePair<TKey, TValue>[] Items {
			get {
				KeyValuePair<TKey, TValue>[] items = new KeyValuePair<TKey, TValue>[dict.Count];
				dict.CopyTo (items, 0);
				return items;
			}
		}
	}
}
