/*
 * Draws an on-screen test panel for Android in-app purchases. OnGUI shows an Init button, one
 * button per store product that starts a purchase of that SKU, and one per owned purchase that
 * pops up its details. The handler methods map SKUs to game effects. The coin SKU is consumed
 * right after purchase and credits 100 coins only once consumption succeeds. The donation SKU sets
 * Game.IsDonate.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppPurchaseUtilTest : MonoBehaviour {
    class Item
    {
        public const string item_coin_buy_100 = "item_coin_buy_100";
        public const string item_donation = "item_donation";
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    static Dictionary<string, int> fp;
    static Dictionary<string, int> fq;
    private void OnGUI()
    {
        int w = 500;
        int h = 100;

        if( GUILayout.Button("Init", GUILayout.Width(w), GUILayout.Height(h) ) )
        {
            Util.InAppPurchase.Init();
        }

        AndroidInventory ai = Util.InAppPurchase.inventory;
        // Until an inventory exists, only the Init button is drawn.
        if (ai == null)     return;

        if (ai.products != null)
        {
            foreach (GoogleProductTemplate item in ai.products)
            {
                string s = "[P] desc : " + item.description + " price : " + item.price + " pa : " + item.priceAmountMicros + " pc : " + item.priceCurrencyCode + " SKU: " + item.SKU + "\n title : " + item.title;
                if (GUILayout.Button(s, GUILayout.Width(w), GUILayout.Height(h)))
                {
                    Util.InAppPurchase.Purchase(item.SKU);
                }
            }
        }

        if (ai.purchases != null)
        {
            foreach (GooglePurchaseTemplate item in ai.purchases)
            {
                string s = "[Purchase]orderId : " + item.orderId + "\n SKU: " + item.SKU + "\n state: " + item.state + "\n time: " + item.time;

                if( GUILayout.Button( s, GUILayout.Width(w), GUILayout.Height(h) ) )
                {
                    AndroidMessage.Create(item.SKU, s);
                }
            }
        }
    }

    void OnPurchasedProduct(GooglePurchaseTemplate purchase)
    {
        switch (purchase.SKU)
        {
            case Item.item_coin_buy_100:
                // The coin pack is consumable, so it is consumed here; the coins themselves are
                // added in OnConsumeProduct.
                Util.InAppPurchase.Consume(Item.item_coin_buy_100);
                break;
            case Item.item_donation:
                Game.IsDonate = true;
                break;
        }
    }
    void OnPurchasedProductFailed()
    {
    }

    void OnConsumeProduct(GooglePurchaseTemplate purchase)
    {
        switch (purchase.SKU)
        {
            case Item.item_coin_buy_100:
                Game.AddCoins(100);
                break;
            case Item.item_donation:
                Game.IsDonate = true;
                break;
        }
    }
    void OnConsumeProductFailed()
    {
    }

    /// <summary>
    /// After products load, a coin purchase still left unconsumed is consumed now so its coins get
    /// credited. The donation flag is set from ownership, so it is cleared when the donation is not
    /// owned.
    /// </summary>
    void OnRetriveProducts()
    {
        if(Util.InAppPurchase.IsProductPurchased(Item.item_coin_buy_100) == true)
        {
            Util.InAppPurchase.Consume(Item.item_coin_buy_100);
        }

        if (Util.InAppPurchase.IsProductPurchased(Item.item_donation) == true)
        {
            Game.IsDonate = true;
        }else
        {
            Game.IsDonate = false;
        }
    }
}
