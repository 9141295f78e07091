// Stand-in for Fortumo's Android proxy (a carrier-billing service that can't be had here). No SMS
// can be sent, so every payment is recorded as Failed: nothing is ever billed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FortumoPay
{
	public class FortumoInternalProxy
	{
		public static readonly FortumoInternalProxy instance = new FortumoInternalProxy();

		private static bool _broadcastEnabled;
		private static bool _loggingEnabled;
		private static readonly Queue<long> _broadcastIds = new Queue<long>();
		private readonly List<PaymentResponse> _responses = new List<PaymentResponse>();
		private long _lastMessageId;

		private static void _Log(string message)
		{
			if (_loggingEnabled)
			{
				Debug.Log("Fortumo: " + message);
			}
		}

		public static void EnablePaymentBroadcast(string permission)
		{
			_Log("EnablePaymentBroadcast " + permission);
			_broadcastEnabled = true;
		}

		/// <summary>
		/// The status of the product's latest response, NotSent when there is none.
		/// </summary>
		public static MessageStatus GetNonConsumablePaymentStatus(string serviceId, string appSecret, string productName)
		{
			_Log("GetNonConsumablePaymentStatus " + productName);
			PaymentResponse latest = instance._responses.LastOrDefault(x => x.serviceId == serviceId && x.productName == productName);
			return latest == null ? MessageStatus.NotSent : latest.billingStatus;
		}

		public static bool IsSupportedOperator(string serviceId, string appSecret)
		{
			_Log("IsSupportedOperator " + serviceId);
			return true;
		}

		public static void SetLoggingEnabled(bool loggingEnabled)
		{
			_loggingEnabled = loggingEnabled;
			_Log("logging enabled");
		}

		/// <summary>
		/// The next queued message id, -1 when none is queued.
		/// </summary>
		public static long PullBroadcastMessageId()
		{
			return _broadcastIds.Count > 0 ? _broadcastIds.Dequeue() : -1L;
		}

		public void MakePayment(PaymentRequest request)
		{
			_Log("MakePayment " + request);
			var response = new PaymentResponse {
				billingStatus = MessageStatus.Failed,
				messageId = ++_lastMessageId,
				priceAmount = request.priceAmount,
				priceCurrency = request.priceCurrency,
				productName = request.productName,
				serviceId = request.serviceId
			};
			_responses.Add(response);
			if (_broadcastEnabled)
			{
				_broadcastIds.Enqueue(response.messageId);
			}
		}

		/// <summary>
		/// Calls back with null for an unknown message id.
		/// </summary>
		public void QueryPaymentResponse(long messageId, Action<PaymentResponse> callback)
		{
			_Log("QueryPaymentResponse " + messageId);
			callback(_responses.FirstOrDefault(x => x.messageId == messageId));
		}

		public void QueryPurchaseHistory(string serviceId, string appSecret, Action<List<PaymentResponse>> callback)
		{
			_Log("QueryPurchaseHistory " + serviceId);
			callback(_responses.Where(x => x.serviceId == serviceId).ToList());
		}
	}
}
