/*
 * Keeps the user's weight and waist log and the graph window over it. ResolveLogEntries fetches
 * the log, marks it metric, sorts it by date and converts it to the user's units. SelectedDate and
 * TimeFrame then pick the window that SelectedEntries filters. SetLogEntry converts one entry back
 * to kg and cm for the service and, on success, puts the entry as given into the local list.
 * mEntries and mEntryUnits must always agree on the units the list is in. Service callbacks are
 * moved to the main thread before they touch any state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fitness_core.Datacontracts;

namespace fitness_core
{
	/// <summary>
	/// The goals tab: the user's weight and waist log. The server keeps kg and cm; the entries
	/// here are in the user's units, date-ascending.
	/// </summary>
	public class GoalsViewModel : ViewModelBase
	{
		private IGoalsService mGoalsService;
		private MainViewModel mMainViewModel;

		/// <summary>
		/// Kept sorted by EffectiveDate ascending, so index 0 is the earliest day and the last
		/// match for a day is the newest.
		/// </summary>
		private List<UserHistoryObj> mEntries = new List<UserHistoryObj> ();
		/// <summary>
		/// The units the values in mEntries are in now; ConvertLogEntries compares against it to
		/// decide whether to convert or only round.
		/// </summary>
		private UnitType mEntryUnits;
		private GoalDataType mSelectedDataType;
		private GoalTimeFrame mTimeFrame;
		private DateTime mSelectedDate = DateTime.Today;

		public GoalsViewModel()
		{
			mGoalsService = ServiceContainer.Resolve<IGoalsService> ();
			mMainViewModel = ServiceContainer.Resolve<MainViewModel> ();
		}

		public GoalDataType SelectedDataType
		{
			get { return mSelectedDataType; }
			set
			{
				mSelectedDataType = value;
				OnPropertyChanged ("SelectedDataType");
			}
		}

		public GoalTimeFrame TimeFrame
		{
			get { return mTimeFrame; }
			set
			{
				mTimeFrame = value;
				// The window SelectedEntries filters by depends on the time frame, so the list is
				// re-raised too.
				OnPropertyChanged ("SelectedEntries");
				OnPropertyChanged ("TimeFrame");
			}
		}

		public DateTime SelectedDate
		{
			get { return mSelectedDate; }
			set
			{
				// Dropping the time of day lets the comparisons with EffectiveDate.Date match
				// exactly.
				mSelectedDate = value.Date;
				OnPropertyChanged ("SelectedEntries");
				OnPropertyChanged ("SelectedDate");
			}
		}

		/// <summary>
		/// The week ends on the selected day; the past month and year end today.
		/// </summary>
		public DateTime GraphEndDate
		{
			// Only the week view follows the selected day; month and year always end today.
			get { return mTimeFrame == GoalTimeFrame.Week ? mSelectedDate : DateTime.Today; }
		}

		public DateTime GraphStartDate
		{
			get
			{
				switch (mTimeFrame)
				{
				case GoalTimeFrame.Week:
					// Seven days inclusive: a window ending on the 10th starts on the 4th.
					return GraphEndDate.AddDays (-6);
				case GoalTimeFrame.Month:
					// AddMonths clamps to the last valid day, so a window ending March 31 starts
					// on February 28 (29 in a leap year).
					return GraphEndDate.AddMonths (-1);
				default:
					// Year and any other time frame fall through to one year back.
					return GraphEndDate.AddYears (-1);
				}
			}
		}

		public List<UserHistoryObj> SelectedEntries
		{
			// Both bounds are inclusive and compared by day, so entries logged at any hour of the
			// first or last day are shown.
			get { return mEntries.Where (e => e.EffectiveDate.Date >= GraphStartDate && e.EffectiveDate.Date <= GraphEndDate).ToList (); }
		}

		public UserHistoryObj SelectedEntry
		{
			// Returns null when the selected day has no entry; with the list sorted, the last
			// same-day entry wins.
			get { return mEntries.LastOrDefault (e => e.EffectiveDate.Date == mSelectedDate); }
		}

		public bool CanSelectNextEntry
		{
			// The user can step forward only until today.
			get { return mSelectedDate < DateTime.Today; }
		}

		public bool CanSelectPreviousEntry
		{
			// The user can step back only while the selected day is after the earliest logged day;
			// an empty log disables it.
			get { return mEntries.Count > 0 && mSelectedDate > mEntries[0].EffectiveDate.Date; }
		}

		/// <summary>
		/// The entry GoalsEntryActivity edits.
		/// </summary>
		public UserHistoryObj EditedEntry { get; private set; }

		public void ResolveLogEntries()
		{
			// This view model derives from ViewModelBase directly, so this busy flag is its own
			// and not the one the tabs share.
			if (IsBusy) { return; }
			SetBusy (true, "busy_getting_log_entries");
			mGoalsService.GetLogEntries (
				(entries) => Util.GetThreadDelegate ().RunOnMainThread (() => {
					SetBusy (false, string.Empty);
					// The server sends kg and cm, so the fresh list is marked metric before it is
					// converted to the user's units.
					mEntryUnits = UnitType.Metric;
					// A null result is treated as an empty log.
					mEntries = (entries ?? new List<UserHistoryObj> ()).OrderBy (e => e.EffectiveDate).ToList ();
					ConvertLogEntries (User.SharedUser.UnitType);
					OnPropertyChanged ("SelectedEntries");
					OnPropertyChanged ("SelectedDate");
				}),
				(statusCode, errorMsg) => Util.GetThreadDelegate ().RunOnMainThread (() => {
					SetBusy (false, string.Empty);
					// Retry runs the whole fetch again.
					mMainViewModel.ShowCancellableAlertPopup ("Error: " + errorMsg, "Failed to get your log from the server.  Please try again later.", "Retry", () => { ResolveLogEntries (); });
				}));
		}

		public void EditLogEntry(UserHistoryObj entry, bool isNew)
		{
			EditedEntry = entry;
			OnPerformedAction ("EditLogEntry", entry);
		}

		public void AddNewLogEntry()
		{
			// A new entry starts on the selected day with the user's current weight and waist,
			// each rounded to one decimal.
			EditLogEntry (new UserHistoryObj () {
				EffectiveDate = mSelectedDate,
				Weight = (float)Math.Round (User.SharedUser.Weight, 1),
				WaistAtBellyButton = (float)Math.Round (User.SharedUser.Waist, 1)
			}, true);
		}

		/// <summary>
		/// Saves the entry, given in the user's units, in kg and cm; it then replaces any entry of
		/// its day here.
		/// </summary>
		public void SetLogEntry(UserHistoryObj entry)
		{
			// Only non-metric users need conversion; 180 lb is sent as 180 × 0.453592 ≈ 81.65 kg.
			bool metric = User.SharedUser.UseMetric;
			var saved = new UserHistoryObj () {
				EffectiveDate = entry.EffectiveDate,
				Weight = metric ? entry.Weight : Units.PoundsToKG (entry.Weight),
				WaistAtBellyButton = metric ? entry.WaistAtBellyButton : Units.InchesToCM (entry.WaistAtBellyButton)
			};
			SetBusy (true, "busy_saving_log_entry");
			mGoalsService.SetLogEntry (saved,
				() => Util.GetThreadDelegate ().RunOnMainThread (() => {
					SetBusy (false, string.Empty);
					// The local list keeps the entry in the user's units, not the converted copy,
					// and removes every entry of that day first so each day has one entry.
					mEntries.RemoveAll (e => e.EffectiveDate.Date == entry.EffectiveDate.Date);
					mEntries.Add (entry);
					// Re-sorting keeps index 0 the earliest day, as CanSelectPreviousEntry needs.
					mEntries = mEntries.OrderBy (e => e.EffectiveDate).ToList ();
					OnPropertyChanged ("SelectedEntries");
					OnPropertyChanged ("SelectedDate");
					OnPerformedAction ("SetLogEntry", entry);
				}),
				(statusCode, errorMsg) => Util.GetThreadDelegate ().RunOnMainThread (() => {
					SetBusy (false, string.Empty);
					// Retry resubmits the same entry in the user's units, so it is converted
					// again.
					mMainViewModel.ShowCancellableAlertPopup ("Error: " + errorMsg, "Failed to save your log entry.  Please try again later.", "Retry", () => { SetLogEntry (entry); });
				}));
		}

		public void ChooseLibraryPicture()
		{
			OnPerformedAction ("ChooseLibraryPicture", null);
		}

		/// <summary>
		/// Converting 80 kg to English units gives 80 / 0.453592 ≈ 176.37, stored as 176.4. Every
		/// entry is rounded to one decimal even when no conversion is needed.
		/// </summary>
		public void ConvertLogEntries(UnitType newUnits)
		{
			bool toMetric = newUnits == UnitType.Metric;
			foreach (var entry in mEntries)
			{
				// Entries already in newUnits, as read back in kg and cm, are only rounded.
				if (newUnits != mEntryUnits)
				{
					entry.Weight = toMetric ? Units.PoundsToKG (entry.Weight) : Units.KGToPounds (entry.Weight);
					entry.WaistAtBellyButton = toMetric ? Units.InchesToCM (entry.WaistAtBellyButton) : Units.CMToInches (entry.WaistAtBellyButton);
				}
				entry.Weight = (float)Math.Round (entry.Weight, 1);
				entry.WaistAtBellyButton = (float)Math.Round (entry.WaistAtBellyButton, 1);
			}
			// Recording the new units means a second call with the same units only rounds and does
			// not convert twice.
			mEntryUnits = newUnits;
			OnPropertyChanged ("SelectedEntries");
		}

		public void Clear()
		{
			mEntries = new List<UserHistoryObj> ();
			EditedEntry = null;
			// Setting the date through the property raises SelectedEntries and SelectedDate for
			// the cleared list.
			SelectedDate = DateTime.Today;
		}
	}
}
