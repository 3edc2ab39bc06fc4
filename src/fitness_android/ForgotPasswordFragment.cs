/*
 * Shows the password-reset form, where the entered email is handed to a shared LoginViewModel and
 * that view model's busy and action events drive the screen. Subscriptions made in OnCreate are
 * removed in OnDestroy, so the view model does not keep calling into a destroyed fragment. The
 * busy handler checks for a view because events can arrive while none exists.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using fitness_core;

namespace fitness_android
{
		public class ForgotPasswordFragment : Fragment
		{
				private EditText mEmailEntry;
				/// <summary>
				/// Resolved in OnCreate, and both event subscriptions hang off this instance, so
				/// OnDestroy must unsubscribe from the same object.
				/// </summary>
				private LoginViewModel mViewModel;

				public ForgotPasswordFragment ()
				{
				}

				public override void OnCreate(Bundle bundle)
				{
					base.OnCreate (bundle);
					mViewModel = ServiceContainer.Resolve<LoginViewModel> ();
					mViewModel.IsBusyChanged += OnIsBusyChanged;
					mViewModel.PerformedAction += OnPerformedAction;
				}

				public override void OnDestroy()
				{
					base.OnDestroy ();
					mViewModel.IsBusyChanged -= OnIsBusyChanged;
					mViewModel.PerformedAction -= OnPerformedAction;
				}

				private void OnPerformedAction(object sender, PerformedActionEventArgs e)
				{
					// A sent reset ends in LoginViewModel.LogOut: back to the log-in form.
					if (e.ActionName == "LogOut")
					{
						FragmentManager.PopBackStack ();
					}
				}

				public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
						var view = inflater.Inflate (Resource.Layout.forgotpassword, container, false);
						mEmailEntry = view.FindViewById (Resource.Id.forgotpasswordEmailEntry) as EditText;

						Button resetBtn = view.FindViewById (Resource.Id.btnResetPassword) as Button;
						resetBtn.Click += (sender, e) => {
							InputMethodManager inputMgr = (InputMethodManager)this.Activity.BaseContext.GetSystemService (Context.InputMethodService);
							inputMgr.HideSoftInputFromWindow (mEmailEntry.WindowToken, 0);

							// PromptResetPassword takes no argument, so the view model's Email
							// must be set before it is called.
							mViewModel.Email = mEmailEntry.Text;
							mViewModel.PromptResetPassword ();
						};

						return view;
				}

				private void OnIsBusyChanged(object sender, BusyChangedEventArgs e)
				{
					// View is null before OnCreateView returns and after the view is destroyed,
					// while the subscription lasts from OnCreate to OnDestroy.
					if (this.View != null)
					{
						View loadingView = this.View.FindViewById(Resource.Id.loadingLayout);

						if (loadingView != null)
						{
							loadingView.Visibility = !mViewModel.IsBusy ? ViewStates.Invisible : ViewStates.Visible;
						}
					}
				}
		}
}
