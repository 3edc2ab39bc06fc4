/*
 * Lists in-app products from the shared IAPViewModel as tappable rows and wires the purchase and
 * restore actions. The view models and the IAPService come from ServiceContainer. OnCreate
 * subscribes to product changes and OnDestroy removes that handler. The main view model's alert
 * and busy events are attached only between OnStart and OnStop. When the service resolves to
 * ADIAPService, it is started with this activity, receives activity results, and is cleaned up on
 * destroy. RefreshUI rebuilds the product list from scratch on each Products change.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using fitness_core;

namespace fitness_android
{
	[Activity (Label = "IAPActivity")]			
	public class IAPActivity : Activity
	{
		#region Constructors

		public IAPActivity ()
		{
		}

		#endregion

		#region Fields

		/// <summary>
		/// Source of the products and target of purchase and restore; its PropertyChanged drives
		/// RefreshUI.
		/// </summary>
		private IAPViewModel mViewModel;
		/// <summary>
		/// Raises the alert and busy events this activity shows while started.
		/// </summary>
		private MainViewModel mMainViewModel;

		#endregion

		#region Lifecycle

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// Set our view from the "iapView" layout resource
			SetContentView (Resource.Layout.iapView);

			var restoreButton = FindViewById<Button> (Resource.Id.restore_button);
			// The lambda reads mViewModel when clicked, so assigning it on the next lines, before
			// any click can happen, is enough.
			restoreButton.Click += (object sender, EventArgs e) => mViewModel.RestorePurchases ();

			mViewModel = ServiceContainer.Resolve<IAPViewModel> ();
			mViewModel.PropertyChanged += OnPropertyChanged;

			mMainViewModel = ServiceContainer.Resolve<MainViewModel> ();

			// Initial fill; later changes arrive through OnPropertyChanged.
			RefreshUI ();

			// The `as` cast gives null when the registered IAPService is another type, and then
			// the startup call is skipped.
			var iapService = ServiceContainer.Resolve<IAPService> () as ADIAPService;
			if (iapService != null) {
				iapService.Startup (this);
			}
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			// Added here and removed in OnStop, so alerts and overlays are shown only while the
			// activity is visible; the pairs must stay balanced or handlers would stack up.
			mMainViewModel.ShowingAlert += OnShowAlert;
			mMainViewModel.IsBusyChanged += OnIsBusyChanged;
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			mMainViewModel.ShowingAlert -= OnShowAlert;
			mMainViewModel.IsBusyChanged -= OnIsBusyChanged;
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			// Removing the handler drops the view model's reference to this destroyed activity.
			mViewModel.PropertyChanged -= OnPropertyChanged;

			var iapService = ServiceContainer.Resolve<IAPService> () as ADIAPService;
			if (iapService != null) {
				iapService.CleanUp ();
			}
		}

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);

			var iapService = ServiceContainer.Resolve<IAPService> () as ADIAPService;
			if (iapService != null) {
				// Every result is passed on; matching the request codes is left to the service.
				iapService.HandleActivityResult (requestCode, resultCode, data);
			}
		}

		#endregion

		#region internal methods

		void OnShowAlert (object sender, AlertEventArgs e)
		{
			// report the kind of event through the console
			Console.WriteLine ("Showing alert: " + e.Text);

			// show the alert on screen
			ActivityFactory.ShowAlert (this, e);
		}

		void OnIsBusyChanged (object sender, BusyChangedEventArgs e)
		{
			// Android's Content id is the root content frame, so the overlay covers the whole
			// activity.
			var activityView = this.FindViewById (Android.Resource.Id.Content);
			// The overlay follows the main view model's IsBusy, which raised the event.
			if (mMainViewModel.IsBusy) {
				ActivityFactory.ShowLoadingOverlayOnView (activityView, e.TaskName);
			} else {
				ActivityFactory.HideLoadingOverlayOnView (activityView);
			}
		}

		void OnPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			// update the list if the Products change
			if (e.PropertyName == "Products") {
				RefreshUI ();
			}
		}



		void RefreshUI ()
		{
			var productsList = FindViewById<LinearLayout> (Resource.Id.iapProductsLayout);
			// Clearing first keeps repeated refreshes from duplicating rows; if Products is null,
			// the list stays empty.
			productsList.RemoveAllViews ();

			if (mViewModel.Products != null) {
				var inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
				foreach (var product in mViewModel.Products.Values) {
					View productView = inflater.Inflate (Resource.Layout.ProductCell, null);
					// Each row's click handler captures its own product ID.
					var productID = product.ProductID;

					var titleTextView = productView.FindViewById<TextView> (Resource.Id.product_titleView);
					titleTextView.Text = product.Title;
					titleTextView.SetTextSize (Android.Util.ComplexUnitType.Dip, 12);

					var priceTextView = productView.FindViewById<TextView> (Resource.Id.product_priceView);
					priceTextView.Text = product.PriceStr;

					productView.Click += (object sender, EventArgs e) => {
						mViewModel.PurchaseProduct (productID);
					};

					productsList.AddView(productView);
				}
			}
		}

		#endregion
	}
}
