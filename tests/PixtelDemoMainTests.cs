using System.Linq;
using UnityEngine;
using Xunit;

public class PixtelDemoMainTests : EngineTest
{
	private static PixtelDemoMain StartDemo()
	{
		PixtelDemoMain demo = new GameObject("demo").AddComponent<PixtelDemoMain>();
		EngineHost.Frame();
		return demo;
	}

	[Fact]
	public void MainPageShowsTheCatalogueAndTheArrowCount()
	{
		StartDemo();

		Assert.Contains("Vous avez 0 flèche", Drawn(false));
		string[] buttons = Drawn(true);
		Assert.Contains(buttons, b => b.Contains("Acheter le jeu pour 0,99 €"));
		Assert.Contains(buttons, b => b.Contains("Acheter 10 flèches pour 0,99 €"));
		Assert.Contains(buttons, b => b.Contains("Acheter votre bouclier pour 1,99 €"));
	}
}
