/*
 * Shared base for ad-provider back ends. Game code asks by AdLocation, and the base maps each
 * location to a provider-specific ID set in the inspector. It forwards to the subclass's
 * underscore methods only when that ID is non-empty. Subclass Init implementations run the
 * optional init-time caching by calling InitBase.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TordeRel.AdProvider {
	/// <summary>
	/// Capability flags a provider returns from GetSupportedFeatures; all default to false, so a
	/// provider sets only the ones it supports.
	/// </summary>
	public class AdProviderImplementationFeatures {
		public bool supportsVirtualGoodPromotion;
		public bool supportsReportIAPState;
		public bool supportsMoreApps;
		public bool supportsFullscreenAds;
	}
	
	public abstract class AdProviderImplementationBase : MonoBehaviour, IAdProviderImplementation {
		public bool cacheMoreAppsOnInit;
		public bool cacheAllLocationsOnInit;
		
		[System.Serializable]
		public class LocationSettings {
			public string internalLocationID;
			public bool cache=true;
		}
		
		public LocationSettings location_Default;
		public LocationSettings location_GameStart;
		public LocationSettings location_LevelStart;
		public LocationSettings location_LevelFinished;
		public LocationSettings location_Custom1;
		public LocationSettings location_Custom2;
		
		/// <summary>
		/// Remembers IDs already requested by CacheAllFullscreenAds, so two locations sharing an ID
		/// cache it once; CacheFullscreenAd bypasses this set and the cache flag.
		/// </summary>
		private HashSet<string> locationsCached=new HashSet<string>();
		
		abstract protected void _CacheFullscreenAd(string internalLocationID);
		abstract protected void _ShowFullscreenAd(string internalLocationID);
		abstract protected bool _HasCachedFullscreenAd(string internalLocationID);
		abstract public void ShowMoreApps();
		abstract public void CacheMoreApps();
		abstract public bool HasCachedMoreApps();
		abstract public void ReportIAPState(AdProvider.InAppPurchase iap, AdProvider.InAppPurchaseState state);
	
		abstract public void Init(AdProvider.ImplementationCallbacks callbacks);
		abstract public void DeInit();
		
		abstract public AdProviderImplementationFeatures GetSupportedFeatures();
		
		/// <summary>
		/// Returns null for an AdLocation without a case here, which the public methods treat like
		/// an empty ID and skip.
		/// </summary>
		public string GetInternalLocationID(AdLocation location) {
			switch(location) {
			case AdLocation.Default:		return location_Default.internalLocationID;
			case AdLocation.GameStart:		return location_GameStart.internalLocationID;
			case AdLocation.LevelStart:		return location_LevelStart.internalLocationID;
			case AdLocation.LevelFinished:	return location_LevelFinished.internalLocationID;
			case AdLocation.Custom1:		return location_Custom1.internalLocationID;
			case AdLocation.Custom2:		return location_Custom2.internalLocationID;
			}
			return null;
		}

		protected void InitBase() {
			if(cacheMoreAppsOnInit)
				this.CacheMoreApps();
			if(cacheAllLocationsOnInit)
				this.CacheAllFullscreenAds();
		}

		/// <summary>
		/// Skips locations with an empty ID, with cache turned off, or whose ID was already
		/// recorded; the ID is added before the request is made.
		/// </summary>
		private void _Cache(LocationSettings l) {
			if(!string.IsNullOrEmpty(l.internalLocationID)) {
				if(l.cache && !locationsCached.Contains(l.internalLocationID)) {
					locationsCached.Add(l.internalLocationID);
					_CacheFullscreenAd(l.internalLocationID);
				}
			}
		}
		
		public void ShowFullscreenAd(AdLocation location) {
			string iLocationID=GetInternalLocationID(location);
			if(!string.IsNullOrEmpty(iLocationID)) {
				_ShowFullscreenAd(iLocationID); 
			}
		}
		
		public void CacheAllFullscreenAds() {
			_Cache(location_Default);
			_Cache(location_GameStart);
			_Cache(location_LevelStart);
			_Cache(location_LevelFinished);
			_Cache(location_Custom1);
			_Cache(location_Custom2);
		}
		
		public void CacheFullscreenAd(AdLocation location) {
			string iLocationID=GetInternalLocationID(location);
			if(!string.IsNullOrEmpty(iLocationID)) {
				_CacheFullscreenAd(iLocationID); 
			}
		}
		
		/// <summary>
		/// Returns false when the location has no ID; otherwise the subclass decides.
		/// </summary>
		public bool HasCachedFullscreenAd(AdLocation location) {
			string iLocationID=GetInternalLocationID(location);
			if(!string.IsNullOrEmpty(iLocationID)) {
				return _HasCachedFullscreenAd(iLocationID);
			}
			return false;
		}
		
	}
	
}
