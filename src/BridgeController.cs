/// <summary>
/// Scene-wide singleton exposing one flag that marks a running tutorial animation.
/// </summary>
public class BridgeController : SingletonMonoBehaviour<BridgeController>
{
	public bool isTutorialAnimationRunning;
}
