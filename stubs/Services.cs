// Stand-ins for the ad (RevMob), offer-wall (Tapjoy) and in-app billing (Google) services, none of
// which can be reached here. Billing answers unpaid; only a test's own call sets it to answer paid.
using System;
using UnityEngine;

public class RevMobPlugin : MonoBehaviour {
	public void OpenLink() { Debug.Log("RevMob: no ad network here, no link opened"); }
}

public static class TapjoyPlugin {
	public static void ShowOffers() { Debug.Log("Tapjoy: no offer wall here"); }
}

public static class GoogleIABPlugin {
	public static Action<string> purchaseSucceeded, purchaseFailed;
	static bool paid;

	/// <summary>For tests only: what the next purchases answer.</summary>
	public static void AnswerPaidForTest(bool answer) { paid = answer; }

	/// <summary>Raises purchase-failed with the sku, or purchase-succeeded once a test set it paid.</summary>
	public static void PurchaseProduct(string sku) {
		Debug.Log("Billing: " + sku + (paid ? " paid" : " not paid"));
		Action<string> result = paid ? purchaseSucceeded : purchaseFailed;
		if (result != null) result(sku);
	}
}
