/*
 * Static wrappers forward ad calls from C# to native functions linked into the iOS player through
 * "__Internal" imports. Every public method first checks that the app runs as an iPhone player. On
 * other platforms it does nothing and returns false or zeroed dimensions, so callers can use it
 * unconditionally in the editor. The component itself only keeps its GameObject alive across scene
 * loads.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AATKitBinding : MonoBehaviour {

	/// <summary>
	/// The explicit numbers matter because methods cast these enums to int before the native call,
	/// so renumbering or reordering members changes what the native side receives.
	/// </summary>
	public enum Features
	{
		Banners = 0,
		Fullscreen = 1,
		BannersAndFullscreen = 2
	};

	public enum BannerAlign
	{
		Top = 0,
		Bottom = 1,
		Center = 2
	};

	public struct Dimensions
	{
		public int ScreenWidth;
		public int ScreenHeight;
		public int BannerWidth;
		public int BannerHeight;
	};

	/// <summary>
	/// Private selector for _AATKitGetDims; GetDimensions calls the import once per member to fill
	/// each Dimensions field.
	/// </summary>
	enum WhichDim
	{
		ScreenWidth = 0,
		ScreenHeight = 1,
		BannerWidth = 2,
		BannerHeight = 3
	};

	[DllImport("__Internal")]
	private static extern void _AATKitEnableTestmode(int id);
	[DllImport("__Internal")]
	private static extern void _AATKitInit(int features, bool landScape, bool debug);
	[DllImport("__Internal")]
	private static extern void _AATKitAlignBanner(int alignment);
	[DllImport("__Internal")]
	private static extern void _AATKitPositionBanner(int posX, int posY);
	[DllImport("__Internal")]
	private static extern int _AATKitGetDims(WhichDim which);
	[DllImport("__Internal")]
	private static extern void _AATKitEnableBanner(bool enable);
	[DllImport("__Internal")]
	private static extern void _AATKitEnablePromo(bool enable);
 	[DllImport("__Internal")]
    private static extern bool _AATKitIsFullscreenIncentivized();
  	[DllImport("__Internal")]
    private static extern bool _AATKitShowFullscreen();
  	[DllImport("__Internal")]
    private static extern bool _AATKitIsIncentiveEarned();

	/// <summary>
	/// DontDestroyOnLoad keeps this object, and anything attached to it, from being destroyed when
	/// a new scene loads.
	/// </summary>
	void Start () 
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	public static void EnableTestmode (int id)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_AATKitEnableTestmode(id);
		}
	}

	public static void Initialize(Features features, bool landScape = false, bool debug = false)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_AATKitInit((int)features, landScape, debug);
		}
	}

	public static void AlignBanner(BannerAlign alignment)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_AATKitAlignBanner ((int)alignment);
		}
	}

	public static void PositionBanner(int posX, int posY)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_AATKitPositionBanner (posX, posY);
		}
	}

	/// <summary>
	/// Makes four separate native calls, one per field. Outside iOS every field is 0, so layout
	/// code built on these values gets zeros rather than an error.
	/// </summary>
	public static Dimensions GetDimensions()
	{
		Dimensions dims = new Dimensions();

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			dims.ScreenWidth = _AATKitGetDims(WhichDim.ScreenWidth);
			dims.ScreenHeight = _AATKitGetDims(WhichDim.ScreenHeight);
			dims.BannerWidth = _AATKitGetDims(WhichDim.BannerWidth);
			dims.BannerHeight = _AATKitGetDims(WhichDim.BannerHeight);
		}
		else
		{
			dims.ScreenWidth = 0;
			dims.ScreenHeight = 0;
			dims.BannerWidth = 0;
			dims.BannerHeight = 0;
		}
		
		return dims;
	}

	public static void EnableBanner(bool enable)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_AATKitEnableBanner (enable);
		}
	}

	public static void EnablePromo(bool enable)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_AATKitEnablePromo (enable);
		}
	}

  /// <summary>
  /// These three return false off-device, so game code that grants a reward only when
  /// IsIncentiveEarned is true never grants it in the editor.
  /// </summary>
  public static bool IsFullscreenIncentivized ()
  {
    if (Application.platform == RuntimePlatform.IPhonePlayer)
    {
		return _AATKitIsFullscreenIncentivized();
    }
    else
    {
      return false;
    }
  }

  public static bool ShowFullscreen ()
  {
    if (Application.platform == RuntimePlatform.IPhonePlayer)
    {
		return _AATKitShowFullscreen();
    }
    else
    {
      return false;
    }
  }

  public static bool IsIncentiveEarned()
  {
    if (Application.platform == RuntimePlatform.IPhonePlayer)
    {
		return _AATKitIsIncentiveEarned();
    }
    else
    {
      return false;
    }
  }

}
