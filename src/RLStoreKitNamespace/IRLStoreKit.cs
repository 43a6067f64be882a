namespace RLStoreKitNamespace
{
	/// <summary>
	/// The store's answers, handed to the screen that RLStoreKit.initialise was given.
	/// </summary>
	public interface IRLStoreKit
	{
		void updateProductsInformation(RLProduct[] products);
		void productPurchaseSuccess(string productIdentifier);
		void productRestorePurchaseSuccess(string[] restoredProductsIdentifiers);
		void productPurchaseFailed(string userInfo);
		void productRestorePurchaseFailed(string userInfo);
		void hasNotInternetConnection();
	}
}
