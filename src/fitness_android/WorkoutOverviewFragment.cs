/*
 * A list fragment shows the current workout as sections of movements. Above the list sits a header
 * with the day or fit-test label, the time remaining, start and reset buttons and a progress
 * meter, plus an asset-download overlay. OnStart subscribes to WorkoutTabViewModel events, and
 * OnStop unsubscribes them and clears the ListAdapter. OnResume asks the view model to resolve the
 * workout when online and logged in. When the view model reports a new Workout, the header, meter
 * and list adapter are rebuilt and asset downloads restart. FilesDownloaded changes only update
 * the overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Hardware.Display;

using fitness_core;
using fitness_core.Datacontracts;

using Android.Runtime;
using Android.Views.Animations;

namespace fitness_android
{
	public class WorkoutOverviewFragment : Android.Support.V4.App.ListFragment
	{
		/// <summary>
		/// Stays null until OnCreateOptionsMenu runs, which is why OnIsValidChanged checks it.
		/// </summary>
		private IMenuItem mStartWorkoutMenuItem;
		private WorkoutTabViewModel mViewModel;
		private View mView;
		private View mHeaderView;
		
		public WorkoutOverviewFragment()
		{
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			mViewModel = ServiceContainer.Resolve<WorkoutTabViewModel>();
			// Without this flag, OnCreateOptionsMenu is never called for this fragment.
			HasOptionsMenu = true;
		}
		
		public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.StartWorkout, menu);
			mStartWorkoutMenuItem = menu.FindItem(Resource.Id.menu_workout_start);
			mStartWorkoutMenuItem.SetVisible(mViewModel.IsValid);
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId)
			{
			case Resource.Id.menu_workout_start:
				{
					mViewModel.StartWorkout ();
					return true;
				}
			}
			return base.OnOptionsItemSelected(item);
		}
		
		public override void OnResume()
		{
			base.OnResume();
			if (mViewModel.IsOnline && User.SharedUser.IsLoggedIn)
			{
				// The animation plays only when no adapter is set, meaning the first show or any
				// return after OnStop cleared it.
				bool showAnimation = ListAdapter == null;
				mViewModel.ResolveWorkout(showAnimation);
			}

			mViewModel.SetBusy (true, mViewModel.BusyMessage);
		}

		public override void OnStop()
		{
			base.OnStop();
			mViewModel.PropertyChanged -= OnPropertyChanged;
			mViewModel.IsBusyChanged -= OnIsBusyChanged;
			mViewModel.IsValidChanged -= OnIsValidChanged;
			mViewModel.PerformedAction -= OnPerformedAction;
			// Clearing the adapter here is what makes the next OnResume request the animation.
			ListAdapter = null;
		}
		
		public override void OnStart()
		{
			base.OnStart();
			mViewModel.PropertyChanged += OnPropertyChanged;
			mViewModel.IsBusyChanged += OnIsBusyChanged;
			mViewModel.IsValidChanged += OnIsValidChanged;
			mViewModel.PerformedAction += OnPerformedAction;
			mViewModel.IsOnline = true;

			if (mHeaderView != null)
			{
				// The header stays hidden until a Workout property change with a non-null workout
				// shows it again.
				mHeaderView.Visibility = ViewStates.Invisible;
			}
			// A validity change while stopped went unseen (the log-in's fetch can end before the hub starts).
			OnIsValidChanged (this, EventArgs.Empty);
		}

		/// <summary>
		/// Collapses the progress baseline to zero width and rewrites the remaining-time text after
		/// the view model reports a reset.
		/// </summary>
		private void ResetWorkoutDay()
		{
			var meterBaseline = Activity.FindViewById<LinearLayout> (Resource.Id.WorkoutMeterBaseline);

			var lp = meterBaseline.LayoutParameters;
			lp.Width = 0;
			meterBaseline.LayoutParameters = lp;

			// figure out how much time is left in this workout
			var remainingTime = 0;
			// Sums the adjusted movements (with rests, as the index counts them) from the current
			// index onward, treating a negative index as 0. Each movement is divided by 100
			// separately, so 4550 cs plus 4550 cs gives 45 + 45 = 90 s, not 91.
			var movements = mViewModel.Workout.GetAdjustedWorkout ().movements;
			for (var ii = Math.Max (0, User.SharedUser.IndexInCurrentWorkout); ii < movements.Count; ii++)
			{
				remainingTime += movements [ii].intervalActiveTimeInCentiseconds / 100;
			}
			
			var remainingTimeText = mHeaderView.FindViewById<TextView>(Resource.Id.WorkoutTabWorkoutRemainingTime);
			// The localized text is a format string that receives the formatted seconds.
			remainingTimeText.Text = string.Format(Localization.Lookup("workout_time_remaining"), Util.GetFormattedTime(remainingTime));

		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			mView = inflater.Inflate (Resource.Layout.WorkoutOverview, container, false);
			mView.FindViewById<TextView> (Resource.Id.WorkoutOverviewTitle).Text = Localization.Lookup ("trainer_workout_overview");
			// Inflated without a parent here and attached to the ListView in OnActivityCreated.
			mHeaderView = View.Inflate (Activity.BaseContext, Resource.Layout.WorkoutTabHeader, null);

			var overlayLayout = mView.FindViewById (Resource.Id.WorkoutDownloadingOverlay);
			overlayLayout.Visibility = ViewStates.Invisible;
			// When the view is recreated during an asset download, the overlay and its progress
			// text are restored at once.
			if (mViewModel.IsBusy && mViewModel.BusyMessage == "busy_loading_assets")
			{
				overlayLayout.Visibility = ViewStates.Visible;
				var downloadingProgressText = mView.FindViewById<TextView> (Resource.Id.WorkoutDownloadingText);
				downloadingProgressText.Text = mViewModel.CurrentDownloadText;
			}

			var upgradeButton = mView.FindViewById<Button> (Resource.Id.WorkoutTabUpgradeButton);
			upgradeButton.Click += (sender, e) =>
			{
				ActivityFactory.ShowIAP (Activity);
			};

			return mView;
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
			// Attached before OnStart subscribes to the events that assign the ListAdapter.
			ListView.AddHeaderView (mHeaderView);

			var resetButton = mHeaderView.FindViewById (Resource.Id.WorkoutTabResetWorkoutHeaderButton) as Button;
			resetButton.Text = Localization.Lookup ("workout_reset_day");
			resetButton.Click += (sender, e) =>
			{
				mViewModel.ResetWorkoutProgress ();
			};
			// Hidden until a non-null Workout arrives in OnPropertyChanged.
			resetButton.Visibility = ViewStates.Invisible;

			// Only this button's label is set; the click handler goes to the overview start button
			// below.
			mHeaderView.FindViewById<Button> (Resource.Id.WorkoutTabStartWorkoutButton).Text = Localization.Lookup ("workout_start_workout");

			var startButton = mHeaderView.FindViewById (Resource.Id.WorkoutTabStartWorkoutOverviewButton) as Button;
			startButton.Text = Localization.Lookup ("workout_start_workout");
			startButton.Click += (sender, e) =>
			{
				mViewModel.StartWorkout ();
			};
			// Made visible and enabled by OnIsValidChanged when the view model is valid.
			startButton.Visibility = ViewStates.Invisible;
		}

		private void OnPerformedAction (object sender, PerformedActionEventArgs e)
		{
			// Action names are compared as strings, and any other action is ignored.
			if (e.ActionName == "StartWorkout")
			{
				ActivityFactory.ShowWorkout (Activity);
			}
			else if (e.ActionName == "ResetWorkout")
			{
				ResetWorkoutDay ();
			}
		}
		
		private void OnPropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Workout")
			{
				WorkoutOverviewObj workout;
				if(mViewModel.Workout != null)
				{
					mHeaderView.Visibility = ViewStates.Visible;

					mHeaderView.FindViewById<Button> (Resource.Id.WorkoutTabResetWorkoutHeaderButton).Visibility = ViewStates.Visible;

					var dayText = mHeaderView.FindViewById<TextView> (Resource.Id.WorkoutTabWorkoutNumber);
					if (mViewModel.Workout.IsFitTest)
					{
						dayText.Text = Localization.Lookup ("fittest");
						dayText.Visibility = ViewStates.Visible;
					}
					else
					{
						dayText.Text = Localization.Lookup ("day") + " " + mViewModel.Workout.workoutNumberDisplay;
						dayText.Visibility = ViewStates.Visible;
					}

					// The list is built from the workout as it is, while the meter uses the
					// adjusted workout, whose movement count matches the index used for progress.
					workout = mViewModel.Workout.GetOverview (false);
					var adjusted = mViewModel.Workout.GetAdjustedWorkout ().GetOverview (true);

					var workoutTime = 0;
					var movements = mViewModel.Workout.GetAdjustedWorkout ().movements;
					// Same remaining-time sum as in ResetWorkoutDay.
					for (var ii = System.Math.Max (0, User.SharedUser.IndexInCurrentWorkout); ii < movements.Count; ii++)
					{
						workoutTime += movements [ii].intervalActiveTimeInCentiseconds / 100;
					}

					var remainingTimeText = mHeaderView.FindViewById<TextView> (Resource.Id.WorkoutTabWorkoutRemainingTime);
					remainingTimeText.Text = string.Format (Localization.Lookup ("workout_time_remaining"), Util.GetFormattedTime (workoutTime));
					remainingTimeText.Visibility = ViewStates.Visible;
					SetUpMeter (adjusted);

					// Pending downloads are cancelled first, so only the new workout's assets are
					// fetched.
					mViewModel.CancelAssetDownloads ();
					mViewModel.DownloadWorkoutAssets (mViewModel.Workout);

				}
				else
				{
					// A null workout leaves the header untouched and feeds a default overview
					// object to the list.
					workout = new WorkoutOverviewObj();
				}
				
				// When the fragment is detached, Activity is null and no adapter is built.
				if(Activity != null)
				{
					var adapter = new SeparatedListAdapter(Activity);
					// Section titles come from the localization key for the section name, with
					// "_fittest" appended for fit tests, e.g. "<section>_fittest".
					var fitTestSuffix = workout.IsFitTest ? "_fittest" : string.Empty;
					foreach(var section in workout.Circuits)
					{
						adapter.AddSection(Localization.Lookup(section.WorkoutSection.ToString() + fitTestSuffix), 
						                   new WorkoutOverviewAdapter(section.MovementNameCounts, section.MovementDescriptions, section.Repetitions, Activity));
					}
					
					ListAdapter = adapter;
				}
			}
			else if (e.PropertyName == "FilesDownloaded")
			{
				var downloadingProgressText = mView.FindViewById <TextView> (Resource.Id.WorkoutDownloadingText);
				downloadingProgressText.Text = mViewModel.CurrentDownloadText;
				
				var overlayLayout = mView.FindViewById(Resource.Id.WorkoutDownloadingOverlay);
				// The overlay hides once the downloaded count reaches the total; at 3 of 5 files
				// it stays visible.
				overlayLayout.Visibility = mViewModel.FilesDownloaded >= mViewModel.TotalFilesToDownload ? ViewStates.Invisible : ViewStates.Visible;
			}
		}
		
		private void OnIsBusyChanged (object sender, BusyChangedEventArgs e)
		{
			// During asset loading, only the download text is refreshed and the generic overlay is
			// left alone; this check comes before IsBusy.
			if(mViewModel.BusyMessage == "busy_loading_assets")
			{
				var downloadingProgressText = mView.FindViewById <TextView> (Resource.Id.WorkoutDownloadingText);
				downloadingProgressText.Text = mViewModel.CurrentDownloadText;
			}
			else if (mViewModel.IsBusy)
			{
				ActivityFactory.ShowLoadingOverlayOnView (this.View, e.TaskName, true);
			}
			else
			{
				ActivityFactory.HideLoadingOverlayOnView (this.View);
			}
		}
		
		/// <summary>
		/// Called as an event handler and directly from OnStart. The menu item and header may not
		/// exist yet, hence the null checks.
		/// </summary>
		public void OnIsValidChanged(object sender, EventArgs e)
		{
			if (mStartWorkoutMenuItem != null)
			{
				mStartWorkoutMenuItem.SetVisible (mViewModel.IsValid);
			}

			if (mHeaderView != null)
			{
				var startButton = mHeaderView.FindViewById<Button> (Resource.Id.WorkoutTabStartWorkoutOverviewButton);
				if (startButton != null)
				{
					var isValid = mViewModel.IsValid;
					startButton.Visibility = !isValid ? ViewStates.Invisible : ViewStates.Visible;
					startButton.Enabled = isValid;
				}
			}
		}

		/// <summary>
		/// Builds one translucent coloured bar per circuit, sized by its share of the adjusted
		/// movements across the screen width minus 60 dp. With 20 movements, a 5-movement circuit
		/// and 1000 px, that bar is 250 px wide.
		/// </summary>
		private void SetUpMeter(WorkoutOverviewObj workout)
		{
			var meterLayout = Activity.FindViewById<LinearLayout>(Resource.Id.WorkoutMeterLayout);
			meterLayout.RemoveAllViews();

			var totalAdjustedMovements = mViewModel.Workout.GetAdjustedWorkout().movements.Count;
			var startPosition = 0;
			var displayMetrics = this.Resources.DisplayMetrics;
			var totalLength = displayMetrics.WidthPixels - FitnessActivity.DPtoPX(60);
            var totalMoves = 0;

			foreach(var circuit in workout.Circuits)
			{
                var partSize = circuit.Movements.Count;
							
				var initialPosition = (float)startPosition / totalAdjustedMovements * totalLength;
				// Partial widths are truncated to int when set, so the bars can fall a few pixels
				// short of totalLength.
				var partWidth = (float)partSize / totalAdjustedMovements * totalLength;
                totalMoves += partSize;
		
				var meterPart = new TextView(Activity);
				meterPart.SetWidth((int)partWidth);
				meterPart.SetHeight(FitnessActivity.DPtoPX(100));
				meterPart.GetOffsetForPosition((int)initialPosition, 0);
				// The colour is looked up by the circuit's section in WorkoutMeter.sSectionColors.
				meterPart.SetBackgroundColor(WorkoutMeter.sSectionColors[circuit.WorkoutSection]);
				meterPart.Alpha = 0.3f;
				
				meterLayout.AddView(meterPart);
				
				startPosition += circuit.Movements.Count;
			}

			var meterBaseline = Activity.FindViewById<LinearLayout> (Resource.Id.WorkoutMeterBaseline);
			meterBaseline.RemoveAllViews();
			
			meterBaseline.Alpha = 1.0f;

            // Adding one counts the current movement: with index 4 of 20 the baseline covers 0.25
            // of the meter, and with index -1 it covers none.
            var percentComplete = ((float)User.SharedUser.IndexInCurrentWorkout + 1) / totalAdjustedMovements;

            // Measure(0, 0) passes an unspecified spec, so the measured width is the sum of the
            // bar widths rather than the screen width.
            meterLayout.Measure(0, 0);
            var measureWidth = meterLayout.MeasuredWidth;

            var sizeToSet = percentComplete * measureWidth;

            var lp = meterBaseline.LayoutParameters;
            lp.Width = (int)sizeToSet;
            meterBaseline.LayoutParameters = lp;
		}
		
		/// <summary>
		/// GetView indexes the descriptions by the same position as the name and count tuples, so
		/// the description list must be at least as long.
		/// </summary>
		private class WorkoutOverviewAdapter : BaseAdapter<string>
		{
			private int mRepetitions;
			private Activity mContext;
			private List<string> mMovementDescriptions = new List<string>();
			private List < Tuple <string, int>> mNameCounts = new List < Tuple <string, int>> ();
			
			public WorkoutOverviewAdapter(List < Tuple <string, int>> nameCounts, List<string> movementDescriptions, int repetitions, Activity context)
			{
				mMovementDescriptions = movementDescriptions;
				mRepetitions = repetitions;
				mNameCounts = nameCounts;
				mContext = context;
			}
			
			public override long GetItemId (int position)
			{
				return position;
			}
			
			public override string this[int position]
			{
				get { return mNameCounts[position].Item1; }
			}
			
			public override int Count
			{
				get { return mNameCounts.Count; }
			}
			
			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				// Recycled cells are reused, and every text field is overwritten below.
				var cell = convertView ?? mContext.LayoutInflater.Inflate(Resource.Layout.WorkoutOverviewCell, null);
                var count = mNameCounts[position].Item2;
				cell.FindViewById <TextView> (Resource.Id.OverviewCellTitle).Text = mNameCounts[position].Item1;
				cell.FindViewById <TextView> (Resource.Id.OverviewCellDetail).Text = mMovementDescriptions [position];
				// Counts of 0 or 1 read " Set", so 1 gives "1 Set" and 3 gives "3 Sets".
				cell.FindViewById <TextView>(Resource.Id.OverviewCellReps).Text = count + (count <= 1 ? " Set" : " Sets");
				return cell;
			}
		}
	}
}
