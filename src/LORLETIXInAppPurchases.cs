/*
 * Callback contract for purchase outcomes, each identified by the product's sku string.
 */
using UnityEngine;

public interface LORLETIXInAppPurchases
{
	void PurchaseSuccessful (string sku);

	void PurchaseFailed (string sku);
}
