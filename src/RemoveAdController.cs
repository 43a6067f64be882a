/*
 * Acts as the store service for a remove-ads screen. Buying or restoring the first identifier
 * disables banner ads, failures open the error panel with the reported text, and a missing
 * connection opens the network panel.
 */
using UnityEngine;
using UnityEngine.UI;
using RLStoreKitNamespace;

public class RemoveAdController : RLRemoveAdController, IRLStoreKit
{
	private void Start()
	{
		// Registers this object as the store's service before the base class's Start runs.
		RLStoreKit.instance.initialise(this);
		base.Start();
	}
	
	public void updateProductsInformation(RLProduct[] products)
	{
		productsArray = products;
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
		openNetworkPanel();
	}
}
