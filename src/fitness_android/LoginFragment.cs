/*
 * Runs the login screen: email login and registration are handed to the hosting activity, while
 * Facebook login goes through a web-view auth activity whose token comes back in OnActivityResult.
 * With that token, GetFacebookUser fetches the profile, fills in the shared user and the login
 * view model, saves the user and starts LogIn. Busy changes on the login view model, and the main
 * view model's account fetch, show or hide a loading overlay over this fragment's view. Network
 * results are passed through the thread delegate to the main thread before they touch the UI or
 * the view models.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Widget;
using fitness_core;
using fitness_core.Datacontracts;
using Facebook;

namespace fitness_android
{
	public class LoginFragment : Fragment
	{
		private LoginViewModel mViewModel;
		private MainViewModel mMainViewModel;

		string mAppID = "YOUR_FACEBOOK_APP_ID";
		/// <summary>
		/// Comma-separated extended permissions sent with the Facebook auth request.
		/// </summary>
		string mPermissions = "user_about_me,read_stream,email,user_birthday";

		public LoginFragment ()
		{
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			mViewModel = ServiceContainer.Resolve<LoginViewModel>();
			// The handlers subscribed here are removed in OnDestroy, so the view models stop
			// calling into this fragment once it is destroyed.
			mViewModel.IsBusyChanged += OnIsBusyChanged;
			mMainViewModel =  ServiceContainer.Resolve<MainViewModel>();
			mMainViewModel.IsBusyChanged += OnIsMainBusyChanged;
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			mViewModel.IsBusyChanged -= OnIsBusyChanged;
			mMainViewModel.IsBusyChanged -= OnIsMainBusyChanged;
		}

		private void OnIsBusyChanged (object sender, BusyChangedEventArgs e)
		{
			if (mViewModel.IsBusy)
			{
				ActivityFactory.ShowLoadingOverlayOnView(this.View, e.TaskName, true);
			}
			else
			{
				ActivityFactory.HideLoadingOverlayOnView(this.View);
			}
		}

		private void OnIsMainBusyChanged (object sender, BusyChangedEventArgs e)
		{
			// Only the account fetch started by the main view model drives this overlay, and its
			// other tasks are ignored here.
			if (e.TaskName == "busy_fetching_user_account")
			{
				if (mMainViewModel.IsBusy)
				{
					ActivityFactory.ShowLoadingOverlayOnView(this.View, e.TaskName, true);
				}
				else
				{
					ActivityFactory.HideLoadingOverlayOnView(this.View);
				}
			}
		}

		public override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			switch (resultCode)
			{
			case Result.Ok:
				// A successful result must carry the token in the AccessToken extra.
				string token = data.GetStringExtra("AccessToken");
				this.GetFacebookUser(token);
				break;
			case Result.Canceled:
				mViewModel.SetBusy(false, string.Empty);
				MainViewModel mainVM = ServiceContainer.Resolve<MainViewModel>();
				// The result comes before the activity resumes and listens for alerts, so the
				// notice waits for the main looper.
				Util.GetThreadDelegate().RunOnMainThread(delegate {
					mainVM.ShowNoticePopup(Localization.Lookup("facebook_error_title"), Localization.Lookup("facebook_error_text"), Localization.Lookup("facebook_error_btn_text"), delegate
					{
					});
				});
				break;
			default:
				break;
			}
		}
				
		public void GetFacebookUser (string accessToken)
		{
			mViewModel.SetBusy (true, "busy_fetching_facebook_user");
			var graph = new FacebookClient (accessToken);
			// The continuation may run off the main thread, so each outcome is moved to the main
			// thread before view models or UI are updated.
			graph.GetTaskAsync("me").ContinueWith(t => {
				if (!t.IsFaulted)
				{
					Util.GetThreadDelegate().RunOnMainThread(delegate {
						mViewModel.SetBusy(false, string.Empty);
						var result = (IDictionary<string, object>)t.Result;
						// Email and birthday need the user's permission, so either may be missing.
						object email, birthday;
						// The id, gender and name are read with the indexer, so the response must
						// contain them or the dictionary throws.
						string userID = result["id"].ToString();
						string gender = result["gender"].ToString();
						string username = result["name"].ToString();
						result.TryGetValue("email", out email);
						result.TryGetValue("birthday", out birthday);
						// Any gender text other than exactly "male" maps to Female.
						GenderType convertedGender = (gender == "male") ? GenderType.Male : GenderType.Female;
						// The birthday comes month first, whatever the phone's culture.
						DateTime? convertedBday = birthday == null ? (DateTime?)null : DateTime.Parse(birthday.ToString(), System.Globalization.CultureInfo.InvariantCulture);
						User.SharedUser.LoggedInAsFacebookUser(userID, username);
						// A missing birthday keeps the birthdate already held by the user.
						User.SharedUser.Birthdate = convertedBday ?? User.SharedUser.Birthdate;
						User.SharedUser.Gender = convertedGender;
						// The user is saved, and the token, ID, email and name are set on the view
						// model, before LogIn starts.
						User.Save();
						mViewModel.FacebookAccessToken = accessToken;
						mViewModel.FacebookID = userID;
						mViewModel.Email = email?.ToString();
						mViewModel.Username = username;
						mViewModel.LogIn();
					});
				}
				else
				{
					Util.GetThreadDelegate().RunOnMainThread(delegate {
						mViewModel.SetBusy(false, string.Empty);
						MainViewModel mainVM = ServiceContainer.Resolve<MainViewModel>();
						// The alert's callback retries the whole profile fetch with the same
						// token.
						mainVM.ShowCancellableAlertPopup(Localization.Lookup("facebook_error_title"), Localization.Lookup("facebook_error_text"), Localization.Lookup("facebook_error_btn_text"), delegate
						{
							GetFacebookUser(accessToken);
						});
					});
				}
			});
		}

		public override void OnSaveInstanceState (Bundle outState)
		{
			base.OnSaveInstanceState (outState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View v = inflater.Inflate(Resource.Layout.fragment_login, container, false);

			FitnessLoginActivity activity = Activity as FitnessLoginActivity;

			// The developer label is shown only when the client points at the staging server.
			if (FitnessRestClient.sActiveServerURL == FitnessRestClient.AppHarborStagingURL) {
				v.FindViewById<TextView> (Resource.Id.devVersionLabel).Visibility = ViewStates.Visible;
			} else {
				v.FindViewById<TextView> (Resource.Id.devVersionLabel).Visibility = ViewStates.Gone;
			}
			Button fbLoginBtn = v.FindViewById(Resource.Id.fbLoginBtn) as Button;
			fbLoginBtn.Click += delegate(object sender, System.EventArgs e) {
				Intent intent = new Intent (Activity, typeof(FBWebViewAuthActivity));
				intent.PutExtra ("AppId", mAppID);
				intent.PutExtra ("ExtendedPermissions", mPermissions);
				// Request code 0 is used; the outcome returns to OnActivityResult, which acts only
				// on the result code.
				StartActivityForResult (intent, 0);
			};
			Button emailLoginBtn = v.FindViewById(Resource.Id.emailLoginBtn) as Button;
			emailLoginBtn.Click += delegate(object sender, System.EventArgs e) {
				activity.LoginWithEmail();
			};
			Button registerBtn = v.FindViewById(Resource.Id.registerBtn) as Button;
			registerBtn.Click += delegate(object sender, System.EventArgs e) {
				activity.RegisterWithEmail();
			};
			// Passes the current busy flag back through SetBusy now that a view exists, since the
			// overlay handlers draw on this fragment's view.
			mViewModel.SetBusy (mViewModel.IsBusy, string.Empty);

			return v;
		}
	}
}
