/*
 * Acts as the store service for a shop window. Product updates refresh its views, buying or
 * restoring the first identifier disables banner ads, and failures open the error panel.
 */
using UnityEngine;
using UnityEngine.UI;
using RLStoreKitNamespace;

public class ShopWindowController : RLShopController, IRLStoreKit
{
	private void Start()
	{
		// Registers as the service before the base Start runs.
		RLStoreKit.instance.initialise(this);
		base.Start();
	}
	
	public void updateProductsInformation(RLProduct[] products)
	{
		productsArray = products;
		updateViewsInformation();
	}

	public void productPurchaseSuccess(string productIdentifier)
	{
		if(productIdentifier == identifiers[0])
		{
			AMEvents.Ad.Banner.DisableAd();
		}
	}
	
	public void productRestorePurchaseSuccess(string[] restoredProductsIdentifiers)
	{
		foreach(string key in restoredProductsIdentifiers)
		{
			if(key == identifiers[0])
			{
				AMEvents.Ad.Banner.DisableAd();
			}
		}
	}
	
	public void productPurchaseFailed(string userInfo)
	{
		openErrorPanelWithError(userInfo);
	}
	
	public void productRestorePurchaseFailed(string userInfo)
	{
		openErrorPanelWithError(userInfo);
	}
	
	public void hasNotInternetConnection()
	{
		// Without a connection the window is forced visible, with the purchase panel hidden and
		// the network panel shown.
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		
		if(inAppPanel != null)
		{
			inAppPanel.SetActive(false);
		}
		
		if(networkPanel != null)
		{
			networkPanel.SetActive(true);
		}
	}
}
