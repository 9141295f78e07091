/*
 * Tests game components one at a time. Each test builds GameObjects, adds the component under
 * test, and runs frames or toggles enabled to make it act. It then checks the result, such as
 * scale, sprite IDs, quality settings, vertex colours or animation states.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests : EngineTest
{
	[Fact]
	public void TheTutorialPopupGrowsInThenShrinksOutAndIsDestroyed()
	{
		AnimationCurvesManager curves = new GameObject("curves").AddComponent<AnimationCurvesManager>();
		curves.tutorialInit = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		curves.tutorialDestroy = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0));
		BridgeController bridge = new GameObject("bridge").AddComponent<BridgeController>();
		var popup = new GameObject("popup");
		popup.transform.localScale = new Vector3(2, 2, 2);
		AnimateableDestroy animated = popup.AddComponent<AnimateableDestroy>();

		// The asserted scale of 1 is the popup's own scale of 2 times a curve value of 0.5,
		// halfway up the init curve.
		Frames(3, 0.25f);
		Assert.Equal(1f, popup.transform.localScale.x, 3);
		Assert.True(bridge.isTutorialAnimationRunning);
		Frames(2, 0.25f);
		// The init curve has finished, so the popup is back at its own scale of 2 and the bridge
		// flag is cleared.
		Assert.Equal(2f, popup.transform.localScale.x);
		Assert.False(bridge.isTutorialAnimationRunning);

		animated.AnimatedDestroy();
		Frames(2, 0.25f);
		Assert.Equal(1f, popup.transform.localScale.x, 3);
		Assert.True(bridge.isTutorialAnimationRunning);
		Frames(2, 0.25f);
		Assert.False(bridge.isTutorialAnimationRunning);
		// A destroyed object compares equal to null, so this checks that the popup was destroyed
		// once the destroy curve ended.
		Assert.True(popup == null);
	}

	private static tk2dSprite AddBadgeIcon(Transform row, string name)
	{
		var icon = new GameObject(name);
		// The icon stays inactive while its components are added. BadgeMaterial therefore gets
		// OnEnable only at SetActive(true) below, once the icon is under the row.
		icon.SetActive(false);
		tk2dSprite sprite = icon.AddComponent<tk2dSprite>();
		// Index 0 is "on" and 1 is "off", so a sprite ID of 0 means the badge is shown.
		sprite.spriteNames = new[] { "on", "off" };
		BadgeMaterial badge = icon.AddComponent<BadgeMaterial>();
		badge.idActive = "on";
		badge.idDeactive = "off";
		icon.transform.parent = row;
		icon.SetActive(true);
		return sprite;
	}

	[Fact]
	public void BadgeIconsShowTheBadgesOfTheirMenusLevel()
	{
		BadgeManager manager = new GameObject("badges").AddComponent<BadgeManager>();
		manager.levels.Add(new BadgeManager.LevelBadges { region = 1, level = 2, canUseWood = true, canUseConcrete = true });
		manager.levels.Add(new BadgeManager.LevelBadges { region = 1, level = 3, canUseSteel = true, canUseCable = true });
		BadgeMenu menu = new GameObject("menu").AddComponent<BadgeMenu>();
		menu.region = 1;
		menu.level = 2;
		var row = new GameObject("row");
		row.transform.parent = menu.transform;

		tk2dSprite[] icons = new[] { "Wood", "Steel", "Concrete", "Cable", "Gold" }.Select(n => AddBadgeIcon(row.transform, n)).ToArray();
		EngineHost.Frame();
		// Level 2 allows wood and concrete, so those show (0). Steel, cable and gold, which no
		// level here allows, do not (1).
		Assert.Equal(new[] { 0, 1, 0, 1, 1 }, icons.Select(s => s.spriteId));

		menu.level = 3;
		foreach (tk2dSprite icon in icons)
		{
			// Disabling and re-enabling resends OnEnable, which is how the icons pick up the
			// menu's new level 3.
			icon.GetComponent<BadgeMaterial>().enabled = false;
			icon.GetComponent<BadgeMaterial>().enabled = true;
		}
		Assert.Equal(new[] { 1, 0, 1, 0, 1 }, icons.Select(s => s.spriteId));
	}

	[Theory]
	[InlineData(512, 0)]
	[InlineData(513, 1)]
	public void QualityLevelFollowsTheScreenWidth(int width, int level)
	{
		EngineHost.screenWidth = width;
		// Set to 5 first, so the assertion can only pass if the component changed it: widths up to
		// 512 give 0, and wider ones give 1.
		QualitySettings.SetQualityLevel(5);
		new GameObject("quality").AddComponent<SetQualityLevel>();

		Assert.Equal(level, QualitySettings.GetQualityLevel());
	}

	[Theory]
	[InlineData(3, WaterQuality.High, true)]
	[InlineData(2, WaterQuality.Medium, true)]
	[InlineData(1, WaterQuality.Low, false)]
	public void WaterQualityFollowsTheQualityLevel(int level, WaterQuality quality, bool edgeBlend)
	{
		QualitySettings.SetQualityLevel(level);
		var water = new GameObject("water");
		water.AddComponent<AdjustWaterQuality>();

		Assert.Equal(quality, water.GetComponent<WaterBase>().waterQuality);
		Assert.Equal(edgeBlend, water.GetComponent<WaterBase>().edgeBlend);
	}

	[Fact]
	public void ALowerWaterQualityIsKept()
	{
		QualitySettings.SetQualityLevel(3);
		var water = new GameObject("water");
		// A water quality already lower than the level allows is left as it is rather than raised.
		water.AddComponent<WaterBase>().waterQuality = WaterQuality.Low;
		water.AddComponent<AdjustWaterQuality>();

		Assert.Equal(WaterQuality.Low, water.GetComponent<WaterBase>().waterQuality);
	}

	[Fact]
	public void SpritesGetARandomIdAndFlip()
	{
		tk2dSprite[] sprites = Enumerable.Range(0, 60).Select(i =>
		{
			var go = new GameObject("sprite " + i);
			tk2dSprite sprite = go.AddComponent<tk2dSprite>();
			Tk2dSpriteRandomizer randomizer = go.AddComponent<Tk2dSpriteRandomizer>();
			randomizer.RangeStartIncl = 3;
			randomizer.RangeEndExcl = 6;
			return sprite;
		}).ToArray();
		EngineHost.Frame();

		// IDs come from 3 up to 6, excluded. With 60 sprites, every ID and both flip signs are all
		// but certain to appear.
		Assert.Equal(new[] { 3, 4, 5 }, sprites.Select(s => s.spriteId).Distinct().OrderBy(x => x));
		Assert.Equal(new[] { -1f, 1f }, sprites.Select(s => s.scale.x).Distinct().OrderBy(x => x));
		Assert.All(sprites, s => Assert.Equal(1f, s.scale.z));
	}

	[Fact]
	public void EveryVertexTakesTheSpriteColourEachFrame()
	{
		var go = new GameObject("colored");
		go.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new Vector3[3] };
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		go.AddComponent<setVertexColorsFromSprite>();

		EngineHost.Frame();
		Assert.Equal(Enumerable.Repeat(Color.white, 3), go.GetComponent<MeshFilter>().mesh.colors);
		sprite.color = Color.red;
		EngineHost.Frame();
		Assert.Equal(Enumerable.Repeat(Color.red, 3), go.GetComponent<MeshFilter>().mesh.colors);
	}

	[Fact]
	public void VehiclesAnimateOutOfStep()
	{
		var vehicle = new GameObject("vehicle");
		Animation animation = vehicle.AddComponent<Animation>();
		AnimationState[] states = Enumerable.Range(0, 5).Select(i => EngineHost.AddAnimationState(animation, "drive" + i)).ToArray();
		vehicle.AddComponent<VehicleAnimator>();
		EngineHost.Frame();

		// Each of the five states gets its own random start time and speed, so more than one
		// distinct value is expected.
		Assert.All(states, s => Assert.InRange(s.normalizedTime, 0f, 1f));
		Assert.All(states, s => Assert.InRange(s.speed, 0.75f, 1f));
		Assert.True(states.Select(s => s.speed).Distinct().Count() > 1);
		Assert.True(states.Select(s => s.normalizedTime).Distinct().Count() > 1);
	}
}
