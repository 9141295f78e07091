using System;

namespace TordeRel.InAppStore
{
	/// <summary>
	/// implementationID holds the product's ID under each store implementation's ID.
	/// </summary>
	[Serializable]
	public class InAppStoreProduct
	{
		public ImplementationIDContainer implementationID = new ImplementationIDContainer();
	}
}
