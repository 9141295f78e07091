/*
 * Wraps a native payment proxy behind static methods that only reach it when running on Android.
 * On every other platform the void methods do nothing, and the queries answer at once with fixed
 * results: Billed, true, -1, an empty history or a null response. Payments and lookups that take a
 * callback go through the proxy's instance, while the other calls are static. PaymentRequest
 * carries the purchase parameters into MakePayment, and PaymentResponse carries the results handed
 * to the callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FortumoPay
{
	public class Fortumo
	{
		public static void EnablePaymentBroadcast(string permission)
		{
			if (Application.platform == RuntimePlatform.Android) {
				FortumoInternalProxy.EnablePaymentBroadcast(permission);
			}
		}

        /// <summary>
        /// Off Android every product is reported as Billed without any check, so editor and desktop
        /// runs see each non-consumable as already paid.
        /// </summary>
        public static MessageStatus GetNonConsumablePaymentStatus(string serviceId, string appSecret, string productName) 
        {
			if (Application.platform == RuntimePlatform.Android) {
            	return FortumoInternalProxy.GetNonConsumablePaymentStatus(serviceId, appSecret, productName);
			} 
			return MessageStatus.Billed; 
        }

        /// <summary>
        /// Off Android the callback runs synchronously with null before this method returns, so
        /// callers must accept a null response.
        /// </summary>
        public static void QueryPaymentResponse(long messageId, Action<PaymentResponse> callback)
        {
			if (Application.platform == RuntimePlatform.Android) {
            	FortumoInternalProxy.instance.QueryPaymentResponse(messageId, callback);
			} else {
            	callback(null);
			}
        }

        /// <summary>
        /// Off Android the callback receives an empty, non-null list at once, before this method
        /// returns.
        /// </summary>
        public static void QueryPurchaseHistory(string serviceId, string appSecret, Action<List<PaymentResponse>> callback) 
        {
			if (Application.platform == RuntimePlatform.Android) {
            	FortumoInternalProxy.instance.QueryPurchaseHistory(serviceId, appSecret, callback);	
			} else {
				callback(new List<PaymentResponse>());
			}
        }

        public static bool IsSupportedOperator(string serviceId, string appSecret) 
        {
			if (Application.platform == RuntimePlatform.Android) {
            	return FortumoInternalProxy.IsSupportedOperator(serviceId, appSecret);
			}
			return true;
        }

        public static void SetLoggingEnabled(bool loggingEnabled) 
        {
			if (Application.platform == RuntimePlatform.Android) {
            	FortumoInternalProxy.SetLoggingEnabled(loggingEnabled);
			}
        }

		public static void MakePayment(PaymentRequest request) 
		{
			if (Application.platform == RuntimePlatform.Android) {
            	FortumoInternalProxy.instance.MakePayment(request);
			}
		}

		/// <summary>
		/// Off Android this returns -1L without touching the proxy.
		/// </summary>
		public static long PullBroadcastMessageId()
		{
			if (Application.platform == RuntimePlatform.Android) {
				return FortumoInternalProxy.PullBroadcastMessageId();
			}
			return -1L;
		}
	}

	public class PaymentRequest
	{
		/// <summary>
		/// Nullable fields stay null when unset, and ToString leaves any null field out of its
		/// text.
		/// </summary>
		public bool? consumable;
		public double? creditsMultiplier;
		public string displayString;
		public int? iconAndroidResourceId;
		public string priceAmount;
		public string priceCurrency;
		public string productName;
		public string serviceId;
		public string appSecret;

        /// <summary>
        /// Each set field adds a leading space and its label, while consumable appears only when it
        /// is true; for example, consumable = true and productName = "x" gives "PaymentRequest[
        /// consumable productName:x]".
        /// </summary>
        public override String ToString() {
            // The appSecret value is never printed: when it is set, only the marker secret_is_used
            // appears.
            return string.Format(
                "PaymentRequest[{0}{1}{2}{3}{4}{5}{6}{7}{8}]",
				consumable == true ? " consumable" : string.Empty, /* workaround for Unity Mono's bug when comparing nullable booleans */
                creditsMultiplier  != null ? " creditsMultiplier:"  + creditsMultiplier : string.Empty, 
                displayString      != null ? " displayString:"      + displayString : string.Empty,
                iconAndroidResourceId != null ? " iconAndroidResourceId:" + iconAndroidResourceId : string.Empty,
                productName        != null ? " productName:"        + productName : string.Empty, 
                priceAmount        != null ? " priceAmount:"        + priceAmount : string.Empty,
                priceCurrency      != null ? " priceCurrency:"      + priceCurrency : string.Empty, 
                serviceId          != null ? " serviceId:"          + serviceId : string.Empty,
                appSecret          != null ? " secret_is_used"      : string.Empty);
        }
    }

    public class PaymentResponse
    {
        public MessageStatus billingStatus;
        public string creditAmount;
        public string creditName;
        public long messageId;
        public string paymentCode;
        public string priceAmount;
        public string priceCurrency;
        public string productName;
        public string serviceId;
        public string userId;

        /// <summary>
        /// int.Parse throws when creditAmount is null or not a plain integer, so read this only
        /// when the response carries a numeric amount.
        /// </summary>
        public int creditAmountAsInt
        {
            get
            {
                return int.Parse(creditAmount);
            }
        }

		public override String ToString() {
			return string.Format(
                "PaymentResponse[billingStatus:{0} creditAmount:{1} creditName:{2} messageId:{3} paymentCode:{4} priceAmount:{5} priceCurrency:{6} productName:{7} serviceId:{8} userId:{9}]",
		        billingStatus, 
		        creditAmount,
		        creditName,
		        messageId,
		        paymentCode,
		        priceAmount, 
		        priceCurrency,
		        productName,
		        serviceId,
		        userId);
		}

    }
}
