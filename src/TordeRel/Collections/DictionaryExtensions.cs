/*
 * Wraps any IDictionary in a ReadOnlyDictionary through an extension-method call, passing the
 * dictionary to the constructor.
 */
using System.Collections.Generic;

namespace TordeRel.Collections
{
	public static class DictionaryExtensions
	{
		public static ReadOnlyDictionary<TKey, TValue> ToReadOnly<TKey, TValue> (this IDictionary<TKey, TValue> dictionary)
		{
			return new ReadOnlyDictionary<TKey, TValue> (dictionary);
		}
	}
}
