/*
 * A Unity MonoBehaviour runs an on-screen demo of PXInapp purchases for three items: a game
 * unlock, a pack of arrows and a shield. OnGUI draws whichever page curpage names, and GotoPage
 * switches page and clears binit so the new page runs its one-time setup on its first call. Pages
 * share curitem and inappproduct, so the item picked on the main page carries through the buy,
 * send and result pages. PXInapp reports payment results through onPayment, which maps negative
 * codes to error pages and, on success, credits arrows and saves them to PlayerPrefs. Start must
 * create PXInapp and register the callback before any page queries products.
 */
using UnityEngine;
using System;

public class PixtelDemoMain : MonoBehaviour, PXInapp.PaymentCallback
{
	/// <summary>
	/// Item ids passed to PXInapp; checkPayment returns the id itself once that item is paid, which
	/// is how the pages compare results.
	/// </summary>
	private const int ITEM_UNLOCK = 1;
	private const int ITEM_ARROWS = 2;
	private const int ITEM_SHIELD = 3;

	/// <summary>
	/// Item the current purchase flow is about; set by the main page's buttons and by onPayment,
	/// and read by every sub-page.
	/// </summary>
	private int curitem = ITEM_UNLOCK;
	/// <summary>
	/// Consumable arrow balance, persisted under the "arrow" PlayerPrefs key.
	/// </summary>
	private int arrowcount;

	public enum ePage
	{
		eMain = 0,
		eBuy = 1,
		eBuyWithCode = 2,
		eCode = 3,
		ePaymentInProgress = 4,
		ePaymentOk = 5,
		eSend = 6,
		eSendImpossible = 7,
		eInsufficientCredit = 8,
		eUnknown = 9
	}

	/// <summary>
	/// Page OnGUI draws on each call; change it only through GotoPage so that binit is reset as
	/// well.
	/// </summary>
	private ePage curpage;

	private PXInappProduct inappproduct;
	private PXInappProduct inappUnlock;
	private PXInappProduct inappArrows;
	private PXInappProduct inappShield;
	/// <summary>
	/// Last checkPayment results for the unlock and the shield, passed as addButton's disable
	/// argument, so any value of 0 or more greys the button out and only negative results keep it
	/// clickable.
	/// </summary>
	private int unlock;
	private int unlockshield;
	public GUISkin skin;
	/// <summary>
	/// True once the current page has run its one-time setup.
	/// </summary>
	private bool binit;
	private TouchScreenKeyboard keyboard;
	private String str1;
	private String str2;
	private String str3;
	private String code;
	/// <summary>
	/// Result of the last checkPaymentCode call; a negative value shows the invalid-code message,
	/// and 0 means no attempt yet.
	/// </summary>
	private int ret;

	// Use this for initialization
	void Start ()
	{
		code = string.Empty;

		// PXInapp must exist and the callback must be registered before resume runs and before
		// PageMain asks for products.
		PXInapp.create(this, "YOUR_PXINAPP_APP_KEY", true);

		PXInapp.setPaymentCallback(this);

		arrowcount = 0;

		// Restores the saved arrow balance; GetInt yields 0 when the key is absent, for example
		// after RESET's DeleteAll.
		arrowcount = PlayerPrefs.GetInt("arrow");

		PXInapp.resume();

		GotoPage(ePage.eMain);

	}

	/// <summary>
	/// Draws a centred French line followed by its bracketed English version, and leaves GUI.color
	/// set to color, so callers that draw red text must reset it afterwards.
	/// </summary>
	private void addText(String str, String stren, Color color)
	{
		GUI.color = color;
		GUIStyle centeredStyle = new GUIStyle();
		centeredStyle.alignment = TextAnchor.MiddleCenter;
		centeredStyle.normal.textColor = color;
		GUILayout.Box(str, centeredStyle);
		GUILayout.Box("[EN:" + stren + "]\n", centeredStyle);
	}

	private bool addButton(String str)
	{
		return addButton(str, -1);
	}

	/// <summary>
	/// A disable value of 0 or more draws the button greyed out and unclickable, while -1 (the
	/// one-argument overload) keeps it active; GUI.enabled is restored afterwards so later controls
	/// are unaffected. For example, unlock = 1 after purchase disables the unlock button.
	/// </summary>
	private bool addButton(String str, int disable)
	{
		bool ret = false;
		string name = "\n" + str + "\n";
		GUI.enabled = (disable >= 0 ? false : true);
		ret = GUILayout.Button(name);
		GUI.enabled = true;
		return ret;
	}

