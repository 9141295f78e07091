using System.Collections.Generic;
using System.Diagnostics;

namespace TordeRel.Collections
{
	/// <summary>
	/// A read-only view of a dictionary; changes through it throw NotSupportedException.
	/// </summary>
	[DebuggerDisplay ("Count = {Count}")]
	[DebuggerTypeProxy (typeof (ReadOnlyDictionaryDebugView<,>))]
	public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
	{
		public ReadOnlyDictionary (IDictionary<TKey, TValue> dictionary) : base (dictionary)
		{
		}
	}
}
