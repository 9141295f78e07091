using System.Collections.Generic;

/// <summary>
/// Answers which material badges a level has, from the per-level data the scene sets. A level
/// with no entry has none.
/// </summary>
public class BadgeManager : SingletonMonoBehaviour<BadgeManager>
{
	[System.Serializable]
	public class LevelBadges
	{
		public int region;
		public int level;
		public bool canUseWood;
		public bool canUseSteel;
		public bool canUseConcrete;
		public bool canUseCable;
	}

	public List<LevelBadges> levels;

	private LevelBadges _Get(int region, int level)
	{
		return levels.Find(x => x.region == region && x.level == level) ?? new LevelBadges();
	}

	public bool GetMaterialBadgeCanUseWood(int region, int level)
	{
		return _Get(region, level).canUseWood;
	}

	public bool GetMaterialBadgeCanUseSteel(int region, int level)
	{
		return _Get(region, level).canUseSteel;
	}

	public bool GetMaterialBadgeCanUseConcrete(int region, int level)
	{
		return _Get(region, level).canUseConcrete;
	}

	public bool GetMaterialBadgeCanUseCable(int region, int level)
	{
		return _Get(region, level).canUseCable;
	}
}
