/*
 * Serializable product details; price and currencySymbol are derived from formattedPrice by an
 * injected analyser.
 */
using System;

namespace TordeRel.InAppStore
{
    [Serializable]
    public class InAppStoreProductInfo
    {
        public string title;
        public string description;
        public string formattedPrice;
        public string price;
        public string currencySymbol;
        public string currencyCode;

        // json serialize does not support getters => explicit setters
        public void SetPriceAndCurrencySymbolFromFormattedPrice(IProductInfoPriceAnalyser priceAnalyser)
        {
            // formattedPrice must be set before this call, because the analyser overwrites both
            // price and currencySymbol through its out parameters.
            priceAnalyser.Analyse(formattedPrice, out price, out currencySymbol);
        }
    }
}
