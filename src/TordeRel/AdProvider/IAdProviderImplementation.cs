/*
 * Contract for an ad backend: init with callbacks, then cache, check and show fullscreen ads per
 * location and more-apps content, report purchase states and supported features, and deinit.
 */
namespace TordeRel.AdProvider
{
	public interface IAdProviderImplementation
	{
		void Init(AdProvider.ImplementationCallbacks callbacks);
		void DeInit();
		void ShowFullscreenAd(AdLocation location);
		void CacheFullscreenAd(AdLocation location);
		void CacheAllFullscreenAds();
		bool HasCachedFullscreenAd(AdLocation location);
		void ShowMoreApps();
		void CacheMoreApps();
		bool HasCachedMoreApps();
		void ReportIAPState(AdProvider.InAppPurchase iap, AdProvider.InAppPurchaseState state);
		AdProviderImplementationFeatures GetSupportedFeatures();
	}
}
