/*
 * Places in the game flow that fullscreen ads are cached and shown for, plus two custom slots.
 */
namespace TordeRel.AdProvider
{
	public enum AdLocation
	{
		Default,
		GameStart,
		LevelStart,
		LevelFinished,
		Custom1,
		Custom2
	}
}
