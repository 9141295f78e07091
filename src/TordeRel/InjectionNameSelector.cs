using System;
using UnityEngine;

namespace TordeRel
{
	/// <summary>
	/// Gives the injection name of components of the supported types. Injection creates one of
	/// each subclass by itself.
	/// </summary>
	public abstract class InjectionNameSelector
	{
		public abstract Type[] SupportedTypes { get; }

		public abstract string GetName(Component component);
	}
}
