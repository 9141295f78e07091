using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRel.AdProvider;
using UnityEngine;
using Xunit;

public class AddApptrTests : EngineTest
{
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

	private static RecordingAddApptr AddProvider()
	{
		var ads = new GameObject("ads").AddComponent<RecordingAddApptr>();
		ads.testMode = true;
		ads.testID = 7;
		ads.promos = true;
		ads.cacheAllLocationsOnInit = true;
		ads.location_Default.internalLocationID = "menu";
		ads.location_GameStart.internalLocationID = "start";
		ads.location_LevelStart.internalLocationID = "start";
		ads.location_Custom1.internalLocationID = "custom";
		ads.location_Custom1.cache = false;
		return ads;
	}

	[Fact]
	public void OnIPhoneInitShowsAndCachesFullscreenAds()
	{
		EngineHost.platform = RuntimePlatform.IPhonePlayer;
		RecordingAddApptr ads = AddProvider();
		ads.Init(new AdProvider.ImplementationCallbacks());

		Assert.Equal(7, AATKitStandInGet("testmode"));
		Assert.Equal((int)AATKitBinding.Features.Fullscreen, AATKitStandInGet("features"));
		Assert.Equal(1, AATKitStandInGet("promo"));
		Assert.Equal(new[] { "menu", "start" }, ads.cached);
		ads.ShowFullscreenAd(AdLocation.GameStart);
		ads.ShowFullscreenAd(AdLocation.LevelFinished);
		Assert.Equal(new[] { "Log: AddApptr: ShowInterstitial: start" }, logs.FindAll(l => l.Contains("ShowInterstitial")));
		Assert.True(ads.HasCachedFullscreenAd(AdLocation.Default));
		Assert.False(ads.HasCachedFullscreenAd(AdLocation.LevelFinished));
		Assert.True(AATKitBinding.ShowFullscreen());
		ads.DeInit();
	}

	[Fact]
	public void CachingFollowsTheInspectorChoices()
	{
		RecordingAddApptr ads = AddProvider();
		ads.cacheAllLocationsOnInit = false;
		ads.Init(new AdProvider.ImplementationCallbacks());
		Assert.Empty(ads.cached);

		ads.CacheFullscreenAd(AdLocation.Custom1);
		ads.CacheFullscreenAd(AdLocation.LevelFinished);
		ads.CacheAllFullscreenAds();
		ads.CacheAllFullscreenAds();
		Assert.Equal(new[] { "custom", "menu", "start" }, ads.cached);
	}

	[Fact]
	public void OnlyFullscreenAdsAreSupported()
	{
		AdProviderImplementationFeatures features = AddProvider().GetSupportedFeatures();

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
		EngineHost.platform = RuntimePlatform.Android;
		AATKitBinding.EnableTestmode(99);
		AATKitBinding.Initialize(AATKitBinding.Features.Fullscreen);

		Assert.Equal(3, AATKitStandInGet("testmode"));
		Assert.False(AATKitBinding.ShowFullscreen());
		Assert.Equal(0, AATKitBinding.GetDimensions().ScreenWidth);
	}
}
