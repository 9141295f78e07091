/*
 * Tests the AddApptr ad provider and the AATKitBinding calls beneath it. AddProvider fills in the
 * inspector fields and runs one frame so the provider starts. Each test then drives the provider
 * or the binding and checks what reached the native side through the two imported functions. Cache
 * requests are observed through RecordingAddApptr, and shown ads through the collected log lines.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRel.AdProvider;
using UnityEngine;
using Xunit;

public class AddApptrTests : EngineTest
{
	/// <summary>
	/// Reads back, by name, a value the native side recorded from the binding's calls, such as
	/// "testmode", "features" or "banner".
	/// </summary>
	[DllImport("__Internal")]
	private static extern int AATKitStandInGet(string name);
	[DllImport("__Internal")]
	private static extern void AATKitStandInSetDims(int which, int value);

	/// <summary>Records the cache requests that reach the provider.</summary>
	private class RecordingAddApptr : AdProviderImplementation_AddApptr
	{
		public readonly List<string> cached = new List<string>();

		protected override void _CacheFullscreenAd(string internalLocationID)
		{
			cached.Add(internalLocationID);
			base._CacheFullscreenAd(internalLocationID);
		}
	}

	/// <summary>The inspector's choices; the AdProvider starts the provider on the first frame.</summary>
	private static AdProvider AddProvider(bool cacheAllLocationsOnInit = true)
	{
		var ads = new GameObject("ads").AddComponent<RecordingAddApptr>();
		ads.testMode = true;
		ads.testID = 7;
		ads.promos = true;
		ads.cacheAllLocationsOnInit = cacheAllLocationsOnInit;
		// Default gets "menu", and GameStart and LevelStart share "start", which the tests expect
		// to be requested only once. Custom1 has an ID but its cache flag is off.
		ads.location_Default.internalLocationID = "menu";
		ads.location_GameStart.internalLocationID = "start";
		ads.location_LevelStart.internalLocationID = "start";
		ads.location_Custom1.internalLocationID = "custom";
		ads.location_Custom1.cache = false;
		AdProvider provider = ads.gameObject.AddComponent<AdProvider>();
		EngineHost.Frame();
		return provider;
	}

	private static List<string> Cached(AdProvider provider)
	{
		return ((RecordingAddApptr)provider.Implementation).cached;
	}

	[Fact]
	public void OnIPhoneInitShowsAndCachesFullscreenAds()
	{
		EngineHost.platform = RuntimePlatform.IPhonePlayer;
		AdProvider provider = AddProvider();

		Assert.Equal(7, AATKitStandInGet("testmode"));
		Assert.Equal((int)AATKitBinding.Features.Fullscreen, AATKitStandInGet("features"));
		Assert.Equal(1, AATKitStandInGet("promo"));
		// Only the distinct IDs with caching on are requested: "start" once despite two locations,
		// and "custom" not at all.
		Assert.Equal(new[] { "menu", "start" }, Cached(provider));
		provider.Implementation.ShowFullscreenAd(AdLocation.GameStart);
		provider.Implementation.ShowFullscreenAd(AdLocation.LevelFinished);
		Assert.Equal(new[] { "Log: AddApptr: ShowInterstitial: start" }, logs.FindAll(l => l.Contains("ShowInterstitial")));
		Assert.True(provider.Implementation.HasCachedFullscreenAd(AdLocation.Default));
		Assert.False(provider.Implementation.HasCachedFullscreenAd(AdLocation.LevelFinished));
		Assert.True(AATKitBinding.ShowFullscreen());
	}

	[Fact]
	public void CachingFollowsTheInspectorChoices()
	{
		AdProvider provider = AddProvider(false);
		Assert.Empty(Cached(provider));

		// An explicit request caches Custom1 even though its cache flag is off. LevelFinished,
		// which has no ID, requests nothing.
		provider.Implementation.CacheFullscreenAd(AdLocation.Custom1);
		provider.Implementation.CacheFullscreenAd(AdLocation.LevelFinished);
		provider.Implementation.CacheAllFullscreenAds();
		// The second pass adds nothing, so the list ends as custom, menu, start. IDs already
		// cached are not requested again, and the bulk call still skips Custom1.
		provider.Implementation.CacheAllFullscreenAds();
		Assert.Equal(new[] { "custom", "menu", "start" }, Cached(provider));
	}

	[Fact]
	public void OnlyFullscreenAdsAreSupported()
	{
		AdProviderImplementationFeatures features = AddProvider().Implementation.GetSupportedFeatures();

		Assert.True(features.supportsFullscreenAds);
		Assert.False(features.supportsMoreApps || features.supportsReportIAPState || features.supportsVirtualGoodPromotion);
	}

	[Fact]
	public void OnIPhoneTheBindingReachesTheNativeCalls()
	{
		EngineHost.platform = RuntimePlatform.IPhonePlayer;
		AATKitBinding.Initialize(AATKitBinding.Features.Banners, true, true);
		Assert.False(AATKitBinding.ShowFullscreen());
		Assert.Equal(1, AATKitStandInGet("landscape"));
		AATKitBinding.Initialize(AATKitBinding.Features.BannersAndFullscreen);
		Assert.True(AATKitBinding.ShowFullscreen());
		Assert.False(AATKitBinding.IsFullscreenIncentivized());
		Assert.False(AATKitBinding.IsIncentiveEarned());

		AATKitBinding.AlignBanner(AATKitBinding.BannerAlign.Center);
		AATKitBinding.PositionBanner(12, 34);
		AATKitBinding.EnableBanner(true);
		Assert.Equal(new[] { 2, 12, 34, 1 }, new[] { AATKitStandInGet("alignment"), AATKitStandInGet("x"), AATKitStandInGet("y"), AATKitStandInGet("banner") });
		// Indices 0 to 3 are screen width, screen height, banner width and banner height, as the
		// assertion below maps them.
		for (int which = 0; which < 4; which++) AATKitStandInSetDims(which, 100 + which);
		AATKitBinding.Dimensions dims = AATKitBinding.GetDimensions();
		Assert.Equal(new[] { 100, 101, 102, 103 }, new[] { dims.ScreenWidth, dims.ScreenHeight, dims.BannerWidth, dims.BannerHeight });
	}

	[Fact]
	public void ElsewhereTheBindingDoesNothing()
	{
		EngineHost.platform = RuntimePlatform.IPhonePlayer;
		AATKitBinding.EnableTestmode(3);
		AATKitStandInSetDims(0, 640);
		// From here on the platform is not iPhone, so the calls below must not reach the native
		// side. That is why testmode keeps 3 and the width set to 640 reads as 0.
		EngineHost.platform = RuntimePlatform.Android;
		AATKitBinding.EnableTestmode(99);
		AATKitBinding.Initialize(AATKitBinding.Features.Fullscreen);

		Assert.Equal(3, AATKitStandInGet("testmode"));
		Assert.False(AATKitBinding.ShowFullscreen());
		Assert.Equal(0, AATKitBinding.GetDimensions().ScreenWidth);
	}
}
