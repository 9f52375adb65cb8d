/*
 * Shows a store product's title and price on labels at start and each time the component is
 * enabled. A click opens a wait box that is handed Purchase, which buys m_sku.
 */
using UnityEngine;

public class UIButtonPurchase : MonoBehaviour
{
	public string m_sku;
	public UILabel m_itemNameLabel;
	public UILabel m_itemPriceLabel;
	
	private UIButton m_button;
	
	// Use this for initialization
	void Awake ()
	{
		// Missing references fall back to this object's UIButton and the first UILabel found in
		// its children.
		if (m_button == null)
		{
			m_button = GetComponent<UIButton>();
		}
		
		if (m_itemNameLabel == null)
		{
			m_itemNameLabel = GetComponentInChildren<UILabel>();
		}
	}

	// Use this for initialization
	void Start ()
	{
		OnUpdateUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnEnable()
	{
		OnUpdateUI();
	}

	void OnUpdateUI()
	{
		Debug.Log("OnUpdateUI");

		if (string.IsNullOrEmpty(m_sku) || Util.InAppPurchase.IsProductPurchased(m_sku))
		{
			if (m_button != null)
			{
				// The final false leaves the button disabled when no SKU is set or the product is
				// already bought; this method never enables it again.
				m_button.isEnabled = true;
				m_button.isEnabled = false;
			}
		}

		GoogleProductTemplate product = Util.InAppPurchase.GetProductDetails(m_sku);

		// Without product details, both labels keep their current text.
		if (product == null)
			return;
		
		if (m_itemNameLabel != null)
		{
			m_itemNameLabel.text = product.title;
		}
		
		if (m_itemPriceLabel != null)
		{
			m_itemPriceLabel.text = product.price;
		}
	}
	
	public void OnClick()
	{
		WaitBox.Show(Purchase);
	}

	public void Purchase()
	{
		Util.InAppPurchase.Purchase(m_sku);
	}
}
