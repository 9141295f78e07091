/*
 * Adapts the shared ad-provider base to the native binding for fullscreen ads only. Init applies
 * the inspector options, initializes the binding with the Fullscreen feature, and then runs the
 * base class's init-time caching. Showing forwards to AATKitBinding.ShowFullscreen whatever the
 * location ID.
 */
using UnityEngine;

public class AdProviderImplementation_AddApptr : TordeRel.AdProvider.AdProviderImplementationBase {
	
	public bool testMode;
	public int testID;
	public bool landscape;
	public bool debugMode;
	public bool promos;
	
	private bool _isInitialized=false;
	
	
	public void _RegisterEvents() {
	}
	public void _DeRegisterEvents() {
	}
	
	override public void Init(TordeRel.AdProvider.AdProvider.ImplementationCallbacks callbacks)
	{
		Debug.Log("AddApptr: Init Ad Provider AddApptr Android");
		_RegisterEvents();
		
		if (testMode)
		{
			AATKitBinding.EnableTestmode(testID);
		}

		AATKitBinding.Initialize (AATKitBinding.Features.Fullscreen, landscape, debugMode);
		AATKitBinding.EnablePromo (promos);
		
		// The flag is set before InitBase, so DeInit after a full Init resets it, while DeInit on
		// an uninitialized instance does nothing.
		_isInitialized = true;
		
		this.InitBase();
	}

	override public void DeInit() {
		if(this._isInitialized) {
			this._DeRegisterEvents();
			this._isInitialized=false;
		}
	}
	
	override public void ShowMoreApps()
	{
	}	
	override public void CacheMoreApps()
	{
	}
	override public bool HasCachedMoreApps()
	{
		return false;
	}
	override public void ReportIAPState(TordeRel.AdProvider.AdProvider.InAppPurchase iap, TordeRel.AdProvider.AdProvider.InAppPurchaseState state)
	{
	}
	
#region fullscreen ads
	override protected void _CacheFullscreenAd(string internalLocationID)
	{
	}
	override protected void _ShowFullscreenAd(string internalLocationID)
	{
		Debug.Log("AddApptr: ShowInterstitial: "+internalLocationID);
		AATKitBinding.ShowFullscreen ();

	}
	/// <summary>
	/// Reports every location as ready, so HasCachedFullscreenAd in the base returns true whenever
	/// the location has a non-empty ID.
	/// </summary>
	override protected bool _HasCachedFullscreenAd(string internalLocationID) {
		return true;
	}
#endregion
	
	override public TordeRel.AdProvider.AdProviderImplementationFeatures GetSupportedFeatures()
	{
		return new TordeRel.AdProvider.AdProviderImplementationFeatures() {
			supportsFullscreenAds=true
		};
	}
}
