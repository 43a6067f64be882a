/*
 * Bridges Unity to a native store plugin through a lazily created singleton. On iPhone, calls go
 * to native functions and results come back as operation strings through MessageCallback, which
 * processMessage routes to the IRLStoreKit service given to initialise. In the OSX editor the same
 * results are simulated locally. Product details are cached in PlayerPrefs under "Identifier:"+id
 * as id&title&description&price, and purchase flags are stored as "DidPurchased" under the bare
 * id. initialise must come before setProductIdentifiers for updates to reach a service, and the
 * first identifier list fixes the order and key set of every later update.
 */
using System;
using System.Runtime.InteropServices;
using AOT;
using UnityEngine;

namespace RLStoreKitNamespace
{
	public class RLStoreKit
	{
		private static RLStoreKit _instance;

		private IRLStoreKit service;
		private bool debug;
		/// <summary>
		/// True from a native request until its first reply, and while it is set, buy and restore
		/// requests on iPhone are dropped.
		/// </summary>
		private bool isOperating;

		/// <summary>
		/// Guards the native initialise call so it runs only once, even if initialise is called
		/// again.
		/// </summary>
		private bool didInitialised;
		/// <summary>
		/// Set once a product request has succeeded, and restore controls check it through
		/// isRequested.
		/// </summary>
		private bool didSuccessRequested;

		#region externC
		/// <summary>
		/// __Internal binds to functions linked into the app itself, which is how an iOS build
		/// reaches a native plugin.
		/// </summary>
		[DllImport ("__Internal")]
		private static extern void _RLStoreKitInitialise(RLSendMessageCallback AsyncCallback);
		[DllImport ("__Internal")]
		private static extern void _setProductIdentifiers(string productsIDs);
		[DllImport ("__Internal")]
		private static extern void _buyProduct(string productID);
		[DllImport ("__Internal")]
		private static extern void _restorePurchases();
		[DllImport ("__Internal")]
		private static extern void _setDebugEnabled(bool value);
		[DllImport ("__Internal")]
		private static extern void _setNativeAlertsEnabled(bool value);
		[DllImport ("__Internal")]
		private static extern bool _isReachableConnection();
		#endregion

		public static RLStoreKit instance 
		{
			get
			{
				if(_instance == null) 
				{
					_instance = new RLStoreKit();
					_instance.didInitialised = false;
					_instance.didSuccessRequested = false;
				}

				return _instance;
			}
		}

		/// <summary>
		/// MonoPInvokeCallback lets this static method be handed to native code under AOT
		/// compilation. It routes through the singleton because the native callback carries no
		/// instance.
		/// </summary>
		[MonoPInvokeCallback(typeof(RLSendMessageCallback))]
		private static void MessageCallback(string operation, string userInfo, string description) 
		{
			instance.processMessage(operation, userInfo, description);
		}

		/// <summary>
		/// Every call replaces the service and clears debug and isOperating, so setDebugEnabled has
		/// to be called again afterward to turn logging back on.
		/// </summary>
		public void initialise(IRLStoreKit serviceObj)
		{
			debug = false;
			isOperating = false;
			service = serviceObj;

			if(!didInitialised) 
			{
				didInitialised = true;

				if (Application.platform == RuntimePlatform.IPhonePlayer) _RLStoreKitInitialise(MessageCallback);
				else if(Application.platform == RuntimePlatform.OSXEditor)
				{
				}
			}
		}

		public bool isRequested()
		{
			return didSuccessRequested;
		}
		
