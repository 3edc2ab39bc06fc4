/*
 * Edits the entry that GoalsViewModel.EditedEntry points to. OnCreate fills a date label and two
 * text fields from it. Save builds a new UserHistoryObj and passes it to SetLogEntry. The screen
 * closes only when the view model reports the "SetLogEntry" action. Both handlers are added in
 * OnResume and removed in OnPause, so a paused screen neither shows alerts nor finishes.
 */
using System;

using Android.App;
using Android.OS;
using Android.Widget;

using fitness_core;

namespace fitness_android
{
	/// <summary>
	/// Edits the weight and waist of the goals log entry the view model is editing; closes once
	/// the entry is saved.
	/// </summary>
	[Activity (Label = "Log Entry")]
	public class GoalsEntryActivity : Activity
	{
		private GoalsViewModel mViewModel;
		private MainViewModel mMainViewModel;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			mViewModel = ServiceContainer.Resolve<GoalsViewModel>();
			mMainViewModel = ServiceContainer.Resolve<MainViewModel>();

			SetContentView(Resource.Layout.GoalsEntry);

			UserHistoryObj entry = mViewModel.EditedEntry;
			EditText weight = FindViewById<EditText>(Resource.Id.weightLog);
			EditText waist = FindViewById<EditText>(Resource.Id.waistLog);
			FindViewById<TextView>(Resource.Id.dateText).Text = entry.EffectiveDate.ToShortDateString();
			weight.Text = entry.Weight.ToString();
			waist.Text = entry.WaistAtBellyButton.ToString();

			FindViewById<Button>(Resource.Id.saveButton).Click += (sender, e) => {
				// Text that does not parse keeps the entry's value.
				float value;
				// The copy starts from the entry's own values. For example, weight "abc" and waist
				// "32.5" save the old weight with waist 32.5. float.TryParse uses the current
				// culture, so the decimal separator follows the device's locale. This handler
				// never changes the edited entry itself.
				var saved = new UserHistoryObj() { EffectiveDate = entry.EffectiveDate, Weight = entry.Weight, WaistAtBellyButton = entry.WaistAtBellyButton };
				if (float.TryParse(weight.Text, out value)) { saved.Weight = value; }
				if (float.TryParse(waist.Text, out value)) { saved.WaistAtBellyButton = value; }
				mViewModel.SetLogEntry(saved);
			};
		}

		protected override void OnResume()
		{
			base.OnResume();
			mMainViewModel.ShowingAlert += OnShowAlert;
			mViewModel.PerformedAction += OnPerformedAction;
		}

		protected override void OnPause()
		{
			base.OnPause();
			mMainViewModel.ShowingAlert -= OnShowAlert;
			mViewModel.PerformedAction -= OnPerformedAction;
		}

		void OnShowAlert(object sender, AlertEventArgs e)
		{
			ActivityFactory.ShowAlert(this, e);
		}

		void OnPerformedAction(object sender, PerformedActionEventArgs e)
		{
			// Only this action name closes the screen. Any other action GoalsViewModel raises is
			// ignored here.
			if (e.ActionName == "SetLogEntry")
			{
				Finish();
			}
		}
	}
}
