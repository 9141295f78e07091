/*
 * Exposes a named service as the read-only Name and Service properties.
 */
using System;


namespace TordeRel
{
	public interface IServiceProvider
	{
		string Name {
			get;
		}
		
		object Service {
			get;
		}
	}
}