		public void setProductIdentifiers(string[] productsIDs)
		{
			
			// Only the first non-empty list is kept and requested. Later calls just resend the
			// cached details from PlayerPrefs to the service.
			if(reserveIdentifiers.Length == 0)
			{
				reserveIdentifiers = productsIDs;
				string prs = String.Empty;
				// Joins identifiers with '$', so {"a","b","c"} becomes "a$b$c".
				for(int i=0; i<productsIDs.Length; i++)
				{
					prs = prs + productsIDs[i];
					if(i < productsIDs.Length-1) prs = prs + "$";
				}

				if(Application.platform == RuntimePlatform.IPhonePlayer)
				{
					isOperating = true;
					_setProductIdentifiers(prs);
				}
				else if(Application.platform == RuntimePlatform.OSXEditor)
				{
					// The editor marks the request successful at once and fakes prices for lists
					// of 1, 3, 5 or 7 identifiers, while other lengths get an empty price.
					didSuccessRequested = true;

					RLProduct[] products = new RLProduct[reserveIdentifiers.Length];

					for(int i=0; i<reserveIdentifiers.Length; i ++)
					{
						string priceString = String.Empty;

						if(reserveIdentifiers.Length == 1)
						{
							if (i == 0) priceString = "$9.99"; 

						}
						else if(reserveIdentifiers.Length == 3)
						{
							if(i == 0) priceString = "$4.99";
							else if(i == 1) priceString = "$7.99";
							else if(i == 2) priceString = "$9.99"; 
						}
						else if(reserveIdentifiers.Length == 5)
						{
							if(i == 0) priceString = "$3.99"; 
							else if(i == 1) priceString = "$5.99";
							else if(i == 2) priceString = "$7.99";
							else if(i == 3) priceString = "$8.99";
							else if(i == 4) priceString = "$19.99";
						}
						else if(reserveIdentifiers.Length == 7)
						{
							if(i == 0) priceString = "$3.99"; 
							else if(i == 1) priceString = "$6.99";
							else if(i == 2) priceString = "$8.99";
							else if(i == 3) priceString = "$11.99";
							else if(i == 4) priceString = "$14.99";
							else if(i == 5) priceString = "$19.99"; 
							else if(i == 6) priceString = "$49.99";
						}

						// Writes the same cache entry a native reply would, "Identifier:x" mapping
						// to "x&Title&Description&" plus the price, so the shared reload below
						// treats both paths alike.
						PlayerPrefs.SetString("Identifier:"+reserveIdentifiers[i], reserveIdentifiers[i]+"&Title&Description&"+priceString);

						products[i] = new RLProduct(reserveIdentifiers[i], "Title", "Description", priceString, i);
					}

					_updateProductsInformationFromLocaleInformation();
				}
			}
			else
			{
				_updateProductsInformationFromLocaleInformation();
			}
		}

