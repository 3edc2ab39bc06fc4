using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;

using fitness_core;

namespace fitness_android
{
	/// <summary>
	/// The store stand-in: it lists the products, takes no payment, owns nothing and never grants
	/// a purchase.
	/// </summary>
	public class ADIAPService : IAPService
	{
		public void Startup(Activity activity)
		{
			// The store connects later, as a real billing client does, once the screen has started.
			new Handler(Looper.MainLooper).Post(OnBillingInitialized);
		}

		public void CleanUp()
		{
		}

		public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		public override void RequestProductDetails(List<IAPProductDescription> productIds)
		{
			var products = new List<IAPProduct>();
			foreach (var description in productIds)
			{
				products.Add(new IAPProduct() { ProductID = description.ProductSKU, Title = description.ProductSKU, PriceStr = "$4.99" });
			}
			OnProductsReceived(products);
		}

		public override void PurchaseProduct(string productId, int quantity)
		{
			Console.WriteLine("[IAP] Purchase of " + productId + " not paid");
			OnPurchaseFailed(0, "The purchase was not paid.");
		}

		/// <summary>
		/// Nothing is owned, so no product is reported; the request ends as failed to clear the
		/// busy state.
		/// </summary>
		public override void RestorePurchases()
		{
			OnProductRequestFailed(0, "No purchases to restore.");
		}
	}
}
