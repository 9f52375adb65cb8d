/*
 * Wraps the billing store in static calls: Init connects and keeps the store's inventory, Purchase
 * and Consume broadcast a success message carrying the purchase or a failure message, and the two
 * lookups search the kept inventory by SKU, giving false or null until Init has connected.
 */
using UnityEngine;

namespace Util
{
	// 課金ストアの窓口. 結果は Message.Broadcast で知らせる.
	public class InAppPurchase
	{
		public static AndroidInventory inventory = null;

		public static void Init()
		{
			if (BillingStore.Connect())
			{
				inventory = BillingStore.Inventory;
				// A failed connect broadcasts nothing and leaves inventory null.
				Message.Broadcast("OnRetriveProducts");
			}
		}

		public static void Purchase(string sku)
		{
			// A null purchase counts as a failure.
			GooglePurchaseTemplate purchase = BillingStore.Purchase(sku);
			if (purchase != null)
			{
				Message.Broadcast("OnPurchasedProduct", purchase);
			}
			else
			{
				Message.Broadcast("OnPurchasedProductFailed");
			}
		}

		public static void Consume(string sku)
		{
			GooglePurchaseTemplate purchase = BillingStore.Consume(sku);
			if (purchase != null)
			{
				Message.Broadcast("OnConsumeProduct", purchase);
			}
			else
			{
				Message.Broadcast("OnConsumeProductFailed");
			}
		}

		// 接続前は何も買っていない
		public static bool IsProductPurchased(string sku)
		{
			if (inventory != null)
			{
				foreach (GooglePurchaseTemplate purchase in inventory.purchases)
				{
					if (purchase.SKU == sku)
					{
						return true;
					}
				}
			}
			return false;
		}

		public static GoogleProductTemplate GetProductDetails(string sku)
		{
			if (inventory != null)
			{
				// Linear search; with two products of the same SKU, the first one is returned.
				foreach (GoogleProductTemplate product in inventory.products)
				{
					if (product.SKU == sku)
					{
						return product;
					}
				}
			}
			return null;
		}
	}
}
