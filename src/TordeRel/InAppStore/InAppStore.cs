using System.Collections.Generic;
using UnityEngine;

namespace TordeRel.InAppStore
{
	/// <summary>
	/// The store's products, as the scene sets them.
	/// </summary>
	public class InAppStore : MonoBehaviour
	{
		public List<InAppStoreProduct> products;
	}
}
