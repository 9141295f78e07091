/*
 * Formats strings and Unity objects for log output: quoting, newline-joined lists, and hierarchy
 * paths built by walking Transform parents. InString picks one of these forms by the object's
 * runtime type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TordeRel
{
	/// <summary>
	/// Collection of static methods to get Information about strings and string building
	/// </summary>
	public static class StringHelper
	{
		public static string Quoted (this string s)
		{
			return "\"" + s + "\"";
		}
		
		public static string Quoted (this object o)
		{
			return o.ToString ().Quoted ();
		}
		
		public static string List (this IEnumerable<string> strings)
		{
			// Every item, the last one included, gets a trailing newline. An empty sequence gives
			// an empty string.
			return strings.Aggregate (string.Empty, (string aggregate, string s) => aggregate += s + "\n");
		}
		
		public static string QuotedList (this IEnumerable<string> strings)
		{
			return strings.Aggregate (string.Empty, (string aggregate, string s) => aggregate += s.Quoted () + "\n");
		}
		
		/// <summary>
		/// Example: a Light on Child under Root gives Root/Child.Light, because GetPath ends its
		/// result with a dot.
		/// </summary>
		public static string Path (this Component cmp)
		{
			return cmp.transform.GetPath () + cmp.GetType ().Name;
		}
		
		public static string Path (this GameObject go)
		{
			return go.transform.GetPath ();
		}
		
		private static string GetPath (this Transform transform)
		{
			string path = transform.name;
		
			while (transform.parent != null) {
				transform = transform.parent;
			
				path = transform.name + "/" + path;
			}
			
			return path + ".";
		}
		
		public static string InString (this object o)
		{
			if (o == null) {
				return "NULL";
			}
			// A plain string is not an IEnumerable<string>, so it falls through to the quoted
			// form.
			if (o is IEnumerable<string>) {
				return (o as IEnumerable<string>).QuotedList ();
			}
			if (o is Component) {
				return (o as Component).Path ();
			}
			if (o is GameObject) {
				return (o as GameObject).transform.Path ();
			}
			
			return o.Quoted ();
		}

		public static bool StartsWithFast(this string str, string prefix)
		{
			// Compares chars one by one with no culture rules. An empty prefix matches any string.
			if(prefix.Length > str.Length) {
				return false;
			}
			for(int i=0;i<prefix.Length;i++) {
				if(str[i] != prefix[i]) {
					return false;
				}
			}
			return true;
		}
	}
}
