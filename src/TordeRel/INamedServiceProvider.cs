/*
 * Looks up a service object by both its type and a name.
 */
using System;


namespace TordeRel
{
	public interface INamedServiceProvider
	{
		object GetService(Type type, string name);
	}
}
