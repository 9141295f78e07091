/* Stand-in for the AATKit native ad library (an ad service that can't be had here): the functions
   AATKitBinding imports from "__Internal", built into lib__Internal.so. It keeps what it is told
   and shows nothing. AATKitStandInSetDims and AATKitStandInGet are the host's part. */
#include <string.h>

enum { FEATURES_FULLSCREEN = 1, FEATURES_BANNERS_AND_FULLSCREEN = 2 };

static int testmode_id = -1, features = -1, initialised, landscape, debug;
static int banner_alignment, banner_x, banner_y, banner_enabled, promo_enabled;
static int dims[4];

void _AATKitEnableTestmode(int id) { testmode_id = id; }

void _AATKitInit(int f, int land_scape, int debug_mode)
{
	features = f;
	landscape = land_scape;
	debug = debug_mode;
	initialised = 1;
}

void _AATKitAlignBanner(int alignment) { banner_alignment = alignment; }

void _AATKitPositionBanner(int x, int y) { banner_x = x; banner_y = y; }

int _AATKitGetDims(int which) { return which >= 0 && which < 4 ? dims[which] : 0; }

void _AATKitEnableBanner(int enable) { banner_enabled = enable; }

void _AATKitEnablePromo(int enable) { promo_enabled = enable; }

int _AATKitIsFullscreenIncentivized(void) { return 0; }

int _AATKitShowFullscreen(void)
{
	return initialised && (features == FEATURES_FULLSCREEN || features == FEATURES_BANNERS_AND_FULLSCREEN);
}

int _AATKitIsIncentiveEarned(void) { return 0; }

/* The host's part: sets a size that _AATKitGetDims gives (0 until set). */
void AATKitStandInSetDims(int which, int value)
{
	if (which >= 0 && which < 4) dims[which] = value;
}

/* The host's part: what the stand-in was told, by name; -1 for an unknown name. */
int AATKitStandInGet(const char *name)
{
	const char *names[] = { "testmode", "features", "initialised", "landscape", "debug", "alignment",
		"x", "y", "banner", "promo" };
	int values[] = { testmode_id, features, initialised, landscape, debug, banner_alignment,
		banner_x, banner_y, banner_enabled, promo_enabled };
	for (int i = 0; i < 10; i++)
		if (strcmp(names[i], name) == 0) return values[i];
	return -1;
}
