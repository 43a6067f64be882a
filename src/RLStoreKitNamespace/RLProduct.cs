/*
 * Holds one store product's identifier, localized texts and price string, plus its index in the
 * product array. didPurchased is true only when PlayerPrefs holds exactly "DidPurchased" under the
 * product identifier, which RLStoreKit writes on purchase or restore.
 */
using System;
using UnityEngine;

namespace RLStoreKitNamespace
{
	public class RLProduct
	{
		public string productIdentifier = string.Empty;
		public string localizedTitle = string.Empty;
		public string localizedDescription = string.Empty;
		public string localizedPrice = string.Empty;

		public RLProduct(string id, string title, string description, string localizedPrice, int productNumber)
		{
			productIdentifier = id;
			localizedTitle = title;
			localizedDescription = description;
			this.localizedPrice = localizedPrice;

			this.productNumber = productNumber;
		}

		public bool didPurchased
		{
			get
			{
				if (PlayerPrefs.GetString(productIdentifier).Equals("DidPurchased")) return true;
				return false;
			}
		}

		public int getProductNumber()
		{
			return productNumber;
		}

		private int productNumber;
	}
}
