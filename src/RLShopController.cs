/*
 * Runs the purchase shop. It binds store identifiers to item views by index, and switches between
 * the item list, an error panel and a network panel depending on connectivity and store errors. It
 * fills in prices and owned state from the product list. Once Start has run, closing the network
 * panel hides the whole shop, and re-enabling it re-checks the connection.
 */
using UnityEngine;
using UnityEngine.UI;
using RLStoreKitNamespace;

public class RLShopController : RLStoreKitController {

	public GameObject inAppPanel;
	public InAppView[] inAppViewsArray;
	/// <summary>
	/// Stays false until Start sets it, so the OnEnable that runs before the first Start leaves the
	/// panels alone.
	/// </summary>
	bool extendShopObject;

	public void Start()
	{
		base.Start();

		extendShopObject = true;

		if (inAppPanel != null)
		{
			inAppPanel.SetActive(true);
		}
		
		// Identifier i goes to view i. The check requires only that both are non-empty, so the
		// views array must be at least as long as identifiers.
		if (identifiers.Length > 0 && inAppViewsArray.Length > 0)
		{
			for (int i = 0; i < identifiers.Length; i++)
			{
				inAppViewsArray[i].setIdentifier(identifiers[i]);
			}

		}

		// With no connection, the item list is hidden and only the network panel shows.
		if (!RLStoreKit.instance.isReachableConnection())
		{
			if (inAppPanel != null)
			{
				inAppPanel.SetActive(false);
			}

			if (networkPanel != null)
			{
				networkPanel.SetActive(true);
			}
		}

		if (errorCloseButton != null && errorPanel != null)
		{
			errorCloseButton.onClick.AddListener(() => 
				                                     {errorPanel.SetActive(false);
					if (inAppPanel != null)
					{
						inAppPanel.SetActive(true);
					}

					// As in the ad-removal screen, the interstitial follows only a user
					// cancellation, matched by message text, and only once.
					if (errorViewText != null && errorViewText.text == "Purchase was canceled by user." && startGame) 
					{
						AMEvents.Ad.Interstitial.ShowMandatoryInterstitial();
						startGame = false;
					}
				}
			);
		}
		
		if (networkErrorCloseButton != null && networkPanel != null)
		{
			networkErrorCloseButton.onClick.AddListener(() => 
			                                     {
				// Since Start sets the flag to true, this branch always runs after setup. The shop
				// object is hidden, and OnEnable rebuilds the panel state on the next open.
				if (extendShopObject)
				{
					this.gameObject.SetActive(false);
				}
				else
				{
					networkPanel.SetActive(false);
				}

				if (startGame)
				{
					AMEvents.Ad.Interstitial.ShowMandatoryInterstitial();
					startGame = false;
				}
			}
			);
		}

	}

	void OnEnable()
	{

		// Each time the shop is shown again, the error panel is cleared and either the list or the
		// network panel is chosen from current connectivity.
		if (extendShopObject)
		{
			if (RLStoreKit.instance.isReachableConnection())
			{
				if (inAppPanel != null)
				{
					inAppPanel.SetActive(true);
				}
				
				if (networkPanel != null)
				{
					networkPanel.SetActive(false);
				}
				
				if (errorPanel != null) 
				{ 
					errorPanel.SetActive(false); 
					
				}
			}
			else
			{
				if (inAppPanel != null)
				{
					inAppPanel.SetActive(false);
				}
				
				if (networkPanel != null)
				{
					networkPanel.SetActive(true);
				}
				
				if (errorPanel != null) 
				{ 
					errorPanel.SetActive(false); 
					
				}
			}
		}
	}

	public void openErrorPanelWithError(string error)
	{

		// Re-enabling runs OnEnable first, which may hide the error panel. The lines below then
		// hide the list and show the error, so the error wins.
		if (extendShopObject && !this.gameObject.activeSelf)
		{
			this.gameObject.SetActive(true);
		}

		if (inAppPanel != null)
		{
			inAppPanel.SetActive(false);
		}

		if (errorPanel != null)
		{
			errorPanel.SetActive(true);
		}

		if (errorViewText != null)
		{
			if (error == "USER_CANCELLED")
			{
				errorViewText.text = "Purchase was canceled by user.";
			}
			else if (error == "PAYMENT_DECLINED")
			{
				errorViewText.text = "Payment was declined.";
			}
			else if (error == "BILLING_UNAVAILABLE")
			{
				errorViewText.text = "Billing unavailable.";
			}
			else
			{
				errorViewText.text = "Unknown error.";
			}
		}
	}

	public void updateViewsInformation()
	{

		// Views are updated only when there is exactly one per product. Any other count leaves
		// them unchanged.
		if (inAppViewsArray.Length == productsArray.Length)
		{
			for (int i = 0; i < productsArray.Length; i++)
			{
				inAppViewsArray[i].setPrice(productsArray[i].localizedPrice);

				// Consumable items keep showing their price even after purchase.
				if (productsArray[i].didPurchased && !inAppViewsArray[i].consumable)
				{
					inAppViewsArray[i].successPurchase();
				}
			}

			// If the last product is owned, every non-consumable view shows as bought. For
			// example, with three products where only the third is purchased, all non-consumable
			// entries switch to the success image.
			if (productsArray[productsArray.Length - 1].didPurchased)
			{
				for (int i = 0; i < inAppViewsArray.Length; i++)
				{
					if (!inAppViewsArray[i].consumable)
					{
						inAppViewsArray[i].successPurchase();
					}
				}
			}

		}
	}

}
