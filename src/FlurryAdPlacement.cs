/// <summary>
/// Names three ad placements: a bottom banner, a top banner and full screen.
/// </summary>
public enum FlurryAdPlacement
{
	BannerBottom, BannerTop, FullScreen
}
