/*
 * Drives one shop entry: it shows the product's price, forwards button taps to the store as
 * purchases of its identifier, and swaps the price for a success image once owned.
 */
using UnityEngine.UI;
using UnityEngine;
using RLStoreKitNamespace;

public class InAppView : MonoBehaviour
{
	
	public Text priceLabel;
	public Image successImage;
	public Button buyButton;
	public bool consumable;
	private string identifier;
	public int minSizeBF;
	public int maxSizeBF;

	void Start()
	{
		// Best-fit sizing keeps long localized prices inside the label, between minSizeBF and
		// maxSizeBF.
		priceLabel.resizeTextForBestFit = true;
		priceLabel.resizeTextMinSize    = minSizeBF;
		priceLabel.resizeTextMaxSize    = maxSizeBF;
	}

	public void setIdentifier(string identifier)
	{
		this.identifier = identifier;
		// Each call adds another click listener, so calling it twice makes one tap request two
		// purchases.
		setButtonListener();
	}

	private void setButtonListener()
	{
		buyButton.onClick.AddListener(() => 
			                              {
				// Taps are ignored until isRequested returns true.
				if (RLStoreKit.instance.isRequested())
				{
					RLStoreKit.instance.buyProduct(identifier);
				}
			                              });
	}

	public void setPrice(string price)
	{
		priceLabel.text = price;
	}

	/// <summary>
	/// The price label is hidden rather than changed, so a later setPrice has no visible effect.
	/// </summary>
	public void successPurchase()
	{
		priceLabel.gameObject.SetActive(false);
		successImage.gameObject.SetActive(true);
	}

}
