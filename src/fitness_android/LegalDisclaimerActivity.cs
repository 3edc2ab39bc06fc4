/*
 * Terms-of-service screen. It shows a bundled HTML disclaimer in a WebView behind a progress bar,
 * and its Next menu item marks the shared LegalDisclaimerViewModel as agreed. That change comes
 * back through PropertyChanged, which asks MainViewModel for a cancellable confirmation alert.
 * MainViewModel's ShowingAlert event is heard only while this activity is resumed and is turned
 * into a dialog by ActivityFactory.ShowAlert. Confirming opens the settings interview with the
 * disclaimer flag off.
 */
using System;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using fitness_core;

namespace fitness_android
{
	[Activity (Label = "Terms of Service")]
	public class LegalDisclaimerActivity : Activity
	{
		private LegalDisclaimerViewModel mViewModel;
		
		private IMenu mMenu;
		
		public LegalDisclaimerActivity()
		{
		}
		
		/// <summary>
		/// Hides the progress bar and reveals the page once the WebView reports that the page has
		/// finished loading.
		/// </summary>
		class DisclaimerWebViewClient : WebViewClient
		{
			
			LegalDisclaimerActivity mParent;
		    public DisclaimerWebViewClient(LegalDisclaimerActivity parent) : base() 
			{
				mParent = parent;
			}
		    public override void OnPageFinished (WebView view, string url)
		    {
		        base.OnPageFinished(view, url);
		        mParent.HideLoading();
		        
		    }
		}
		
		#region Android Lifecycle Callbacks
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			mViewModel = ServiceContainer.Resolve<LegalDisclaimerViewModel>();
			
			SetContentView(Resource.Layout.LegalDisclaimerView);
			
			ShowLoading();
			
			WebView webView = FindViewById<WebView>(Resource.Id.legalDisclaimerWebView);
			webView.SetWebViewClient(new DisclaimerWebViewClient(this));
			
			webView.LoadUrl("file:///android_asset/legal_disclaimer.html");
		}
		
		void ShowLoading () 
		{
			FindViewById<ProgressBar>(Resource.Id.progressBar1).Visibility = ViewStates.Visible;
		}
		
		public void HideLoading() 
		{
			FindViewById<ProgressBar>(Resource.Id.progressBar1).Visibility = ViewStates.Gone;
			FindViewById<WebView>(Resource.Id.legalDisclaimerWebView).Visibility = ViewStates.Visible;
		}
		
		protected override void OnStart () 
		{
			base.OnStart();
			
			mViewModel.PropertyChanged += OnPropertyChanged;
			
			mViewModel.IsValidChanged += OnIsValidChanged; 
		}
		
		protected override void OnStop () 
		{
			base.OnStop();
			
			mViewModel.PropertyChanged -= OnPropertyChanged;
			
			mViewModel.IsValidChanged -= OnIsValidChanged; 
		}
		
		protected override void OnResume ()
		{
			base.OnResume();
			// Attached in OnResume and removed in OnPause, so only the foreground activity turns
			// alerts into dialogs.
			ServiceContainer.Resolve<MainViewModel>().ShowingAlert += OnShowAlert;
		}
		
		protected override void OnPause ()
		{
			base.OnPause();
			ServiceContainer.Resolve<MainViewModel>().ShowingAlert -= OnShowAlert;
		}
		
		void OnShowAlert (object sender, AlertEventArgs e)
		{
			ActivityFactory.ShowAlert(this, e);
		}
		
		void OnAgreed (object sender, EventArgs e)
		{
			mViewModel.Agreed = true;
		}
		
		void OnPropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only a change to true raises the alert; setting Agreed to false does nothing here.
			if ( e.PropertyName == "Agreed" && mViewModel.Agreed )
            {
                var mainViewModel = ServiceContainer.Resolve<MainViewModel>();
                mainViewModel.ShowCancellableAlertPopup(Localization.Lookup("eula_agree_title"), Localization.Lookup("eula_agree_text"), Localization.Lookup("eula_agree_btn_text"), ()=>{
					var intent = new Intent(this, typeof(SettingsInterviewActivity));
					// False is written under SHOW_INTERVIEW, the same key that
					// ActivityFactory.ShowInterview fills from its showDisclaimer argument.
					intent.PutExtra ("SHOW_INTERVIEW", false);
					StartActivity(intent);
				
				});
            }
		}
		
		/// <summary>
		/// Depends on mMenu having been set by OnCreateOptionsMenu before validity changes.
		/// </summary>
		void OnIsValidChanged (object sender, EventArgs e)
		{
			mMenu.FindItem(Resource.Id.nextMenuItem).SetEnabled(mViewModel.IsValid);
		}

		
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			this.MenuInflater.Inflate(Resource.Menu.NextMenu, menu);
			mMenu = menu;
			// The item starts enabled whatever IsValid is; later IsValidChanged events update it.
			mMenu.FindItem(Resource.Id.nextMenuItem).SetEnabled(true);
			return base.OnCreateOptionsMenu(menu);
		}
		
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			
			if(item.ItemId == Resource.Id.nextMenuItem)
			{
				// Setting Agreed fires OnPropertyChanged, which raises the agreement alert; the
				// interview opens from its positive action.
				mViewModel.Agreed = true;	
			}	
			return base.OnOptionsItemSelected(item);
		}
		
		#endregion
	}
}