	/// <summary>
	/// Unity may call this several times per frame, so each page redraws its whole layout on every
	/// call and relies on binit to avoid repeating its setup.
	/// </summary>
	void OnGUI()
	{
		GUI.skin = skin;
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
		switch(curpage)
		{
		case ePage.eMain:
			Debug.Log("loading main");
			PageMain();
			break;
		case ePage.eBuy:
			PageBuy();
			break;
		case ePage.eBuyWithCode:
			PageBuyWithCode();
			break;
		case ePage.eCode:
			PageCode();
			break;
		case ePage.ePaymentInProgress:
			PagePaymentInProgress();
			break;
		case ePage.ePaymentOk:
			PagePaymentOk();
			break;
		case ePage.eSend:
			PageSend();
			break;
		case ePage.eSendImpossible:
			PageSendImpossible();
			break;
		case ePage.eInsufficientCredit:
			PageInsufficientCredit();
			break;
		case ePage.eUnknown:
			PageUnknown();
			break;
		}
		GUILayout.EndArea();

		// On Android the Escape key, which is the back button, quits the app from any page.
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				Application.Quit();
			}
		}

	}

	private void GotoPage(ePage page)
	{
		curpage = page;
		binit = false;
	}

	private void ReturnToMenu()
	{
		GotoPage(ePage.eMain);
	}


	/// <summary>
	/// Opens the URL PXInapp returns for "CGV", the terms of sale named on the button, in a web
	/// view; does nothing when no URL comes back.
	/// </summary>
	private void GotoCGV()
	{
		String url = PXInapp.getUrl("CGV");
		if(url == null){
			return;
		}
		PXInappUnity.loadWebView(url);

	}

	//MAIN USER PAGE
	private void PageMain()
	{
		if(!binit)
		{
			// If any of the three products is missing, the page returns before binit is set and
			// draws nothing, so the lookup is retried on the next GUI call.
			inappUnlock = PXInapp.getInappProduct(ITEM_UNLOCK);
			inappArrows = PXInapp.getInappProduct(ITEM_ARROWS);
			inappShield = PXInapp.getInappProduct(ITEM_SHIELD);

			if(inappUnlock == null || inappArrows == null || inappShield == null)
			{
				Debug.Log("Loading Main Page failed");
				return;
			}

			//Unlock test game

			unlock = PXInapp.checkPayment(ITEM_UNLOCK);
			// The comparison works because checkPayment returns the item id once the item is paid.
			if(unlock == ITEM_UNLOCK)
			{
				str1 = "Jeu acheté, vous pouvez jouer!\n[EN:The game purchase is successful, you can now play !]";
			}
			else
			{
				str1 = "Acheter le jeu pour " + inappUnlock.priceString + "\n[EN:Purchase the game for " + inappUnlock.priceString + "]";
			}


			//Shields buy test
			unlockshield = PXInapp.checkPayment(ITEM_SHIELD);
			if (unlockshield == ITEM_SHIELD)
			{
				str2 = "Vous possédez votre bouclier\n[EN:You have your shield]";
			}
			else
			{
				str2 = "Acheter votre bouclier pour " + inappShield.priceString + "\n[EN:Buy your shield for " + inappShield.priceString + "]";
			}

			binit = true;
		}


		addText("\nJeu de test PXInapp v1.0.3t", "PXInapp v1.0.3t Test game", Color.white);


		//Unlock test game

		addText("Exemple de démo à débloquer","Demo unlock example", Color.white);

		// Clickable only while unlock is negative, that is, while the game is not yet paid.
		if(addButton(str1, unlock))
		{
			curitem = ITEM_UNLOCK;
		
			// A result of -2 leads to the normal buy page; any other result goes to the retry
			// page, which says an earlier attempt failed and offers code entry.
			int pay = PXInapp.checkPayment(curitem);
			if (pay == -2){
				GotoPage(ePage.eBuy);
			}
			else
			{
				GotoPage(ePage.eBuyWithCode);
			}

		}


		//BuyArrows test / Bouclier


		addText("\nExemple d’achats intégrés", "Inapp purchases example", Color.white);


		// Only zero uses the singular noun; every other count, including 1, uses the plural.
		if(arrowcount == 0)
		{
			addText("Vous avez " + arrowcount + " flèche", "You have " + arrowcount + " arrow", Color.white);
		}
		else
		{
			addText("Vous avez " + arrowcount + " flèches", "You have " + arrowcount + " arrows", Color.white);
		}

		//Arrows

		if(addButton("Acheter " + inappArrows.amount + " flèches pour " + inappArrows.priceString +
			"\n[EN:Purchase " + inappArrows.amount + " arrows for " + inappArrows.priceString + "]"))
		{
			
				// This button is never disabled, so arrows can be bought again and again, unlike
				// the unlock and the shield.
				curitem = ITEM_ARROWS;
				int pay = PXInapp.checkPayment(curitem);
				if (pay == -2){
					GotoPage(ePage.eBuy);
				}
				else
				{
					GotoPage(ePage.eBuyWithCode);
				}
		}

		//Shields

		if(addButton(str2,unlockshield))
		{
			curitem = ITEM_SHIELD;

		
			int pay = PXInapp.checkPayment(curitem);
			if (pay == -2){
				GotoPage(ePage.eBuy);
			}
			else
			{
				GotoPage(ePage.eBuyWithCode);
			}
		}

		// Code entry is offered only while PXInapp reports it is waiting for an SMS code, which is
		// the value 1.
		if (PXInapp.getPaymentAskforSmsCode() == 1)
		{
			addText("\nSi vous avez reçu un SMS avec le code d'activation\n choisir ENTRER CODE", "If you have received an SMS with the activation code\n select ENTER CODE", Color.white);
			if (addButton("ENTRER CODE\n[EN:ENTER CODE]"))
			{
				GotoPage(ePage.eCode);
			}
		}

		GUILayout.FlexibleSpace();
		// Clears PXInapp state and all PlayerPrefs, including the saved arrow count, then
		// re-enters the main page so that binit forces payment state to be re-read.
		if(addButton("RESET (test seulement)\n[EN:RESET (test mode only]"))
		{
			arrowcount = 0;
			PXInapp.reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
			GotoPage(ePage.eMain);
		}
	}

	//SUB PAGES

	private void PageBuy()
	{
		if(!binit)
		{
			// Caches the selected item's product for this page; if it is null, the page draws
			// nothing and retries on the next call.
			inappproduct = PXInapp.getInappProduct(curitem);
			if(inappproduct == null)
			{
				return;
			}
			binit = true;
		}

		switch (curitem)
		{
			//Unlock
		case ITEM_UNLOCK:
			addText("Choisir CONFIRMER pour acheter le jeu " + inappproduct.priceString, "Click CONFIRM to buy the game for " + inappproduct.priceString, Color.white);
			break;
			//BuyArrows
		case ITEM_ARROWS:
			addText("Choisir CONFIRMER pour acheter " + inappproduct.amount + " flèches pour " + inappproduct.priceString, "Click CONFIRM to buy " + inappproduct.amount + " arrows for " + inappproduct.priceString, Color.white);
			break;
		case ITEM_SHIELD:
			addText("Choisir CONFIRMER pour acheter votre bouclier " + inappproduct.priceString, "Click CONFIRM to buy your shield for " + inappproduct.priceString, Color.white);
			break;
		}

		// CONFIRM only changes page; the payment itself starts in PageSend's setup.
		if(addButton("CONFIRMER\n[EN:CONFIRM]"))
		{
			GotoPage(ePage.eSend);
		}

		if(addButton("Conditions générales de vente\n[EN:General terms and conditions of sale]"))
		{
			GotoCGV();
		}

		if(addButton("RETOUR\n[EN:BACK]"))
		{
			ReturnToMenu();
		}


	}

	private void PageBuyWithCode()
	{
		if(!binit)
		{
			inappproduct = PXInapp.getInappProduct(curitem);
			if(inappproduct == null)
			{
				return;
			}
			binit = true;
		}

		// Reached when checkPayment was not -2 on the main page, or when onPayment reports -4.
		addText("Votre achat n'a pas été validé.\nVous étiez peut être hors couverture, ou credit insuffisant.", "Your purchase could not be completed.\nMaybe you had no signal, or insufficient credit.\n", Color.white);


		switch (curitem)
		{
			//Unlock
		case ITEM_UNLOCK:
			addText("Choisir CONFIRMER pour acheter le jeu " + inappproduct.priceString, "Click CONFIRM to buy the game for " + inappproduct.priceString, Color.white);
			break;
			//BuyArrows
		case ITEM_ARROWS:
			addText("Choisir CONFIRMER pour acheter " + inappproduct.amount + " flèches pour " + inappproduct.priceString, "Click CONFIRM to buy " + inappproduct.amount + " arrows for " + inappproduct.priceString, Color.white);
			break;
		case ITEM_SHIELD:
			addText("Choisir CONFIRMER pour acheter votre bouclier " + inappproduct.priceString, "Click CONFIRM to buy your shield for " + inappproduct.priceString, Color.white);
			break;
		}

		if(addButton("CONFIRMER\n[EN:CONFIRM]"))
		{
			GotoPage(ePage.eSend);
		}
		if (PXInapp.getPaymentAskforSmsCode() == 1)
		{
			addText("\nSi vous avez reçu un SMS avec le code d'activation choisir ENTRER CODE", "If you have received an SMS with the activation code select ENTER CODE", Color.white);
			if (addButton("ENTRER CODE\n[EN:ENTER CODE]"))
			{
				GotoPage(ePage.eCode);
			}
		}

		if(addButton("RETOUR\n[EN:BACK]"))
		{
			ReturnToMenu();
		}

	}

	private void PageCode()
	{
		if(!binit)
		{
			ret = 0;
			// The numeric keypad opens once on entry, and ret is reset so an earlier failure
			// message is cleared.
			keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.NumberPad);
			binit = true;
		}

		if(keyboard.done)
		{
			code = keyboard.text;

			ret = PXInapp.checkPaymentCode(code);
			// A result of 0 or more counts as accepted and shows the success page for curitem.
			if(ret >= 0)
			{

				GotoPage(ePage.ePaymentOk);
			}
		}

		if(ret < 0)
		{
			addText("Le code " + code + " est incorrect.", "The code " + code + " is invalid.", Color.red);
			// Resets the colour after the red text, because addText leaves GUI.color set.
			GUI.color = Color.white;
			if(addButton("ENTRER CODE\n[EN:ENTER CODE]"))
			{
				keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.NumberPad);
			}
		}

		addText("Si vous avez reçu un code d'activation par SMS entrez le.", "If you have received an activation code by SMS, enter it.", Color.white);


		if (addButton("MENU\n[EN:MENU]"))
		{
			ReturnToMenu();
		}

	}

	private void PagePaymentInProgress()
	{
		if(!binit)
		{
			binit = true;
		}

		addText("Un paiment est déjà en cours...", "A purchase is already in progress...\n", Color.white);


		if(addButton("MENU\n[EN:MENU]"))
		{
			ReturnToMenu();
		}

	}

	private void PagePaymentOk()
	{
		if(!binit)
		{
			inappproduct = PXInapp.getInappProduct(curitem);
			if(inappproduct == null)
			{
				return;
			}
			binit = true;
		}
		switch (curitem)
		{
			//Unlock
		case ITEM_UNLOCK:
			addText("Le paiement est accepté\n Vous venez d'obtenir votre jeu!" , "Payment is accepted\nYou now have access to the full game!", Color.white);
			break;
			//BuyArrows
		case ITEM_ARROWS:
			addText("Le paiement est accepté\n Vous venez d'obtenir " + inappproduct.amount + " flèches supplémentaire", "Payment is accepted\nYou now have " + inappproduct.amount + " additionnal arrows", Color.white);
			break;
		case ITEM_SHIELD:
			addText("Le paiement est accepté\n Vous venez d'obtenir votre bouclier", "Payment is accepted\nYou now have your shield", Color.white);
			break;
		}

		if(addButton("MENU\n[EN:MENU]"))
		{
			ReturnToMenu();
		}

	}

	private void PageSend()
	{
		if(!binit)
		{
			// Setup order: -1 means a payment is already pending, a result equal to curitem means
			// the item is already paid, and otherwise initiatePayment starts a payment, with a
			// negative return showing the failure page. binit is set only after that, so
			// initiatePayment runs once per visit.
			if(PXInapp.checkPayment(curitem) == -1)
			{
				GotoPage(ePage.ePaymentInProgress);
				return;
			}
			if (PXInapp.checkPayment(curitem) == curitem)
			{
				GotoPage(ePage.ePaymentOk);
				return;
			}

			if(PXInapp.initiatePayment(curitem) < 0)
			{
				GotoPage(ePage.eSendImpossible);
				return;
			}
			binit = true;
		}

		addText("La demande de paiement est en cours,\n veuillez patienter quelques secondes...", "Payment in progress,\n please wait a few seconds...", Color.white);

		// BACK only changes page; onPayment still switches to a result page when the result
		// arrives.
		if(addButton("RETOUR\n[EN:BACK]"))
		{
			ReturnToMenu();
		}

	}

	private void PageSendImpossible()
	{
		if(!binit)
		{
			inappproduct = PXInapp.getInappProduct(curitem);
			if(inappproduct == null)
			{
				return;
			}
			binit = true;
		}

		switch (curitem)
		{
			//Unlock
		case ITEM_UNLOCK:
			addText("Le paiement du jeu n'a pu se faire correctement!", "The purchase failed !", Color.red);
			break;
			//BuyArrows
		case ITEM_ARROWS:
			addText("Le paiement des " + inappproduct.amount + " flèches n'a pu se faire correctement!", "The purchase of " + inappproduct.amount + " arrows failed !", Color.red);
			break;
		case ITEM_SHIELD:
			addText("Le paiement de votre bouclier n'a pu se faire correctement!", "The purchase of your shield failed !", Color.red);
			break;
		}

		addText("Peut-être étiez vous hors couverture ?", "Maybe you had no signal ?", Color.red);
		addText("\n\nVous pouvez réessayer maintenant ou plus tard en renouvelant\n votre achat sur le menu principal.\n" , "You can retry now or later by reinitiating your purchase\n on the main menu.", Color.white);


		if(addButton("MENU\n[EN:MENU]"))
		{
			ReturnToMenu();
		}

	}

	/// <summary>
	/// Has no setup step; the text and button are fixed.
	/// </summary>
	private void PageInsufficientCredit()
	{
		addText("Vous n'avez pas assez de crédit pour poursuivre votre achat.", "You do not have enough credit to continue your purchase.", Color.red);


		if(addButton("MENU\n[EN:MENU]"))
		{
			ReturnToMenu();
		}
	}

	private void PageUnknown()
	{
		addText("L'achat n'a pu se faire correctement!", "The purchase failed !", Color.red);

		if(addButton("MENU\n[EN:MENU]"))
		{
			ReturnToMenu();
		}
	}


	//DELEGATE METHODS

	public void onPayment(PXInappProduct inappProduct, int result)
	{

		// Negative results pick an error page: -3 gives the send-impossible page, -4 the retry
		// page with code entry, -5 insufficient credit, and any other negative value the generic
		// failure page.
		if(result < 0)
		{
			ePage errorPage = ePage.eUnknown;
			switch(result)
			{
			case -3:
				errorPage = ePage.eSendImpossible;
				break;
			case -4:
				errorPage = ePage.eBuyWithCode;
				break;
			case -5:
				errorPage = ePage.eInsufficientCredit;
				break;
			}
			GotoPage(errorPage);
		}
		else
		{
			//success
			curitem =  inappProduct.id;
			// On success, curitem is taken from the reported product, so the success page
			// describes the item actually paid; an id other than the three known ones shows the
			// generic failure page.
			switch (curitem)
			{
				//Unlock
			case ITEM_UNLOCK:
				GotoPage(ePage.ePaymentOk);
				break;
				//BuyArrows
			case ITEM_ARROWS:
				// Arrows are consumable: the pack amount is added, the payment is cleared with
				// PXInapp (a negative result is only logged), and the balance is saved at once.
				// For example, 5 arrows plus a pack of 10 stores 15 under "arrow".
				arrowcount += inappProduct.amount;
				int ret = PXInapp.clearPayment(curitem);
				if (ret < 0)
				{
					Debug.LogWarning("Alert clearPayment:" + ret);
				}
				PlayerPrefs.SetInt("arrow", arrowcount);
				PlayerPrefs.Save();

				GotoPage(ePage.ePaymentOk);
				break;
			case ITEM_SHIELD:
				GotoPage(ePage.ePaymentOk);
				break;
			default:
				GotoPage(ePage.eUnknown);
				break;
			}
		}



	}

	private void OnApplicationQuit()
	{
		// Releases PXInapp when the app quits; Start's create is its counterpart.
		PXInapp.destroy();
	}

	private void OnApplicationFocus(bool focusStatus)
	{
		if(focusStatus)
		{
			// Resumes PXInapp whenever the app regains focus, as Start does on launch.
			PXInapp.resume();
		}
	}
}
