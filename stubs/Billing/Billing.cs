// Stand-in for the Google Play billing plug-in: templates, inventory, message box, and a store that always answers unpaid.
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate
{
	public string SKU;
	public string title;
	public string description;
	public string price;
	public long priceAmountMicros;
	public string priceCurrencyCode;
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string orderId;
	public int state;
	public long time;
}

public class AndroidInventory
{
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
}

public class AndroidMessage
{
	public static AndroidMessage Last;
	public string title;
	public string message;

	public static AndroidMessage Create(string title, string message)
	{
		Debug.Log("AndroidMessage: " + title + ": " + message);
		return Last = new AndroidMessage { title = title, message = message };
	}
}

// Our own small store API: nothing is ever paid here; only test code adds purchases to Inventory.
public static class BillingStore
{
	public static AndroidInventory Inventory;

	public static bool Connect()
	{
		if (Inventory == null)
		{
			Inventory = new AndroidInventory();
		}
		return true;
	}

	public static GooglePurchaseTemplate Purchase(string sku)
	{
		Debug.Log("Billing: purchase of " + sku + " not paid");
		return null;
	}

	public static GooglePurchaseTemplate Consume(string sku)
	{
		GooglePurchaseTemplate p = Inventory == null ? null : Inventory.purchases.Find(x => x.SKU == sku);
		if (p != null)
		{
			Inventory.purchases.Remove(p);
		}
		return p;
	}
}
