/*
 * Checks the Fortumo payment calls against the runtime platform. On Android a payment is recorded
 * and broadcast; its id can be pulled only once, and its response and purchase history can be
 * queried. Off Android each call gives the same fixed answer, whatever the input. Request text and
 * credit parsing are checked separately.
 */
using System;
using System.Collections.Generic;
using FortumoPay;
using UnityEngine;
using Xunit;

public class FortumoTests : EngineTest
{
	[Fact]
	public void OnAndroidAPaymentIsRecordedUnpaidAndBroadcast()
	{
		EngineHost.platform = RuntimePlatform.Android;
		Fortumo.SetLoggingEnabled(true);
		Fortumo.EnablePaymentBroadcast("game.permission.PAYMENT_BROADCAST");
		Fortumo.MakePayment(new PaymentRequest { productName = "sword", serviceId = "svc-j2", appSecret = "s3cret", priceAmount = "1.99", priceCurrency = "EUR" });

		// The first pull returns a positive id and the second returns -1, so a pull uses up the
		// id.
		long messageId = Fortumo.PullBroadcastMessageId();
		Assert.True(messageId > 0);
		Assert.Equal(-1L, Fortumo.PullBroadcastMessageId());
		PaymentResponse response = null;
		Fortumo.QueryPaymentResponse(messageId, r => response = r);
		// The recorded payment is reported as Failed, and the same response object appears in the
		// purchase history.
		Assert.Equal(MessageStatus.Failed, response.billingStatus);
		Assert.Equal("sword", response.productName);
		List<PaymentResponse> history = null;
		Fortumo.QueryPurchaseHistory("svc-j2", "s3cret", h => history = h);
		Assert.Equal(new[] { response }, history);
		Assert.Equal(MessageStatus.Failed, Fortumo.GetNonConsumablePaymentStatus("svc-j2", "s3cret", "sword"));
		Assert.Equal(MessageStatus.NotSent, Fortumo.GetNonConsumablePaymentStatus("svc-j2", "s3cret", "shield"));
		Assert.True(Fortumo.IsSupportedOperator("svc-j2", "s3cret"));
		Assert.Contains(logs, l => l.StartsWith("Log: Fortumo: MakePayment PaymentRequest["));
		// Logging is on, yet no log line may contain the app secret.
		Assert.DoesNotContain(logs, l => l.Contains("s3cret"));
	}

	[Fact]
	public void OffAndroidTheCallsGiveTheirFixedResults()
	{
		// The platform keeps its value from EngineHost.Reset, so the off-Android branch is used.
		Fortumo.EnablePaymentBroadcast("game.permission.PAYMENT_BROADCAST");
		Fortumo.MakePayment(new PaymentRequest { productName = "sword", serviceId = "svc-off" });

		Assert.Equal(-1L, Fortumo.PullBroadcastMessageId());
		Assert.Equal(MessageStatus.Billed, Fortumo.GetNonConsumablePaymentStatus("svc-off", "s", "sword"));
		Assert.True(Fortumo.IsSupportedOperator("svc-off", "s"));
		PaymentResponse response = new PaymentResponse();
		Fortumo.QueryPaymentResponse(1, r => response = r);
		// Off Android the callback receives null, overwriting the preset response.
		Assert.Null(response);
		List<PaymentResponse> history = null;
		Fortumo.QueryPurchaseHistory("svc-off", "s", h => history = h);
		Assert.Empty(history);
	}

	[Fact]
	public void RequestTextShowsOnlySetFieldsAndNeverTheSecret()
	{
		Assert.Equal("PaymentRequest[]", new PaymentRequest().ToString());
		var request = new PaymentRequest { consumable = true, creditsMultiplier = 1.5, displayString = "Gold", productName = "gold", serviceId = "svc", appSecret = "s3cret" };
		// Only set fields appear, in this fixed order; a set secret shows only as secret_is_used.
		Assert.Equal("PaymentRequest[ consumable creditsMultiplier:1.5 displayString:Gold productName:gold serviceId:svc secret_is_used]", request.ToString());
		Assert.DoesNotContain("consumable", new PaymentRequest { consumable = false }.ToString());
	}

	[Fact]
	public void CreditAmountIsReadAsAnInteger()
	{
		Assert.Equal(25, new PaymentResponse { creditAmount = "25" }.creditAmountAsInt);
		// The string is parsed on each read, so non-numeric text throws FormatException.
		Assert.Throws<FormatException>(() => new PaymentResponse { creditAmount = "many" }.creditAmountAsInt);
	}
}
