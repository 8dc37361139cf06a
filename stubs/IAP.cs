// Stand-in for the in-app purchase plugin (IAP), a billing service (plain stand-in). It answers on a
// later frame, as a store does, and it answers unpaid: a purchase fails and a restore finds nothing.
// Only a test's own call to AnswerPaidForTest makes it answer paid; no start, setting or example does.
using System;
using UnityEngine;

public static class IAP
{
	static string _licenceKey;
	static string _paidProduct;

	public static bool initialised { get { return _licenceKey != null; } }

	public static void init(string androidPublicKey) { _licenceKey = androidPublicKey; }

	public static void AnswerPaidForTest(string productId) { _paidProduct = productId; }

	public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		UnityPlayer.Later(() => {
			if (!initialised) completionHandler(false, "billing is not initialised");
			else if (productId != _paidProduct) completionHandler(false, "payment declined");
			else completionHandler(true, null);
		});
	}

	public static void restoreCompletedTransactions(Action<string> completionHandler)
	{
		UnityPlayer.Later(() => completionHandler(initialised ? _paidProduct : null));
	}
}
