/*
 * Shared helpers that screens call to open other activities, show simple alert dialogs and toggle
 * a loading overlay. Each navigation method builds an explicit Intent for one activity type,
 * passes values under string keys that the target reads, and starts it from the given activity.
 * The overlay helpers look up fixed resource ids inside whatever view they receive.
 */
using System;
using System.IO;
using System.Diagnostics;

using Android.App;
using Android.Views;
using Android.OS;
using Android.Net;
using Android.Widget;
using Android.Content;

using fitness_core;

namespace fitness_android
{
	public static class ActivityFactory
	{
		/// <summary>
		/// The buttons are added with null listeners and wired only after Show, because
		/// AlertDialog.GetButton returns them once the dialog is shown. Each wired handler runs its
		/// action, if one is set, and then dismisses the dialog itself.
		/// </summary>
		public static AlertDialog ShowAlert(Context context, AlertEventArgs alertArgs)
		{	
			// A text entry is ADMainPlatformService's dialog, which has the text field.
			if (alertArgs.TextEnteredAction != null)
			{
				return null;
			}
			AlertDialog.Builder builder = new AlertDialog.Builder (context);
		
			builder.SetTitle (alertArgs.Title);
			builder.SetMessage (alertArgs.Text);
			builder.SetPositiveButton (alertArgs.PositiveButtonText, (EventHandler<DialogClickEventArgs>)null);
		
			// Null or empty negative text gives a one-button dialog.
			bool isCancellable = !String.IsNullOrEmpty(alertArgs.NegativeButtonText);
			if(isCancellable)
			{
				builder.SetNegativeButton (alertArgs.NegativeButtonText, (EventHandler<DialogClickEventArgs>)null);
				builder.SetCancelable (false);
			}
		
			AlertDialog ad = builder.Create ();
			ad.Show ();
		
			// -1 and -2 are Android's ids for the positive and negative buttons.
			Button positiveButton = ad.GetButton (-1);
			positiveButton.Click += delegate(object sender, EventArgs e) {
				if (alertArgs.PositiveAction != null)
				{
					alertArgs.PositiveAction.Invoke ();
				}
			
				ad.Dismiss ();
			};
		
			if(isCancellable)
			{
				Button negativeButton = ad.GetButton (-2);
				negativeButton.Click += delegate(object sender, EventArgs e) {
					if (alertArgs.NegativeAction != null)
					{
						alertArgs.NegativeAction.Invoke ();
					}
				
					ad.Dismiss ();
				};
			}
		
			return ad;
		}
		
		public static void ShowMainHub(Activity activity, string subUri)
		{
			
			Intent newIntent = new Intent(activity, typeof(FitnessActivity));
			// ClearTop with SingleTop brings back a FitnessActivity already in the task and closes
			// the screens above it, rather than stacking another copy.
			newIntent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
			newIntent.PutExtra("SUB_URI", subUri);
			activity.StartActivity(newIntent);
		}
		
		public static void ShowSettings(Activity activity)
		{
			Intent newIntent = new Intent(activity, typeof(SettingsActivity));
			newIntent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
			activity.StartActivity(newIntent);
		}
		
		public static void ShowLogin(Activity activity)
		{
			Intent newIntent = new Intent(activity, typeof(FitnessLoginActivity));
			newIntent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
			activity.StartActivity(newIntent);
		}
		
		/// <summary>
		/// Adds no flags, so each call stacks a new interview screen; showDisclaimer is stored
		/// under SHOW_INTERVIEW.
		/// </summary>
		public static void ShowInterview(Activity activity, bool showDisclaimer)
		{
			Intent newIntent = new Intent(activity, typeof(SettingsInterviewActivity));
			newIntent.PutExtra("INTERVIEW_PAGE", 1);
			newIntent.PutExtra ("SHOW_INTERVIEW", showDisclaimer);
			activity.StartActivity(newIntent);
		}
		
		public static void ShowWorkout(Activity activity)
		{
			Intent newIntent = new Intent(activity, typeof(WorkoutActivity));
			newIntent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
			activity.StartActivity(newIntent);
		}
		
		public static void ShowIAP(Activity activity)
		{
			Intent newIntent = new Intent(activity, typeof(IAPActivity));
			newIntent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
			activity.StartActivity(newIntent);
		}
		
		/// <summary>
		/// A null view does nothing, and a missing overlay or text view is skipped on its own. With
		/// localizeText true the text is a key for Localization.Lookup; otherwise it is shown as
		/// given.
		/// </summary>
		public static void ShowLoadingOverlayOnView(View view, string loadingText, bool localizeText = true) 
		{
			if(view != null)
			{
				var loadingOverlay = view.FindViewById(Resource.Id.loadingOverlay);
				if(loadingOverlay != null)
				{
					loadingOverlay.Visibility = ViewStates.Visible;
				}
				
				var textView = view.FindViewById<TextView>(Resource.Id.loadingOverlayText);
				if(textView != null)
				{
					if(localizeText)
					{
						textView.Text = Localization.Lookup(loadingText);
					}
					else
					{
						textView.Text = loadingText;
					}
				}
			}
		}
		
		public static void HideLoadingOverlayOnView(View view) 
		{
			
			if(view != null)
			{
				var loadingOverlay = view.FindViewById(Resource.Id.loadingOverlay);
				if(loadingOverlay != null)
				{
					loadingOverlay.Visibility = ViewStates.Invisible;
				}
			}
		}
	}
}
