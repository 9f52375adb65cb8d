/*
 * Credits gold cubes bought through in-app purchase. A purchase callback maps the SKU to a store
 * entry and requests a consume; the consume callback adds the entry's amount to the saved
 * "GoldCube" total, closes the wait box, optionally shows a message, and logs analytics.
 * m_consumeItem carries the credited entry from ConsumeProduct to the message callback. When
 * products are retrieved, any still reported as purchased are consumed.
 */
using UnityEngine;

/// <summary>
/// ストア情報のアイテム
/// </summary>
[System.Serializable]
public class GoldStoreItem {
	/// <summary>
	/// ストアアイテムのID
	/// </summary>
	public string m_id = string.Empty;
	/// <summary>
	/// ストアアイテムの名称
	/// </summary>
	public string m_name = string.Empty;
	/// <summary>
	/// ストアアイテムの個数
	/// </summary>
	public int m_amount = 0;
	/// <summary>
	/// ストアアイテムのUIスプライト名
	/// </summary>
	public string m_uiIconName = string.Empty;

	/// <summary>
	/// 購入時のメッセージボックスの表示のオンオフ設定
	/// </summary>
	public bool m_showMessageBox = true;
}
/// <summary>
/// ストア情報データテーブル
/// </summary>
public class DataTableGoldStore : MonoBehaviour {
	public GoldStoreItem[] m_info = null;

	GoldStoreItem m_consumeItem = null;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnPurchasedProduct(GooglePurchaseTemplate purchase) {
		GoldStoreItem item = null;
		foreach(GoldStoreItem it in m_info) {
			if(purchase.SKU == it.m_id) {
				item = it;
				break;
			}
		}
		// SKUs with no matching m_id are ignored.
		if(item == null) {
			return;
		}
		Util.InAppPurchase.Consume(item.m_id);
	}
	void OnPurchasedProductFailed() {
		WaitBox.Close(null);
		MessageBox.Show("Msg/Purchase", "Msg/PaymentCanceled");
	}

	void OnConsumeProduct(GooglePurchaseTemplate purchase) {
		GoldStoreItem item = null;
		foreach(GoldStoreItem it in m_info) {
			if(purchase.SKU == it.m_id) {
				item = it;
				break;
			}
		}
		
		if(item == null) {
			return;
		}
		ConsumeProduct(item, purchase);
	}
	public void ConsumeProduct(GoldStoreItem item, GooglePurchaseTemplate purchase) {
		// Read, add, write; e.g. a saved 120 plus an entry amount of 50 stores 170.
		int goldAmount = Util.SecurePlayerPrefs.GetInt("GoldCube", 0);
		goldAmount += item.m_amount;
		Util.SecurePlayerPrefs.SetInt("GoldCube", goldAmount);
		PlayerPrefs.Save();

		// Kept for Message_OnConsumeProduct, which runs after the wait box closes and needs the
		// amount.
		m_consumeItem = item;
		if(item.m_showMessageBox) {
			WaitBox.Close(Message_OnConsumeProduct);
		} else {
			WaitBox.Close(null);
		}

		// A null purchase means a credit made without a store order, as the gold debug tool does,
		// so it is logged as a test and no product details are fetched.
		if(purchase == null) {
			Util.Analytics.LogEvent("TestPurchased", "TestConsumeProduct", item.m_name);
		} else {
			// 決済成功をログに残す
			Util.Analytics.LogEvent("PurchasedItem", item.m_name, "orderId : " + purchase.orderId);

			GoogleProductTemplate product = Util.InAppPurchase.GetProductDetails(purchase.SKU);
			Util.Analytics.CreateItem("Store", item.m_name, purchase.SKU, "GoldCube", product.price, item.m_amount.ToString(), product.priceCurrencyCode);
		}
	}
	void Message_OnConsumeProduct() {
		// The last argument names the OK handler, which broadcasts a UI refresh.
		MessageBox.Show("Msg/ColdCubeInc", "+" + m_consumeItem.m_amount, Util.Localization.GetTextValue("OK"), "Message_OnConsumeProduct_OK");
	}
	void Message_OnConsumeProduct_OK() {
		Util.Message.Broadcast("OnUpdateUI");
	}
	void OnConsumeProductFailed() {
		WaitBox.Close(Message_ConsumeProductFailed);
	}
	void Message_ConsumeProductFailed() {
	}

	void OnRetriveProducts() {
		foreach(GoldStoreItem it in m_info) {
			if(Util.InAppPurchase.IsProductPurchased(it.m_id)) {
				Util.InAppPurchase.Consume(it.m_id);
			}
		}
	}
}
