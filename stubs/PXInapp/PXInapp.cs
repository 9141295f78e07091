// Stand-in for the PXInapp carrier-billing plug-in (a billing service that can't be had here).
// Its catalogue and terms URL come from catalogue.txt beside it. Payments stay unpaid: a payment
// ends "not validated" (-4) and asks for an SMS code, and every code is refused. Only a test's
// own call (SetNextOutcome, AcceptCode) picks another outcome.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PXInappProduct
{
	public int id;
	public int amount;
	public string priceString;
}

public static class PXInappUnity
{
	/// <summary>
	/// There is no web view here: the URL it would show is logged.
	/// </summary>
	public static void loadWebView(string url)
	{
		Debug.Log("PXInappUnity: would show web view " + url);
	}
}

public class PXInapp
{
	public interface PaymentCallback
	{
		void onPayment(PXInappProduct inappProduct, int result);
	}

	private const int NO_PAYMENT = -2;
	private const int IN_PROGRESS = -1;
	private const int NOT_VALIDATED = -4;
	private const float PAYMENT_SECONDS = 0.5f;

	private static MonoBehaviour _owner;
	private static PaymentCallback _callback;
	private static Dictionary<int, PXInappProduct> _products;
	private static Dictionary<string, string> _urls;
	private static readonly Dictionary<int, int> _payments = new Dictionary<int, int>();
	private static int _smsCodeItem;
	private static int _generation;
	private static int _nextOutcome = NOT_VALIDATED;
	private static string _acceptedCode;

	/// <summary>
	/// A test's own call: the next payment ends with result (the item's id for paid, -3, -4 or -5).
	/// </summary>
	public static void SetNextOutcome(int result)
	{
		_nextOutcome = result;
	}

	/// <summary>
	/// A test's own call: checkPaymentCode accepts code once.
	/// </summary>
	public static void AcceptCode(string code)
	{
		_acceptedCode = code;
	}

	public static void create(MonoBehaviour owner, string appKey, bool testMode)
	{
		_owner = owner;
		_products = new Dictionary<int, PXInappProduct>();
		_urls = new Dictionary<string, string>();
		using (var reader = new StreamReader(typeof(PXInapp).Assembly.GetManifestResourceStream("PXInapp.catalogue.txt")))
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				string[] f = line.Split('\t');
				if (f[0] == "product")
				{
					var product = new PXInappProduct { id = int.Parse(f[1]), amount = int.Parse(f[2]), priceString = f[3] };
					_products[product.id] = product;
				}
				else if (f[0] == "url")
				{
					_urls[f[1]] = f[2];
				}
			}
		}
		Debug.Log("PXInapp: create (test mode " + testMode + ")");
	}

	public static void setPaymentCallback(PaymentCallback callback)
	{
		_callback = callback;
	}

	public static void resume()
	{
		Debug.Log("PXInapp: resume");
	}

	public static void destroy()
	{
		Debug.Log("PXInapp: destroy");
		_products = null;
		_callback = null;
	}

	public static string getUrl(string name)
	{
		string url;
		return _urls != null && _urls.TryGetValue(name, out url) ? url : null;
	}

	/// <summary>
	/// Null for an unknown id, or before create.
	/// </summary>
	public static PXInappProduct getInappProduct(int id)
	{
		PXInappProduct product;
		return _products != null && _products.TryGetValue(id, out product) ? product : null;
	}

	/// <summary>
	/// The id once paid, -1 while a payment is in progress, -2 when there is no payment, else the
	/// code of the last failed attempt.
	/// </summary>
	public static int checkPayment(int id)
	{
		int status;
		return _payments.TryGetValue(id, out status) ? status : NO_PAYMENT;
	}

	/// <summary>
	/// Negative unless a test accepted this code; an accepted code pays the item that asked for it.
	/// </summary>
	public static int checkPaymentCode(string code)
	{
		if (_acceptedCode == null || code != _acceptedCode || _smsCodeItem == 0)
		{
			return -1;
		}
		_acceptedCode = null;
		int id = _smsCodeItem;
		_payments[id] = id;
		_smsCodeItem = 0;
		return id;
	}

	/// <summary>
	/// Returns 0 and reports the outcome through the callback after a little play time.
	/// </summary>
	public static int initiatePayment(int id)
	{
		PXInappProduct product = getInappProduct(id);
		if (product == null || checkPayment(id) == IN_PROGRESS)
		{
			return -1;
		}
		_payments[id] = IN_PROGRESS;
		_owner.StartCoroutine(_Pay(product, _nextOutcome, _generation));
		_nextOutcome = NOT_VALIDATED;
		return 0;
	}

	private static IEnumerator _Pay(PXInappProduct product, int result, int generation)
	{
		for (float played = 0f; played < PAYMENT_SECONDS; played += Time.deltaTime)
		{
			yield return null;
		}
		if (generation != _generation)
		{
			yield break;
		}
		_payments[product.id] = result;
		if (result == NOT_VALIDATED)
		{
			_smsCodeItem = product.id;
		}
		if (_callback != null)
		{
			_callback.onPayment(product, result);
		}
	}

	public static int clearPayment(int id)
	{
		_payments.Remove(id);
		return 0;
	}

	public static int getPaymentAskforSmsCode()
	{
		return _smsCodeItem != 0 ? 1 : 0;
	}

	/// <summary>
	/// Clears every payment, those in progress included, and the SMS-code request.
	/// </summary>
	public static void reset()
	{
		_payments.Clear();
		_smsCodeItem = 0;
		_generation++;
	}
}
