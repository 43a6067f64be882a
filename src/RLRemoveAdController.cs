/*
 * Controls the ad-removal screen's error and network panels. It turns store error codes into
 * messages, and raises static openPanel and closePanel events whenever those panels open or close.
 * Closing either panel while startGame is set shows a mandatory interstitial once and clears the
 * flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RLRemoveAdController : RLStoreKitController {

	/// <summary>
	/// Static events, so every subscriber hears panel changes from any instance. They are
	/// null-checked before raising because they may have no listeners.
	/// </summary>
	public static event Action openPanel;
	public static event Action closePanel;

	public void Start()
	{
		// The base setup runs first, before these listeners are added.
		base.Start();

		if (errorCloseButton != null && errorPanel != null)
		{
			errorCloseButton.onClick.AddListener(() => 
				                                     { if (closePanel != null){
						                                     closePanel();
					                                     }
						                                     errorPanel.SetActive(false);
					// The interstitial follows only a user cancellation, detected by comparing the
					// shown message text. Clearing startGame keeps it to a single showing.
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
			                                     { if (closePanel != null){
					closePanel();
				}
				networkPanel.SetActive(false);
				
				// Unlike the error panel, any network-panel close while startGame is set shows the
				// interstitial.
				if (startGame)
				{
					AMEvents.Ad.Interstitial.ShowMandatoryInterstitial();
					startGame = false;
				}
			}
			);
		}
	}

	public void openNetworkPanel()
	{
		if (networkPanel != null)
		{
			networkPanel.SetActive(true);
			
			if (openPanel != null){
				openPanel();}
		
		}
	}

	/// <summary>
	/// The panel opens and openPanel fires even when errorViewText is null. The message is then
	/// simply not set.
	/// </summary>
	public void openErrorPanelWithError(string error)
	{
		if (errorPanel != null)
		{
			errorPanel.SetActive(true);

			if (openPanel != null){
				openPanel();}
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
				// Codes other than the three known ones, including null, show this generic text.
				errorViewText.text = "Unknown error.";
			}
		}
	}

}