		public void buyProduct(string productID)
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// Ignored while another native operation is still waiting for its reply.
				if(!isOperating)
				{
					isOperating = true;

					_buyProduct(productID);
				}
			}
			else if(Application.platform == RuntimePlatform.OSXEditor)
			{
				// Random.Range over ints excludes 4 and gives 0 to 3, so one simulated purchase in
				// four fails.
				var randomVector = UnityEngine.Random.Range(0, 4);
				if(randomVector == 0) _productPurchaseFailed("BILLING_UNAVAILABLE");
				else _productPurchaseSuccess(productID);
			}
		}

		public void restorePurchases()
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if(!isOperating)
				{
					isOperating = true;
					
					_restorePurchases();
				}
			}
			else if(Application.platform == RuntimePlatform.OSXEditor)
			{
				// Simulated restores succeed only for the first identifier and fail one time in
				// four.
				var randomVector = UnityEngine.Random.Range(0, 4);
				if(randomVector == 0) _productRestoreFailed("BILLING_UNAVAILABLE");
				else _productRestoreSuccess(reserveIdentifiers[0]);
			}
		}

		public void setDebugEnabled(bool value)
		{
			debug = value;

			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				_setDebugEnabled(value);
			}
		}

		public void setNativeAlertsEnabled(bool value) // IPhonePlayer
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				_setNativeAlertsEnabled(value);
			}
		}

		public bool isReachableConnection() // IPhonePlayer
		{
			// Off iPhone the connection is always reported as reachable.
			if(Application.platform == RuntimePlatform.IPhonePlayer) return _isReachableConnection();
			return true;
		}

		public void removePurchasedInformation(string[] productsIdentifiers)
		{
			// Deletes the purchase flags stored under bare identifiers, but the "Identifier:"
			// detail cache stays.
			foreach(string key in productsIdentifiers)
			{
				 PlayerPrefs.DeleteKey(key);
			}
		}

		private void _updateProductsInformation(string userInfo)
		{
			// Native product info arrives as records separated by '#', each with four '&' fields:
			// id, title, description and price.
			string[] purchasedProducts = userInfo.Split(new char[] {'#'});
			RLProduct[] products = new RLProduct[purchasedProducts.Length];
			
			for(int i=0; i<products.Length; i++) 
			{
				string[] productInformationArray = purchasedProducts[i].Split(new char[] {'&'});
				PlayerPrefs.SetString("Identifier:"+productInformationArray[0], purchasedProducts[i]);
				products[i] = new RLProduct(productInformationArray[0], productInformationArray[1], productInformationArray[2], productInformationArray[3], i);
			}

			// The service receives products rebuilt from the cache in reserveIdentifiers order,
			// not in the order the native reply listed them.
			_updateProductsInformationFromLocaleInformation();
		}

		private void _productPurchaseSuccess(string userInfo)
		{
			PlayerPrefs.SetString(userInfo, "DidPurchased");

			if(service != null) service.productPurchaseSuccess(userInfo);
		}

		private void _productPurchaseFailed(string userInfo)
		{
			if (service != null) service.productPurchaseFailed(userInfo);
		}

		private void _productRestoreSuccess(string userInfo)
		{
			// Restored identifiers arrive '$'-separated, like the list sent at request time, and
			// each one gets its purchase flag.
			string[] purchasedProducts = userInfo.Split(new char[] {'$'});

			foreach(string key in purchasedProducts)
			{
				PlayerPrefs.SetString(key, "DidPurchased");
			}

			if(service != null) service.productRestorePurchaseSuccess(purchasedProducts);
		}

		private void _productRestoreFailed(string userInfo)
		{
			if(debug) Debug.Log(userInfo);

			if(service != null) service.productRestorePurchaseFailed(userInfo);
		}
	
		private void _updateProductsInformationFromLocaleInformation()
		{
			// Nothing is sent until the first identifier has a cached entry, so a fresh install
			// with no successful request gets no update.
			if(PlayerPrefs.HasKey("Identifier:"+reserveIdentifiers[0]))
			{
				RLProduct[] products = new RLProduct[reserveIdentifiers.Length];

				for(int i=0; i<reserveIdentifiers.Length; i++) 
				{
					string productInformation = PlayerPrefs.GetString("Identifier:"+reserveIdentifiers[i]);
					string[] productInformationArray = productInformation.Split(new char[] {'&'});
					products[i] = new RLProduct(productInformationArray[0], productInformationArray[1], productInformationArray[2], productInformationArray[3], i);
				}

				if(service != null) service.updateProductsInformation(products);
			}
		}

		private void processMessage(String operation, String userInfo, String description) 
		{
			// Any reply ends the pending operation, whatever its kind, so the next buy or restore
			// can go through.
			if(isOperating) isOperating = false;

			switch(operation)
			{
			case "RL_ProductRequested":
			{
				if(debug) Debug.Log("Unity RLStoreKit: Products Requested Successfull");
				_updateProductsInformation(userInfo);
				// Set after the update, so isRequested still returns false during the service's
				// updateProductsInformation call.
				didSuccessRequested = true;
			}
			break;
			case "RL_PurchaseSuccess":
			{
				if(debug) Debug.Log("Unity RLStoreKit: Purchase Successfull");
				_productPurchaseSuccess(userInfo);
			}
			break;
			case "RL_PurchaseFailed":
			{
				if(debug) Debug.Log("Unity RLStoreKit: Purchase Failed");
				_productPurchaseFailed(userInfo);
			}
			break;
			case "RL_RestoreSuccess":
			{
				if(debug) Debug.Log("Unity RLStoreKit: Restore Purchase Successfull");
				_productRestoreSuccess(userInfo);
			}
			break;
			case "RL_RestoreFailed":
			{
				if(debug) Debug.Log("Unity RLStoreKit: Restore Purchase Failed");
				_productRestoreFailed(userInfo);
			}
			break;
			case "RL_NotNCBeforeRequesting":
			{
				if(debug) Debug.Log("Unity RLStoreKit: Not Network Connection Before Requesting");
				// Without a connection, the request falls back to product details cached by an
				// earlier request.
				_updateProductsInformationFromLocaleInformation();
			}
			break;
			
			case "RL_NotNCBeforePurchasing":
			{
				if(debug) Debug.Log("Unity RLStoreKit: Not Network Connection Before Purchasing");
				if (service != null) service.hasNotInternetConnection();
			}
			break;
			
			case "RL_NotNCBeforeRestoring":
			{
				if(debug) Debug.Log("Unity RLStoreKit: Not Network Connection Before Restoring");
				if (service != null) service.hasNotInternetConnection();
			}
			break;
			
			case "RL_ProductsNotFound":
			{
				if(debug) Debug.Log("Unity RLStoreKit: Products Not Found");
			}
			break;
			}
		}


		private string[] reserveIdentifiers = new string[0];


		private delegate void RLSendMessageCallback (string operation, string userInfo, string description);
	}
}
