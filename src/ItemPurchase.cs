/*
 * Handles in-app purchase callbacks for two products. A bought coin pack is consumed rather than
 * credited, and its 100 coins are added only when the consume callback arrives. The donation is
 * not consumed here; it only sets the donate flag, which OnRetriveProducts also sets or clears
 * from the store's purchase record.
 */
using UnityEngine;

public class ItemPurchase : MonoBehaviour
{
	/// <summary>
	/// 販売stringID
	/// </summary>
	private class Item
	{
		public const string item_coin_buy_100 = "item_coin_buy_100";
		public const string item_donation = "item_donation";
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		Util.InAppPurchase.Init();		
	}
	
	/// <summary>
	/// OnPurchasedProduct
	/// </summary>
	/// <param name="purchase">Purchase.</param>
	void OnPurchasedProduct( GooglePurchaseTemplate purchase)
	{		
		switch(purchase.SKU)
		{
		case Item.item_coin_buy_100:
			Util.InAppPurchase.Consume(Item.item_coin_buy_100);
			break;
		case Item.item_donation:
			Game.IsDonate = true;
			break;
		}
	}
	
	/// <summary>
	/// OnPurchasedProductFailed
	/// </summary>
	void OnPurchasedProductFailed()
	{
		
	}

	/// <summary>
	/// OnConsumeProduct
	/// </summary>
	/// <param name="purchase">Purchase.</param>
	void OnConsumeProduct( GooglePurchaseTemplate purchase)
	{		
		switch(purchase.SKU)
		{
		case Item.item_coin_buy_100:
			Game.AddCoins(100);
			break;
		case Item.item_donation:
			Game.IsDonate = true;
			break;
		}


	}

	/// <summary>
	/// OnConsumeProductFailed
	/// </summary>
	void OnConsumeProductFailed()
	{
		
	}

	/// <summary>
	/// OnRetriveProducts
	/// </summary>
	void OnRetriveProducts()
	{
		bool flag;
		
		//--- CHECKING PRODUCTS
		flag = Util.InAppPurchase.IsProductPurchased(Item.item_coin_buy_100);
		// A coin pack still owned when products are listed is consumed here, so its coins are
		// granted through OnConsumeProduct.
		if(flag )
		{
			//--- CONSUMING PRODUCTS 
			Util.InAppPurchase.Consume(Item.item_coin_buy_100);
		}

		flag = Util.InAppPurchase.IsProductPurchased(Item.item_donation);
		if(flag )
		{
			Game.IsDonate = true;
		}
		else
		{
			Game.IsDonate = false;
		}
		
	}
}
