/*
 * Drives the PixtelDemoMain purchase screens on Android by pressing labelled buttons, typing codes
 * and running frames, then reads the drawn texts from EngineHost.drawn. PXInapp.SetNextOutcome
 * picks what the next purchase reports. EngineTest leaves it at -4 with no code accepted, which
 * gives the unvalidated page. Purchases and arrow counts last through PlayerPrefs and PXInapp
 * until RESET.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PixtelDemoMainTests : EngineTest
{
	/// <summary>
	/// Item numbers passed to PXInapp for the game unlock and for the arrows.
	/// </summary>
	private const int ITEM_UNLOCK = 1;
	private const int ITEM_ARROWS = 2;

	public PixtelDemoMainTests()
	{
		EngineHost.platform = RuntimePlatform.Android;
	}

	private static void StartDemo()
	{
		new GameObject("demo").AddComponent<PixtelDemoMain>();
		EngineHost.Frame();
	}

	private static void Press(string label)
	{
		EngineHost.PressButton(label);
		// Two frames after each press, before drawn texts are read.
		Frames(2);
	}

	private static bool Shows(string text)
	{
		return EngineHost.drawn.Any(d => d.text.Contains(text));
	}

	/// <summary>Buys the item behind label and lets the stand-in report its outcome.</summary>
	private static void Buy(string label)
	{
		Press(label);
		Press("CONFIRMER");
		// The one-second frame lets the payment report its outcome; the two frames after it show
		// the result page.
		EngineHost.Frame(1f);
		Frames(2);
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
		// ENTRER CODE only appears after an unvalidated purchase.
		Assert.DoesNotContain(buttons, b => b.Contains("ENTRER CODE"));
	}

	[Fact]
	public void AnUnpaidPurchaseLeadsToTheRetryPageAndAWrongCodeIsRefused()
	{
		StartDemo();
		Press("Acheter le jeu");
		Assert.True(Shows("Choisir CONFIRMER pour acheter le jeu 0,99 €"));
		Press("CONFIRMER");
		Assert.True(Shows("La demande de paiement est en cours"));

		EngineHost.Frame(1f);
		Frames(2);
		// After this result, the game button leads back to this page, and the main page gains
		// ENTRER CODE.
		Assert.True(Shows("Votre achat n'a pas été validé."));
		Press("RETOUR");
		Assert.Contains(Drawn(true), b => b.Contains("ENTRER CODE"));
		Press("Acheter le jeu");
		Assert.True(Shows("Votre achat n'a pas été validé."));

		Press("ENTRER CODE");
		Assert.True(EngineHost.TypeOnKeyboard("1234"));
		Frames(2);
		// A refused code is drawn in red.
		Assert.Contains(EngineHost.drawn, d => d.text == "Le code 1234 est incorrect." && d.color.Equals(Color.red));
		Press("MENU");
		Assert.Contains("Vous avez 0 flèche", Drawn(false));
	}

	[Fact]
	public void ConfirmingWhileAPaymentIsInProgressSaysSo()
	{
		StartDemo();
		Press("Acheter le jeu");
		Press("CONFIRMER");
		// Leaving the page does not end the pending payment, so confirming again shows the
		// in-progress message.
		Press("RETOUR");
		Press("Acheter le jeu");
		Press("CONFIRMER");
		Frames(1);

		Assert.True(Shows("Un paiment est déjà en cours..."));
	}

	[Fact]
	public void PaidArrowsAreAddedSavedAndCanBeBoughtAgain()
	{
		StartDemo();
		PXInapp.SetNextOutcome(ITEM_ARROWS);
		Buy("Acheter 10 flèches");

		Assert.True(Shows("Vous venez d'obtenir 10 flèches supplémentaire"));
		Assert.Equal(10, PlayerPrefs.GetInt("arrow"));
		// Checking the arrows afterwards gives -2, the same value the game unlock gives after
		// RESET.
		Assert.Equal(-2, PXInapp.checkPayment(ITEM_ARROWS));
		Press("MENU");
		Assert.Contains("Vous avez 10 flèches", Drawn(false));

		new GameObject("demo again").AddComponent<PixtelDemoMain>();
		EngineHost.Frame();
		// A new demo instance reads 10 arrows from PlayerPrefs; both instances draw the count.
		Assert.Equal(2, Drawn(false).Count(t => t == "Vous avez 10 flèches"));
	}

	[Fact]
	public void APaidGameDisablesItsButton()
	{
		StartDemo();
		PXInapp.SetNextOutcome(ITEM_UNLOCK);
		Buy("Acheter le jeu");
		Assert.True(Shows("Vous venez d'obtenir votre jeu!"));
		Press("MENU");

		// The bought game's button is drawn disabled, while the arrows stay buyable.
		DrawnControl game = EngineHost.drawn.Single(d => d.text.Contains("Jeu acheté"));
		Assert.False(game.enabled);
		Assert.Contains(EngineHost.drawn, d => d.text.Contains("flèches pour") && d.enabled);
	}

	[Theory]
	[InlineData(-3, "Le paiement du jeu n'a pu se faire correctement!")]
	[InlineData(-5, "Vous n'avez pas assez de crédit pour poursuivre votre achat.")]
	[InlineData(-7, "L'achat n'a pu se faire correctement!")]
	public void AFailedPaymentShowsItsPage(int result, string page)
	{
		StartDemo();
		PXInapp.SetNextOutcome(result);
		// Each result code leads to its own page.
		Buy("Acheter le jeu");

		Assert.True(Shows(page));
	}

	[Fact]
	public void AnAcceptedCodeShowsPaymentOk()
	{
		StartDemo();
		// The default outcome leaves the shield unvalidated, so entering an accepted code
		// completes it.
		Buy("Acheter votre bouclier");
		PXInapp.AcceptCode("4321");
		Press("ENTRER CODE");
		EngineHost.TypeOnKeyboard("4321");
		Frames(2);

		Assert.True(Shows("Vous venez d'obtenir votre bouclier"));
	}

	[Fact]
	public void ResetClearsArrowsPaymentsAndPrefs()
	{
		StartDemo();
		PXInapp.SetNextOutcome(ITEM_ARROWS);
		Buy("Acheter 10 flèches");
		Press("MENU");
		Buy("Acheter le jeu");
		Press("RETOUR");

		// RESET clears the arrows, the game payment and the arrow pref, and drops the ENTRER CODE
		// button.
		Press("RESET");
		Assert.Contains("Vous avez 0 flèche", Drawn(false));
		Assert.DoesNotContain(Drawn(true), b => b.Contains("ENTRER CODE"));
		Assert.Equal(-2, PXInapp.checkPayment(ITEM_UNLOCK));
		Assert.Equal(0, PlayerPrefs.GetInt("arrow"));
	}

	[Fact]
	public void TermsBackKeyAndFocusReachTheBillingService()
	{
		StartDemo();
		Press("Acheter le jeu");
		Press("Conditions générales de vente");
		// The terms button logs the web view request with its page address.
		Assert.Contains("Log: PXInappUnity: would show web view http://localhost/cgv.html", logs);

		EngineHost.SendApplicationMessage("OnApplicationFocus", false);
		// Each focus message logs one resume, whether focus is lost or regained.
		Assert.Equal(1, logs.Count(l => l == "Log: PXInapp: resume"));
		EngineHost.SendApplicationMessage("OnApplicationFocus", true);
		Assert.Equal(2, logs.Count(l => l == "Log: PXInapp: resume"));

		// Holding Escape quits the application and destroys the billing service.
		EngineHost.HoldKey(KeyCode.Escape);
		EngineHost.Frame();
		Assert.True(EngineHost.isQuitting);
		Assert.Contains("Log: PXInapp: destroy", logs);
	}
}
