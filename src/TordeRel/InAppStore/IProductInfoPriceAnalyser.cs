/*
 * Splits a formatted price string into separate price and currency-symbol outputs.
 */
using UnityEngine;

namespace TordeRel.InAppStore
{
	public interface IProductInfoPriceAnalyser
	{
		void Analyse(string formattedPrice, out string price, out string currencySymbol);
	}
}
