/*
 * Each interview page runs as its own activity instance. Next starts a fresh instance with
 * INTERVIEW_PAGE one higher, so Back returns to earlier pages. A page builds SettingsItem rows
 * from User.SharedUser and sends edits to that page's view model. The rows are rebuilt after every
 * edit and on each resume, so they show the user's current values. The fitness-level view model
 * backs the page 5 rows, validates and submits, and its busy state drives a loading overlay.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using fitness_core;

namespace fitness_android
{
	/// <summary>
	/// One page of the interview per instance (INTERVIEW_PAGE, 1 to 5): units, body, health,
	/// equipment, fitness level. SHOW_INTERVIEW true shows the terms first; they come back here
	/// with it false. The last page submits the interview.
	/// </summary>
	[Activity (Label = "Interview")]
	public class SettingsInterviewActivity : Activity
	{
		private const int cLastPage = 5;
		/// <summary>
		/// Titles are read at index mPage - 1, so a page outside 1 to 5 has no title and throws.
		/// </summary>
		private static string[] sTitles = { "Units", "About You", "Health", "Equipment", "Fitness Level" };

		private int mPage;
		private SettingsAdapter mAdapter;
		private MainViewModel mMainViewModel;
		private FitnessLevelInterviewViewModel mLevelViewModel;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// With the flag set, this instance opens the terms screen and finishes before any page
			// or view model is set up.
			if (Intent.GetBooleanExtra("SHOW_INTERVIEW", false))
			{
				StartActivity(new Intent(this, typeof(LegalDisclaimerActivity)));
				Finish();
				return;
			}

			// Without the extra, the page is 1.
			mPage = Intent.GetIntExtra("INTERVIEW_PAGE", 1);
			mMainViewModel = ServiceContainer.Resolve<MainViewModel>();
			mLevelViewModel = ServiceContainer.Resolve<FitnessLevelInterviewViewModel>();
			// Made once per process: validate this user's level, not the last one's before a log-out.
			mLevelViewModel.FitnessLevel = User.SharedUser.Level;

			SetContentView(Resource.Layout.SettingsInterview);
			FindViewById<TextView>(Resource.Id.titleText).Text = sTitles[mPage - 1];

			mAdapter = new SettingsAdapter(this, BuildItems());
			ListView list = FindViewById<ListView>(Resource.Id.settingsListView);
			list.Adapter = mAdapter;
			list.ItemClick += mAdapter.OnItemClick;

			Button forward = FindViewById<Button>(Resource.Id.forwardButton);
			forward.Text = mPage == cLastPage ? "Submit" : "Next";
			forward.Click += (sender, e) => {
				// Earlier pages only move forward. Nothing is validated or submitted before the
				// last page, and there Submit does nothing while IsValid is false.
				if (mPage < cLastPage)
				{
					Intent next = new Intent(this, typeof(SettingsInterviewActivity));
					next.PutExtra("INTERVIEW_PAGE", mPage + 1);
					StartActivity(next);
				}
				else if (mLevelViewModel.IsValid)
				{
					mLevelViewModel.SubmitInterview();
				}
			};
		}

		protected override void OnResume()
		{
			base.OnResume();
			mMainViewModel.ShowingAlert += OnShowAlert;
			mLevelViewModel.IsBusyChanged += OnIsBusyChanged;
			// Values may have changed on a later page, e.g. the units.
			Refresh();
		}

		protected override void OnPause()
		{
			base.OnPause();
			mMainViewModel.ShowingAlert -= OnShowAlert;
			mLevelViewModel.IsBusyChanged -= OnIsBusyChanged;
		}

		void OnShowAlert(object sender, AlertEventArgs e)
		{
			ActivityFactory.ShowAlert(this, e);
		}

		/// <summary>
		/// The overlay covers the activity's content view and shows the task name while the view
		/// model is busy.
		/// </summary>
		void OnIsBusyChanged(object sender, BusyChangedEventArgs e)
		{
			View mainView = FindViewById(Android.Resource.Id.Content);
			if (mLevelViewModel.IsBusy)
			{
				ActivityFactory.ShowLoadingOverlayOnView(mainView, e.TaskName, true);
			}
			else
			{
				ActivityFactory.HideLoadingOverlayOnView(mainView);
			}
		}

		void Refresh()
		{
			// Rows are rebuilt rather than updated in place, because each row copies the user's
			// values when it is built.
			mAdapter.Items = BuildItems();
			mAdapter.NotifyDataSetChanged();
		}

		/// <summary>
		/// The dialog click handler receives the dialog as sender. The field is looked up by id
		/// inside it: Text1ID, or dialogText2 for inches.
		/// </summary>
		static string DialogText(object dialog, int id)
		{
			return ((EditText)((Dialog)dialog).FindViewById(id)).Text;
		}

		/// <summary>
		/// A text row: the dialog starts with the value's text and hands the entry to setText.
		/// </summary>
		SettingsItem TextItem(string title, string value, string text, Action<string> setText)
		{
			// DefaultValue seeds the dialog's text field. setText runs only from the OK handler,
			// and then the page redraws.
			return new SettingsItem() { Title = title, Value = value, DefaultValue = text, Type = SettingsType.Text,
				ClickHandler = (sender, e) => { setText(DialogText(sender, CustomDialogFactory.Text1ID)); Refresh(); } };
		}

		SettingsItem ChoiceItem(string title, string value, string[] items, Action<int> choose)
		{
			// e.Which is the index of the tapped item. Callers map it to an enum by position.
			return new SettingsItem() { Title = title, Value = value, Items = items, Type = SettingsType.MultipleChoice,
				ClickHandler = (sender, e) => { choose(e.Which); Refresh(); } };
		}

		SettingsItem BoolItem(SettingsType type, string title, bool value, Action<bool> set)
		{
			return new SettingsItem() { Title = title, BoolValue = value, Type = type,
				BoolSetHandler = (sender, on) => { set(on); Refresh(); } };
		}

		SettingsItem[] BuildItems()
		{
			User user = User.SharedUser;
			switch (mPage)
			{
			case 1:
			{
				var vm = ServiceContainer.Resolve<SettingsInterviewViewModel>();
				string[] units = { Localization.Lookup("units_english"), Localization.Lookup("units_metric") };
				// units[(int)vm.UnitType] and (UnitType)i both assume English is 0 and metric is
				// 1.
				return new[] { ChoiceItem(Localization.Lookup("settings_units_title"), units[(int)vm.UnitType], units, (i) => vm.UnitType = (UnitType)i) };
			}
			case 2:
			{
				var vm = ServiceContainer.Resolve<BodyInterviewViewModel>();
				SettingsItem height;
				// Metric height is one field. Otherwise feet and inches come from two fields and
				// go to SetHeight together.
				if (user.UseMetric)
				{
					height = TextItem("Height", user.HeightDisplayValue, user.HeightTextValue, (text) => vm.Height = text);
				}
				else
				{
					height = new SettingsItem() { Title = "Height", Value = user.HeightDisplayValue, DefaultValue = user.HeightFeetTextValue,
						DefaultValue2 = user.HeightInchesTextValue, Type = SettingsType.DoubleText,
						ClickHandler = (sender, e) => { vm.SetHeight(DialogText(sender, CustomDialogFactory.Text1ID), DialogText(sender, Resource.Id.dialogText2)); Refresh(); } };
				}
				// The date dialog is seeded as yyyy-MM-dd, and the row shows the short date. For
				// gender, (GenderType)i assumes the enum's values are 0, 1 and so on, in the same
				// order Enum.GetNames lists them.
				return new[] {
					new SettingsItem() { Title = "Birthdate", Value = user.Birthdate.ToShortDateString(), DefaultValue = user.Birthdate.ToString("yyyy-MM-dd"),
						Type = SettingsType.Date, DateSetHandler = (sender, e) => { vm.Birthdate = e.Date; Refresh(); } },
					TextItem("Weight", user.WeightDisplayValue, user.WeightTextValue, (text) => vm.Weight = text),
					TextItem("Waist", user.WaistDisplayValue, user.WaistTextValue, (text) => vm.Waist = text),
					height,
					ChoiceItem(Localization.Lookup("settings_gender_title"), user.Gender.ToString(), Enum.GetNames(typeof(GenderType)), (i) => vm.Gender = (GenderType)i)
				};
			}
			case 3:
			{
				// Until entered, the estimates are shown and offered.
				var vm = ServiceContainer.Resolve<HealthInterviewViewModel>();
				// A value above zero counts as entered. Zero or below shows the estimate, and the
				// dialog starts from it.
				return new[] {
					user.BodyFat > 0 ? TextItem("Body Fat", user.BodyFatDisplayValue, user.BodyFatTextValue, (text) => vm.BodyFat = text)
						: TextItem("Body Fat", user.EstimatedBodyFatDisplayValue, user.EstimatedBodyFatTextValue, (text) => vm.BodyFat = text),
					user.RMR > 0 ? TextItem("Resting Metabolic Rate", user.RMRDisplayValue, user.RMRTextValue, (text) => vm.RMR = text)
						: TextItem("Resting Metabolic Rate", user.EstimatedRMRDisplayValue, user.EstimatedRMRTextValue, (text) => vm.RMR = text)
				};
			}
			case 4:
			{
				var vm = ServiceContainer.Resolve<EquipmentInterviewViewModel>();
				var items = new List<SettingsItem>();
				// Titles are indexed by (int)type, so EquipmentType's values must be 0 to 2 in
				// this order.
				string[] titles = { "Pull-up Bar", Localization.Lookup("dumbbell"), "Foam Roller" };
				foreach (EquipmentType type in Enum.GetValues(typeof(EquipmentType)))
				{
					// Each foreach pass captures its own type, so every row adds or removes its
					// own equipment.
					items.Add(BoolItem(SettingsType.Boolean, titles[(int)type], user.EquipmentOwned.Contains(type), (on) => {
						if (on) { vm.AddEquipmentType(type); } else { vm.RemoveEquipmentType(type); }
					}));
				}
				return items.ToArray();
			}
			default:
			{
				// Keys are indexed by (int)level, so Fat, Average and Athletic must be 0, 1 and 2
				// to get beginner, intermediate and advanced.
				string[] keys = { "interview_fitnesslevel_beginner", "interview_fitnesslevel_intermediate", "interview_fitnesslevel_advanced" };
				var items = new List<SettingsItem>();
				foreach (FitnessLevel level in new[] { FitnessLevel.Fat, FitnessLevel.Average, FitnessLevel.Athletic })
				{
					// The on flag is ignored: tapping a row selects its level, and the redraw
					// leaves only that row checked.
					items.Add(BoolItem(SettingsType.Radio, Localization.Lookup(keys[(int)level]), user.Level == level, (on) => mLevelViewModel.FitnessLevel = level));
				}
				return items.ToArray();
			}
			}
		}
	}
}
