/*
 * Base for the platform in-app purchase services. Subclasses do the three store calls and report
 * the outcomes through the protected On methods, which raise the matching public events. The two
 * server calls follow one pattern: each sends the shared user's auth token through
 * FitnessRestClient. It then gives either the success callback with the parsed JSON, or the error
 * callback with a status and message.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;

namespace fitness_core
{
	/// <summary>
	/// In-app purchases: the store calls are the platform's; the product ids and the receipt
	/// check come from the server.
	/// </summary>
	public abstract class IAPService
	{
		/// <summary>
		/// Each of these events is raised only through the matching protected On method below.
		/// </summary>
		public event EventHandler BillingInitialized;
		public event EventHandler<PurchaseCompletedEventArgs> OwnedProductsUpdated;
		public event EventHandler<ProductsReceivedEventArgs> ProductsReceived;
		public event EventHandler<RequestFailedEventArgs> PurchaseFailed;
		public event EventHandler<RequestFailedEventArgs> ProductRequestFailed;

		public abstract void RequestProductDetails(List<IAPProductDescription> productIds);

		public abstract void PurchaseProduct(string productId, int quantity);

		public abstract void RestorePurchases();

		/// <summary>
		/// Asks the server for the product list, which a subclass can then pass to
		/// RequestProductDetails.
		/// </summary>
		public void GetProductIDs(Action<List<IAPProductDescription>> successCallback, Action<HttpStatusCode, string> errorCallback)
		{
			FitnessRestClient.Get ("/iap/getproductids",
				async (response) => {
					// Reading the body and parsing it as a list of product descriptions both
					// happen inside the try. An exception thrown by successCallback itself is
					// caught too and reported to errorCallback.
					if (response.IsSuccessStatusCode) {
						try {
							var content = await response.Content.ReadAsStringAsync ();
							successCallback (JsonConvert.DeserializeObject<List<IAPProductDescription>> (content));
						} catch (Exception e) {
							// Status 0 marks a failure that has no HTTP status: a body that cannot
							// be read or parsed here, or a transport error below.
							errorCallback (0, e.Message);
						}
					} else {
						// A non-success answer passes its own status and reason phrase and is not
						// parsed.
						errorCallback (response.StatusCode, response.ReasonPhrase);
					}
				},
				(errorMsg) => {
					errorCallback (0, errorMsg);
				}, User.SharedUser.AuthToken);
		}

		/// <summary>
		/// Posts the transaction for checking and parses the answer as a validation response, with
		/// the same error handling as GetProductIDs.
		/// </summary>
		public void VerifyReceipt(IAPTransaction transaction, Action<IAPValidationResponse> successCallback, Action<HttpStatusCode, string> errorCallback)
		{
			FitnessRestClient.Post<IAPTransaction> ("/iap/verifyreceipt", transaction,
				async (response) => {
					if (response.IsSuccessStatusCode) {
						try {
							var content = await response.Content.ReadAsStringAsync ();
							successCallback (JsonConvert.DeserializeObject<IAPValidationResponse> (content));
						} catch (Exception e) {
							errorCallback (0, e.Message);
						}
					} else {
						errorCallback (response.StatusCode, response.ReasonPhrase);
					}
				},
				(errorMsg) => {
					errorCallback (0, errorMsg);
				}, User.SharedUser.AuthToken);
		}

		protected void OnBillingInitialized()
		{
			// With no subscribers the event is simply not raised.
			if (BillingInitialized != null) { BillingInitialized (this, EventArgs.Empty); }
		}

		protected void OnOwnedProductsUpdated(IAPTransaction transaction)
		{
			if (OwnedProductsUpdated != null) { OwnedProductsUpdated (this, new PurchaseCompletedEventArgs () { Transaction = transaction }); }
		}

		protected void OnProductsReceived(List<IAPProduct> products)
		{
			if (ProductsReceived != null) { ProductsReceived (this, new ProductsReceivedEventArgs () { Products = products }); }
		}

		protected void OnPurchaseFailed(int statusCode, string errorMessage)
		{
			if (PurchaseFailed != null) { PurchaseFailed (this, new RequestFailedEventArgs () { StatusCode = statusCode, ErrorMessage = errorMessage }); }
		}

		protected void OnProductRequestFailed(int statusCode, string errorMessage)
		{
			if (ProductRequestFailed != null) { ProductRequestFailed (this, new RequestFailedEventArgs () { StatusCode = statusCode, ErrorMessage = errorMessage }); }
		}
	}
}
