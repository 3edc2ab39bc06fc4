/*
 * Builds the settings screen once in OnCreate from SettingsViewModel values and localized strings,
 * and wires each row to a dialog, toggle or slider. Each dialog callback writes back to the view
 * model and then refreshes the row's text. IsBusyChanged is subscribed from OnStart to OnStop and
 * MainViewModel.ShowingAlert from OnResume to OnPause, so the handlers run only while the activity
 * is visible or in front. OnStop also saves User, persisting whatever was changed here through
 * User.SharedUser.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Views.InputMethods;

using fitness_core;

namespace fitness_android
{
	[Activity (Label = "Settings")]			
	public class SettingsActivity : Activity
	{
		private SettingsViewModel mViewModel;
		/// <summary>
		/// Used only for its ShowingAlert event.
		/// </summary>
		private MainViewModel mMainViewModel;
		private View mMainView;

		public SettingsActivity ()
		{
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate (bundle);
			mViewModel = ServiceContainer.Resolve<SettingsViewModel> ();
			mMainViewModel = ServiceContainer.Resolve<MainViewModel> ();

			SetContentView (Resource.Layout.settings);
			FindViewById<TextView> (Resource.Id.settingsUserTitle).Text = Localization.Lookup("settings_user_section");
			FindViewById<TextView>(Resource.Id.settingsTitleText).Text = Localization.Lookup ("settings_title");

			// Each setting row is a LinearLayout holding its own settingTitle and settingText
			// views, so lookups are scoped to the row; an activity-wide FindViewById would return
			// the first row's views every time.
			LinearLayout userName = FindViewById<LinearLayout> (Resource.Id.viewUsername);
			userName.FindViewById<TextView> (Resource.Id.settingTitle).Text = Localization.Lookup("settings_username_title");
			userName.FindViewById<TextView> (Resource.Id.settingText).Text = mViewModel.UserName;

			LinearLayout email = FindViewById<LinearLayout> (Resource.Id.viewEmail);
			email.FindViewById<TextView> (Resource.Id.settingTitle).Text = Localization.Lookup("settings_email_title");
			email.FindViewById<TextView> (Resource.Id.settingText).Text = mViewModel.Email;

			LinearLayout gender = FindViewById<LinearLayout> (Resource.Id.viewGender);
			gender.FindViewById<TextView> (Resource.Id.settingTitle).Text = Localization.Lookup("settings_gender_title");
			gender.FindViewById<TextView> (Resource.Id.settingText).Text = mViewModel.Gender;

			LinearLayout fitnessLevel = FindViewById<LinearLayout> (Resource.Id.viewFitnessLevel);
			fitnessLevel.FindViewById<TextView> (Resource.Id.settingTitle).Text = Localization.Lookup("settings_fitnesslevel_title");
			fitnessLevel.FindViewById<TextView> (Resource.Id.settingText).Text = mViewModel.FitnessLevel;

			LinearLayout expires = FindViewById<LinearLayout> (Resource.Id.viewSubscriptionExpires);
			expires.FindViewById<TextView> (Resource.Id.settingTitle).Text = Localization.Lookup("subscription_expires");
			expires.FindViewById<TextView> (Resource.Id.settingText).Text = GetExpiresText();

			// The expiry text is still filled in, but Gone removes the row from the layout
			// entirely for users without a subscription.
			if (!User.SharedUser.IsSubscribed)
			{
				expires.Visibility = ViewStates.Gone;
			}

			Button btnSubscriptions = FindViewById<Button> (Resource.Id.btnManageSubscriptions);
			btnSubscriptions.Text = Localization.Lookup ("settings_manage_subscriptions");
			btnSubscriptions.Click += (sender, e) => {
				ActivityFactory.ShowIAP (this);
			};

			// Only a positive ProgramId wires up the reset button; zero or a negative value hides
			// it with Gone instead.
			if (User.SharedUser.ProgramId > 0)
			{
				Button btnReset = FindViewById<Button> (Resource.Id.btnResetCurrentProgram);
				btnReset.Text = Localization.Lookup ("settings_reset_program");

				btnReset.Click += (sender, e) => {
					var args = new AlertEventArgs ();
					args.Title = Localization.Lookup ("confirm_title");
					args.Text = Localization.Lookup ("reset_program_confirm_text");
					args.PositiveButtonText = Localization.Lookup ("reset_program_confirm_btn_text");
					args.NegativeButtonText = Localization.Lookup ("cancel");
					// ResetProgram runs only from the alert's positive button; cancelling does
					// nothing.
					args.PositiveAction = () => {
						mViewModel.ResetProgram ();
					};

					// Called directly rather than through MainViewModel.ShowingAlert, so it does
					// not depend on the OnResume subscription.
					OnShowAlert (this, args);
				};
			}
			else
			{
				FindViewById<Button> (Resource.Id.btnResetCurrentProgram).Visibility = ViewStates.Gone;
			}

			GoalsViewModel goalsViewModel = ServiceContainer.Resolve<GoalsViewModel>();

			LinearLayout units = FindViewById<LinearLayout> (Resource.Id.viewUnits);
			units.FindViewById<TextView> (Resource.Id.settingTitle).Text = Localization.Lookup("settings_units_title");
			units.FindViewById<TextView> (Resource.Id.settingText).Text = (User.SharedUser.UnitType == UnitType.English ? Localization.Lookup("units_english") : Localization.Lookup("units_metric"));

			// The chosen index e.Which is cast straight to UnitType, so the item at position n
			// here must name the enum member whose value is n.
			string[] unitTypes = { Localization.Lookup("units_english"), Localization.Lookup("units_metric") };

			EventHandler<DialogClickEventArgs> onUnitTypeChosen = delegate(object sender, DialogClickEventArgs e) {
				mViewModel.UnitType = (UnitType)e.Which;
				//Convert the steps in the log to the new unit
				goalsViewModel.ConvertLogEntries(mViewModel.UnitType);

				// Reads the unit back from User.SharedUser, the same source as the initial label
				// above.
				units.FindViewById<TextView> (Resource.Id.settingText).Text = (User.SharedUser.UnitType == UnitType.English ? Localization.Lookup("units_english") : Localization.Lookup("units_metric"));
			};

			units.Click += (sender, e) => {
				Dialog diag = CustomDialogFactory.CreateListDialog(units.FindViewById<TextView>(Resource.Id.settingTitle).Text, unitTypes, onUnitTypeChosen, this);
				diag.Show ();
			};

			LinearLayout minRest = FindViewById<LinearLayout>(Resource.Id.viewMinimumRest);
			minRest.FindViewById<TextView> (Resource.Id.settingTitle).Text = Localization.Lookup("settings_min_rest");
			minRest.FindViewById<TextView> (Resource.Id.settingText).Text = mViewModel.MinimumRest;

			EventHandler<DialogClickEventArgs> onMinimumRestEntered = delegate(object sender, DialogClickEventArgs e) {
				Dialog d = sender as Dialog;
				// The sender is the dialog built by CreateTextDialog, whose entry field carries
				// the Text1ID id.
				EditText et = d.FindViewById(CustomDialogFactory.Text1ID) as EditText;
				// The row then shows MinimumRest read back from the view model, not the typed
				// text, so any reformatting the view model applies is what appears.
				mViewModel.MinimumRest = et.Text;
				minRest.FindViewById<TextView> (Resource.Id.settingText).Text = mViewModel.MinimumRest;
			};

			minRest.Click += (sender, e) => {
				// The current value is passed in, and the row's own title doubles as the dialog
				// title.
				Dialog diag = CustomDialogFactory.CreateTextDialog(minRest.FindViewById<TextView>(Resource.Id.settingTitle).Text, null, mViewModel.MinimumRest, onMinimumRestEntered, this);
				diag.Show ();
			};

			LinearLayout minWarmRest = FindViewById<LinearLayout>(Resource.Id.viewMinimumWarmupRest);
			minWarmRest.FindViewById<TextView> (Resource.Id.settingTitle).Text = Localization.Lookup("settings_min_warmup_rest");
			minWarmRest.FindViewById<TextView> (Resource.Id.settingText).Text = mViewModel.MinimumWarmupRest;

			EventHandler<DialogClickEventArgs> onMinimumWarmupRestEntered = delegate(object sender, DialogClickEventArgs e) {
				Dialog d = sender as Dialog;
				EditText et = d.FindViewById(CustomDialogFactory.Text1ID) as EditText;
				mViewModel.MinimumWarmupRest = et.Text;
				minWarmRest.FindViewById<TextView> (Resource.Id.settingText).Text = mViewModel.MinimumWarmupRest;
			};

			minWarmRest.Click += (sender, e) => {
				Dialog diag = CustomDialogFactory.CreateTextDialog(minWarmRest.FindViewById<TextView>(Resource.Id.settingTitle).Text, null, mViewModel.MinimumWarmupRest, onMinimumWarmupRestEntered, this);
				diag.Show ();
			};

			FindViewById<TextView> (Resource.Id.settingAudioTitle).Text = Localization.Lookup("settings_audio_section");

			SeekBar volumeBar = FindViewById<SeekBar> (Resource.Id.seekBarVolume);

			if (mViewModel.IsAudioMuted == true) {
				volumeBar.Enabled = false;
			}

			// AudioVolume is scaled by 100 to bar progress, and the cast truncates: 0.759 gives
			// 75. The handler below reverses it, so progress 40 stores 0.4.
			volumeBar.Progress = (int) (mViewModel.AudioVolume * 100);

			volumeBar.ProgressChanged += (sender, e) => {
				// Only user drags write back; progress set from code raises ProgressChanged with
				// FromUser false.
				if (e.FromUser == true) 
				{
					mViewModel.AudioVolume = (float)e.Progress / 100F;
				}
			};

			LinearLayout volumeCheck = FindViewById<LinearLayout> (Resource.Id.viewEnableSound);
			volumeCheck.FindViewById<CheckBox>(Resource.Id.settingCheckBox).Checked = !mViewModel.IsAudioMuted;
			volumeCheck.FindViewById<TextView> (Resource.Id.settingTitle).Text = Localization.Lookup ("settings_enable_sound");

			// Clicking anywhere on the row toggles mute; the checkbox then shows !IsAudioMuted and
			// the bar is disabled while muted, matching the state set up above.
			volumeCheck.Click += (sender, e) => {
				mViewModel.IsAudioMuted = !mViewModel.IsAudioMuted;
				volumeCheck.FindViewById<CheckBox>(Resource.Id.settingCheckBox).Checked = !mViewModel.IsAudioMuted;
				volumeBar.Enabled = !mViewModel.IsAudioMuted;
			};
		}

		protected override void OnStart()
		{
			base.OnStart ();
			mViewModel.IsBusyChanged += OnIsBusyChanged;
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			// Runs on every stop, persisting changes such as the unit type that this screen reads
			// from User.SharedUser.
			User.Save ();
			mViewModel.IsBusyChanged -= OnIsBusyChanged;
		}

		private void OnIsBusyChanged(object sender, BusyChangedEventArgs e)
		{
			// The overlay is attached to the system content view, which holds the whole layout set
			// by SetContentView.
			View mainView = FindViewById (Android.Resource.Id.Content);

			if (mViewModel.IsBusy)
			{
				ActivityFactory.ShowLoadingOverlayOnView (mainView, e.TaskName, true);
			}
			else
			{
				ActivityFactory.HideLoadingOverlayOnView (mainView);
			}
		}

		private void OnShowAlert(object sender, AlertEventArgs e)
		{
			ActivityFactory.ShowAlert (this, e);
		}

		protected override void OnPause ()
		{
			base.OnPause ();
			mMainViewModel.ShowingAlert -= OnShowAlert;
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			mMainViewModel.ShowingAlert += OnShowAlert;
		}

		/// <summary>
		/// Converts SubscriptionEnd to local time, then shows only the time when it falls on
		/// today's local date and only the date otherwise; for example, an end at 18:30 today shows
		/// as a short time, and an end tomorrow shows as a short date.
		/// </summary>
		private string GetExpiresText()
		{
			string expires = string.Empty;
			DateTime subEnd = User.SharedUser.SubscriptionEnd.ToLocalTime ();

			if (subEnd.Date.CompareTo (DateTime.Now.Date) == 0)
			{
				expires = subEnd.ToShortTimeString ();
			}
			else
			{
				expires = subEnd.ToShortDateString ();
			}

			return expires;
		}
	}
}
