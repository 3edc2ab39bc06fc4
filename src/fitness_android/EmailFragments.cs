/*
 * Two Android fragments collect an email and a password, copy them into the shared LoginViewModel,
 * and ask it to log in or register. Each fragment attaches its busy handlers in OnCreate and
 * detaches them in OnDestroy. While the view model reports busy, they cover the root view with a
 * loading overlay. The login fragment also listens to MainViewModel, but only for the account
 * fetch, and it can swap itself for the forgot-password fragment.
 */
using System;

using Android.Content;
using Android.OS;
using Android.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using fitness_core;

namespace fitness_android
{
	public class LoginEmailFragment : Fragment
	{
		private EditText mEmailEntry;
		private EditText mPasswordEntry;
		/// <summary>
		/// Resolved in OnCreate; because the view model's events hold delegates to this fragment,
		/// OnDestroy must remove them again.
		/// </summary>
		private LoginViewModel mViewModel;
		private MainViewModel mMainViewModel;

		public LoginEmailFragment ()
		{
		}

		public override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			mViewModel = ServiceContainer.Resolve<LoginViewModel>();
			mViewModel.IsBusyChanged += OnIsBusyChanged;

			mMainViewModel = ServiceContainer.Resolve<MainViewModel> ();
			mMainViewModel.IsBusyChanged += OnIsMainBusyChanged;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			mViewModel.IsBusyChanged -= OnIsBusyChanged;
			mMainViewModel.IsBusyChanged -= OnIsMainBusyChanged;
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.LoginEmailFragment, container, false);

			// Both sections reuse the child IDs EditSectionLabel and EditSectionData, so each
			// lookup is scoped to its own section; a lookup on the root view would return the
			// first match for both.
			var emailSection = view.FindViewById<LinearLayout>(Resource.Id.LoginEmailFragEmailLayout);
			emailSection.FindViewById<TextView>(Resource.Id.EditSectionLabel).Text = "Email";
			mEmailEntry = emailSection.FindViewById<EditText>(Resource.Id.EditSectionData);

			var passwordSection = view.FindViewById<LinearLayout>(Resource.Id.LoginEmailFragPasswordLayout);
			passwordSection.FindViewById<TextView>(Resource.Id.EditSectionLabel).Text = "Password";
			mPasswordEntry = passwordSection.FindViewById<EditText>(Resource.Id.EditSectionData);
			// The password variation masks the typed characters.
			mPasswordEntry.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;

			Button submitButton = view.FindViewById(Resource.Id.LoginEmailFragOKBtn) as Button;
			submitButton.Click += (sender, e) =>
			{
				// Text is copied only when the button is tapped; the view model does not track
				// typing.
				mViewModel.Email = mEmailEntry.Text;
				mViewModel.Password = mPasswordEntry.Text;

				mViewModel.LogIn();
				// Hides the soft keyboard after submitting, using the email field's window token,
				// which the password field shares.
				InputMethodManager inputManager = (InputMethodManager)FitnessApp.AppContext.GetSystemService (Context.InputMethodService);
				inputManager.HideSoftInputFromWindow(mEmailEntry.WindowToken, 0);
			};

			Button forgotPasswordButton = view.FindViewById<Button>(Resource.Id.LoginEmailFragForgotPasswordBtn);
			forgotPasswordButton.Text = Localization.Lookup("forgot_password");
			forgotPasswordButton.Click += (sender, e) =>
			{
				var trans = FragmentManager.BeginTransaction();
				trans.Replace(Resource.Id.fitness_login_container, new ForgotPasswordFragment());
				trans.SetTransition(FragmentTransit.FragmentOpen);
				// The back stack entry lets the back button return from the forgot-password screen
				// to this form.
				trans.AddToBackStack(null);
				trans.Commit();
			};
			
			// Re-applies the view model's current busy flag so a newly inflated view can reflect
			// work already in progress.
			mViewModel.SetBusy(mViewModel.IsBusy, string.Empty);
			return view;
		}

		/// <summary>
		/// Decides from the view model's IsBusy rather than the event arguments; the task name is
		/// handed to the overlay.
		/// </summary>
		private void OnIsBusyChanged(object sender, BusyChangedEventArgs e)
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

		private void OnIsMainBusyChanged(object sender, BusyChangedEventArgs e)
		{
			// Only the account fetch covers this view; other MainViewModel tasks are ignored here.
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
	}

	/// <summary>
	/// Mirrors LoginEmailFragment but calls Register, has no forgot-password button and does not
	/// watch MainViewModel.
	/// </summary>
	public class RegisterEmailFragment : Fragment
	{
		private EditText mEmailEntry;
		private EditText mPasswordEntry;
		private LoginViewModel mViewModel;
		
		public RegisterEmailFragment ()
		{
		}
		
		public override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			mViewModel = ServiceContainer.Resolve<LoginViewModel>();
			mViewModel.IsBusyChanged += OnIsBusyChanged;
		}
		
		public override void OnDestroy()
		{
			base.OnDestroy();
			mViewModel.IsBusyChanged -= OnIsBusyChanged;
		}
		
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.RegisterEmailFragment, container, false);
			
			// The register layout reuses the LoginEmailFrag section and button IDs.
			var emailSection = view.FindViewById<LinearLayout>(Resource.Id.LoginEmailFragEmailLayout);
			emailSection.FindViewById<TextView>(Resource.Id.EditSectionLabel).Text = "Email";
			mEmailEntry = emailSection.FindViewById<EditText>(Resource.Id.EditSectionData);
			
			var passwordSection = view.FindViewById<LinearLayout>(Resource.Id.LoginEmailFragPasswordLayout);
			passwordSection.FindViewById<TextView>(Resource.Id.EditSectionLabel).Text = "Password";
			mPasswordEntry = passwordSection.FindViewById<EditText>(Resource.Id.EditSectionData);
			mPasswordEntry.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
			
			Button submitButton = view.FindViewById(Resource.Id.LoginEmailFragOKBtn) as Button;
			submitButton.Click += (sender, e) =>
			{
				mViewModel.Email = mEmailEntry.Text;
				mViewModel.Password = mPasswordEntry.Text;
				mViewModel.Register();
				InputMethodManager inputManager = (InputMethodManager)FitnessApp.AppContext.GetSystemService (Context.InputMethodService);
				inputManager.HideSoftInputFromWindow(mEmailEntry.WindowToken, 0);
			};

			mViewModel.SetBusy(mViewModel.IsBusy, string.Empty);
			return view;
		}

		private void OnIsBusyChanged(object sender, BusyChangedEventArgs e)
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
	}

}
