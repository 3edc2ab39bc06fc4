/*
 * Loads in-app purchase product descriptions and details through IAPService, starts purchases and
 * restores, and confirms each completed purchase by verifying its receipt and then resyncing the
 * user account. Each request sets MainViewModel's busy state, and the matching IAPService event or
 * callback clears it. Product loading runs in two stages: ids first (GetProductIds, then
 * OnProductIDsReceived), then details, which arrive through the ProductsReceived event and fill
 * Products. Failures end in a retry popup, a notice popup or a "FailedToGetProducts"
 * PerformedAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;


namespace fitness_core
{
	/// <summary>
	/// I A P view model.
	/// </summary>
	public class IAPViewModel : ViewModelBase
	{
		IAPService mIAPService;
		IUserService mUserService;

		/// <summary>
		/// mProductIds keeps only descriptions that have a store name; mProducts maps each
		/// ProductID to its details.
		/// </summary>
		List<IAPProductDescription> mProductIds;
		Dictionary<string, IAPProduct> mProducts;
		MainViewModel mMainViewModel;

		/// <summary>
		/// Initializes a new instance of the <see cref="fitness_core.IAPViewModel"/> class.
		/// </summary>
		public IAPViewModel()
		{
			mIAPService = ServiceContainer.Resolve<IAPService>();
			mUserService = ServiceContainer.Resolve<IUserService>();
			mMainViewModel = ServiceContainer.Resolve<MainViewModel>();

			mIAPService.BillingInitialized += OnBillingInitialized;
			mIAPService.OwnedProductsUpdated += OnOwnedProductsUpdated;
			mIAPService.ProductsReceived += OnProductsReceived;
			mIAPService.PurchaseFailed += OnPurchaseFailed;
			mIAPService.ProductRequestFailed += OnProductRequestFailed;
		}

		/// <summary>
		/// Raises the billing initialized event.
		/// </summary>
		void OnBillingInitialized (object sender, EventArgs e)
		{
			// false means nothing is requested when ids and a non-empty product set are already
			// loaded.
			ResolveProducts(false);
		}
		/// <summary>
		/// Raises the products updated event.
		/// </summary>
		void OnOwnedProductsUpdated (object sender, PurchaseCompletedEventArgs e)
		{
			mMainViewModel.SetBusy(false, string.Empty);

			if(User.SharedUser.IsLoggedIn)
			{
				// On success OnPurchaseVerified clears the NeedsReceiptVerification flag set in
				// the logged-out branch below.
				VerifyReceipt(e.Transaction);
			}
			else
			{
				// We've successfully purchased a subscription but 
				// can't verify it because we aren't logged in.

				GlobalSettings.SharedSettings.NeedsReceiptVerification = true;
				GlobalSettings.Save();
			}
		}

		/// <summary>
		/// Raises the products received event.
		/// </summary>
		void OnProductsReceived (object sender, ProductsReceivedEventArgs e)
		{
			mMainViewModel.SetBusy(false, string.Empty);

			Dictionary<string, IAPProduct> productDict = new Dictionary<string, IAPProduct>();

			foreach(IAPProduct product in e.Products)
			{
				Console.WriteLine("Found IAP Product: " + product.ProductID);
				// Dictionary.Add throws ArgumentException if two received products share a
				// ProductID.
				productDict.Add(product.ProductID, product);
			}

			// Assigning through the property runs Validate and raises "Products" for listeners.
			Products = productDict;
		}

		/// <summary>
		/// Raises the purchase failed event.
		/// </summary>
		void OnPurchaseFailed (object sender, RequestFailedEventArgs e)
		{
			mMainViewModel.SetBusy(false, string.Empty);

			mMainViewModel.ShowNoticePopup(Localization.Lookup("itunes_purchase_failed_title"), e.ErrorMessage, Localization.Lookup("ok"), null);
		}

		/// <summary>
		/// Raises the product request failed event.
		/// </summary>
		void OnProductRequestFailed (object sender, RequestFailedEventArgs e)
		{
			mMainViewModel.SetBusy(false, string.Empty);

			OnPerformedAction("FailedToGetProducts", null);
		}

		/// <summary>
		/// Gets or sets the product ids.
		/// </summary>
		/// <value>The product ids.</value>
		public List<IAPProductDescription> ProductIds
		{
			get { return mProductIds; }
			set
			{
				// A fresh list is built on every set, so the caller's list is never changed; a
				// null value throws in the foreach.
				mProductIds = new List<IAPProductDescription>();

				// Make sure we only show the IAP UI on platforms that we need it on.
				foreach(IAPProductDescription product in value)
				{
					// Example: of three descriptions where one has an empty StoreName, two are
					// kept.
					if(!string.IsNullOrEmpty(product.StoreName))
					{
						mProductIds.Add(product);
					}
				}

				Validate(); 
				OnPropertyChanged("ProductIds");
			}
		}

		/// <summary>
		/// Gets or sets the products.
		/// </summary>
		/// <value>The products.</value>
		public Dictionary<string, IAPProduct> Products
		{
			get { return mProducts; }
			set
			{
				mProducts = value;
				Validate();
				OnPropertyChanged("Products");
			}
		}

		/// <summary>
		/// Startups this instance.
		/// </summary>
		public void Startup()
		{
			ResolveProducts(true);
		}

		/// <summary>
		/// Resolves the products.
		/// </summary>
		public void ResolveProducts(bool forceRefresh = false)
		{
			// With no ids, only the ids are fetched, and details follow from OnProductIDsReceived.
			// With ids, details are fetched when Products is missing or empty or a refresh is
			// forced, as Startup does. Otherwise nothing is requested.
			if(ProductIds == null)
			{
				GetProductIds();
			}
			else if(Products == null || Products.Count == 0 || forceRefresh)
			{
				GetProductDetails(ProductIds);
			}
		}

		/// <summary>
		/// Gets the product identifiers.
		/// </summary>
		public void GetProductIds() 
		{
			mMainViewModel.SetBusy(true, "busy_getting_product_ids");

			mIAPService.GetProductIDs(
				OnProductIDsReceived,
				OnGetProductIDsFailed);
		}

		/// <summary>
		/// Gets the product details.
		/// </summary>
		private void GetProductDetails(List<IAPProductDescription> productIds) 
		{
			mMainViewModel.SetBusy(true, "busy_getting_product_details");

			Console.WriteLine("[APPLE] Getting product deatils");
			mIAPService.RequestProductDetails(productIds);
		}

		/// <summary>
		/// Purchases the product.
		/// </summary>
		public void PurchaseProduct(string productId)
		{
			mMainViewModel.SetBusy(true, "busy_purchasing_product");

			Console.WriteLine("[APPLE] Purchasing product: " + productId);
			// Every purchase is requested with a quantity of 1.
			mIAPService.PurchaseProduct(productId, 1);
		}

		/// <summary>
		/// Restores the purchases.
		/// </summary>
		public void RestorePurchases()
		{
			mMainViewModel.SetBusy(true, "busy_restoring_products");

			Console.WriteLine("[APPLE] Restoring purchases");
			mIAPService.RestorePurchases ();
		}

		/// <summary>
		/// Verifies the receipt of the transaction.
		/// </summary>
		public void VerifyReceipt(IAPTransaction transaction)
		{
			mMainViewModel.SetBusy(true, "busy_verifying_purchase");

			// A response with Status true goes on to the account sync. A false Status or a
			// transport error shows a retry popup that runs VerifyReceipt again with the same
			// transaction.
			mIAPService.VerifyReceipt(transaction, (validateResponse) =>
			{
				mMainViewModel.SetBusy(false, string.Empty);

				if(validateResponse.Status)
				{
					OnPurchaseVerified(validateResponse);
				}
				else
				{
					mMainViewModel.ShowCancellableAlertPopup(Localization.Lookup("purchase_verification_failed_title"), validateResponse.Error, Localization.Lookup("retry"), () =>
						{
							VerifyReceipt(transaction);
						});
				}

			}, (statusCode, errorMsg) =>
			{
				mMainViewModel.SetBusy(false, string.Empty);

				mMainViewModel.ShowCancellableAlertPopup(Localization.Lookup("purchase_verification_failed_title"), errorMsg, Localization.Lookup("retry"), () =>
					{
						VerifyReceipt(transaction);
					});
			});
		}

		/// <summary>
		/// Shows the promo code.
		/// </summary>
		public void ShowPromoCode()
		{
			OnPerformedAction("ShowPromoCode", null);
		}

		#region User Validation Callbacks

		/// <summary>
		/// Raises the purchase verified event.
		/// </summary>
		public void OnPurchaseVerified(IAPValidationResponse response)
		{
			Console.WriteLine("Receipt verification succeeded.  Syncing User account...");

			// Both flags are cleared and saved before the sync, so a failed sync does not bring
			// them back.
			GlobalSettings.SharedSettings.NeedsReceiptVerification = false;
			GlobalSettings.SharedSettings.NeedsRestorePurchases = false;
			GlobalSettings.Save();

			mMainViewModel.SetBusy(true, "busy_syncing_account");

			mUserService.GetUserByLoginID(User.SharedUser.UUID, LoginIDType.UUID,
				(user) =>
				{
					mMainViewModel.SetBusy(false, string.Empty);

					// Store this flag for further down.
					bool hadPaidSubscription = User.SharedUser.IsPaidSubscriber;

					User.SharedUser.SetUserObj(user);
					User.Save();

					Console.WriteLine("User account synced.  New expire date is: " + User.SharedUser.SubscriptionEnd.ToString());

					// Three outcomes: newly paid shows a success notice, not subscribed shows an
					// expiry notice, still subscribed confirms silently. The two notices confirm
					// only when their button is pressed.
					if(User.SharedUser.IsPaidSubscriber && !hadPaidSubscription)
					{
						Console.WriteLine("Subscription successfully renewed!");
						mMainViewModel.ShowNoticePopup(
							Localization.Lookup("subscription_success_title"), 
							string.Format(Localization.Lookup("subscription_success_text"), User.SharedUser.SubscriptionEnd.ToLocalTime().ToShortDateString()), 
							Localization.Lookup("subscription_success_btn_text"),
							delegate {
								OnSubscriptionStatusConfirmed();
							});
					}
					else if(!User.SharedUser.IsSubscribed)
					{
						Console.WriteLine("Subscription is expired.");
						mMainViewModel.ShowNoticePopup(
							Localization.Lookup("subscription_expired_title"), 
							string.Format(Localization.Lookup("subscription_expired_text"), User.SharedUser.SubscriptionEnd.ToShortDateString()), 
							Localization.Lookup("subscription_expired_btn_text"),
							delegate {
								OnSubscriptionStatusConfirmed();
							});
					}
					else
					{
						Console.WriteLine("Subscription is still active.");
						OnSubscriptionStatusConfirmed();
					}
				},
				(statusCode, errorMsg) =>
				{
					mMainViewModel.SetBusy(false, string.Empty);

					// Retry runs the whole of OnPurchaseVerified again with the same response,
					// re-saving the cleared flags before resyncing.
					mMainViewModel.ShowCancellableAlertPopup(Localization.Lookup("subscription_verification_failed_title"), errorMsg, Localization.Lookup("retry"), () =>
						{
							OnPurchaseVerified(response);
						});
				});
		}

		private void OnSubscriptionStatusConfirmed()
		{
			OnPerformedAction("ConfirmedSubscription", null);

			// Passes the final subscribed state to the workout tab after listeners receive
			// "ConfirmedSubscription".
			WorkoutTabViewModel wtViewModel = ServiceContainer.Resolve<WorkoutTabViewModel>();
			wtViewModel.UpdateSubscribedStatus(User.SharedUser.IsSubscribed);
		}
		#endregion
		#region IAPValidation Callbacks
		private void OnProductIDsReceived(List<IAPProductDescription> products)
		{
			mMainViewModel.SetBusy(false, string.Empty);

			// The setter filters the copy by store name, so only those descriptions are sent for
			// details.
			ProductIds = new List<IAPProductDescription>(products);
			GetProductDetails(ProductIds);
		}

		private void OnGetProductIDsFailed(HttpStatusCode statusCode, string errorMsg)
		{
			mMainViewModel.SetBusy(false, string.Empty);

			OnPerformedAction("FailedToGetProducts", null);
		}

		#endregion
	}
}
