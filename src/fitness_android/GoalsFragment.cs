/*
 * Shows the user's logged weight or waist values as an OxyPlot line graph with a summary panel
 * below it, driven by a GoalsViewModel taken from the ServiceContainer. Radio buttons change the
 * view model's time frame or data type and rebuild the axes, while footer buttons step the
 * selected date or add or edit an entry. Between OnStart and OnStop the fragment follows the view
 * model's events, redrawing the series (RefreshTopUI), the axes (SetUpAxes) or the summary panel
 * (RefreshBottomUI) depending on what changed. OnCreateView must run before any of these, since
 * they read the view, plot model, plot data and picture buttons it sets up.
 */
using System;
using System.ComponentModel;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using OxyPlot;
using fitness_core;

using OxyPlot.XamarinAndroid;

using Android.Support.V4.App;

using OxyPlot.Series;
using OxyPlot.Axes;

namespace fitness_android
{
	public class GoalsFragment : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// sTitles, sMinValues and sRangePadding are all indexed by
		/// (int)mViewModel.SelectedDataType, so their element order must match the GoalDataType
		/// values.
		/// </summary>
		private static string[] sTitles = new string[] {"Weight", "Waist"};
		/// <summary>
		/// Lowest value the y axis may start at for each data type, so sparse low readings cannot
		/// pull the axis below it.
		/// </summary>
		private static int[] sMinValues = new int[] {40, 10};
		/// <summary>
		/// Margin, in the data's own units, that SetUpAxes adds below the smallest value and uses
		/// to widen the range.
		/// </summary>
		private static int[] sRangePadding = new int[] {5, 2};

		private static string[] sAngles = new string[]{ "front", "side", "back" };

		GoalsViewModel mViewModel;

		View mMainView;

		PlotView mGraphView;
		PlotModel mGraphModel;
		GraphEntries mPlotData;

		Button mBackPic;
		ImageButton mFrontPic;
		Button mSidePic;

		/// <summary>
		/// Passed as the ExtraGridlines array of every y axis SetUpAxes builds.
		/// </summary>
		double[] mGridlines = new double[58];

		public GoalsFragment()
		{

		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			// The view model is resolved here because OnCreateView, which runs after OnCreate,
			// reads SelectedDataType from it straight away.
			mViewModel = ServiceContainer.Resolve<GoalsViewModel>();

			base.OnCreate(savedInstanceState);
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		public override void OnStart()
		{
			base.OnStart();

			// Subscribing here and unsubscribing in OnStop keeps the pairs balanced, so a stopped
			// fragment gets no updates and restarts never add duplicate handlers.
			mViewModel.PropertyChanged += OnPropertyChanged;
			mViewModel.IsBusyChanged += OnIsBusyChanged;
			mViewModel.PerformedAction += OnPerformedAction;
		}

		public override void OnStop()
		{
			base.OnStop();
			mViewModel.PropertyChanged -= OnPropertyChanged;
			mViewModel.IsBusyChanged -= OnIsBusyChanged;
			mViewModel.PerformedAction -= OnPerformedAction;
		}

		public override void OnResume()
		{
			base.OnResume();

			// Entries are reloaded before the refreshes below read SelectedEntries. OnStart has
			// already subscribed, so any PropertyChanged this raises is also handled.
			mViewModel.ResolveLogEntries();

			RefreshTopUI();
			RefreshBottomUI();

			// Setting the axes will cause the plot to render itself again
			SetUpAxes();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// attachToRoot is false because the fragment manager adds the returned view to the
			// container itself.
			mMainView = inflater.Inflate(Resource.Layout.goalsfragment, container, false);

			SetUpTimeButtons();
			SetUpTypeButtons();

			mGraphModel = new PlotModel()
			{ 
				Title = sTitles[(int)mViewModel.SelectedDataType],
			};

			mPlotData = new GraphEntries();

			// The Android resource color is copied channel by channel into an OxyColor, because
			// OxyPlot takes its own color type.
			Color background = this.Activity.Resources.GetColor(Resource.Color.FitnessCarbonDark);
			mGraphModel.Background = OxyColor.FromArgb(background.A, background.R, background.G, background.B);

			mGraphView = mMainView.FindViewById<PlotView>(Resource.Id.graphView);
			mGraphView.Model = mGraphModel;

			mGraphModel.TitleFontSize = FitnessActivity.DPtoPX(10);
			mGraphModel.PlotAreaBorderThickness = new OxyThickness(FitnessActivity.DPtoPX(1));

			#region Setup Footer

			Button goalsBtn = mMainView.FindViewById<Button>(Resource.Id.goalsBtn);
			// Edits the selected entry when there is one and starts a new entry otherwise; the
			// button's label is switched to match in RefreshBottomUI.
			goalsBtn.Click += (object sender, EventArgs e) =>
			{
				if (mViewModel.SelectedEntry != null)
				{
					mViewModel.EditLogEntry(mViewModel.SelectedEntry, false);
				}
				else
				{
					mViewModel.AddNewLogEntry();
				}
			};

			Button prevBtn = mMainView.FindViewById<Button>(Resource.Id.leftArrow);
			prevBtn.Click += (object sender, EventArgs e) =>
			{
				// Moves the selected date back one day; the bottom panel is refreshed through
				// OnPropertyChanged when the view model reports "SelectedDate".
				mViewModel.SelectedDate = mViewModel.SelectedDate.AddDays(-1);
			};

			Button nextBtn = mMainView.FindViewById<Button>(Resource.Id.rightArrow);
			nextBtn.Click += (object sender, EventArgs e) =>
			{
				mViewModel.SelectedDate = mViewModel.SelectedDate.AddDays(1);
			};
			#endregion

			// Kept in fields so RefreshBottomUI can wire their clicks and OnActivityResult can put
			// the chosen image on the front button, the one ImageButton.
			mBackPic = mMainView.FindViewById<Button>(Resource.Id.backPicBtn);
			mFrontPic = mMainView.FindViewById<ImageButton>(Resource.Id.frontPicBtn);
			mSidePic = mMainView.FindViewById<Button>(Resource.Id.sidePicBtn);

			return mMainView;
		}

		/// <summary>
		/// Set up the radio group for choosing Week/Month/Year time frame
		/// </summary>
		private void SetUpTimeButtons()
		{
			RadioButton weekBtn = mMainView.FindViewById<RadioButton>(Resource.Id.weekBtn);
			// SetUpAxes is called directly because OnPropertyChanged reacts to "TimeFrame" only by
			// refreshing the bottom panel, not the axes.
			weekBtn.Click += (object sender, EventArgs e) =>
			{
				mViewModel.TimeFrame = GoalTimeFrame.Week;
				SetUpAxes();
			};

			RadioButton monthBtn = mMainView.FindViewById<RadioButton>(Resource.Id.monthBtn);
			monthBtn.Click += (object sender, EventArgs e) =>
			{
				mViewModel.TimeFrame = GoalTimeFrame.Month;
				SetUpAxes();
			};

			RadioButton yearBtn = mMainView.FindViewById<RadioButton>(Resource.Id.yearBtn);
			yearBtn.Click += (object sender, EventArgs e) =>
			{
				mViewModel.TimeFrame = GoalTimeFrame.Year;
				SetUpAxes();
			};
		}

		private void SetUpTypeButtons()
		{
			RadioButton weightBtn = mMainView.FindViewById<RadioButton>(Resource.Id.weightBtn);
			weightBtn.Click += (object sender, EventArgs e) =>
			{
				// OnPropertyChanged also calls SetUpAxes when the view model reports
				// "SelectedDataType", so the axes may be rebuilt twice per click.
				mViewModel.SelectedDataType = GoalDataType.Weight;
				SetUpAxes();
			};

			RadioButton waistBtn = mMainView.FindViewById<RadioButton>(Resource.Id.waistBtn);
			waistBtn.Click += (object sender, EventArgs e) =>
			{
				mViewModel.SelectedDataType = GoalDataType.Waist;
				SetUpAxes();
			};
		}

		/// <summary>
		/// Setup the x and y axes on the graph based off the selected time frame (week/month/year)
		/// </summary>
		private void SetUpAxes()
		{
			// Both axes are cleared and recreated on every call, so repeated calls replace the
			// axes instead of stacking them.
			mGraphModel.Axes.Clear();

			DateTimeAxis xAxis = new DateTimeAxis();
			xAxis.Position = AxisPosition.Bottom;
			xAxis.IsPanEnabled = false;
			xAxis.FontSize = FitnessActivity.DPtoPX(7);

			switch (mViewModel.TimeFrame)
			{
				case GoalTimeFrame.Week:
				{
					// A week view pads one day on each side so the first and last days' points and
					// labels sit inside the plot, with one tick per day labeled by abbreviated
					// weekday name.
					xAxis.Minimum = DateTimeAxis.ToDouble(mViewModel.GraphStartDate.AddDays(-1));
					xAxis.Maximum = DateTimeAxis.ToDouble(mViewModel.GraphEndDate.AddDays(1));

					xAxis.MajorStep = 1;
					xAxis.MinorStep = 1;

					xAxis.IntervalType = DateTimeIntervalType.Days;
					xAxis.MinorIntervalType = DateTimeIntervalType.Days;

					xAxis.StringFormat = "ddd";

					break;
				}
				case GoalTimeFrame.Month:
				{
					// Month and year views span exactly GraphStartDate to GraphEndDate, with ticks
					// per month or per year.
					xAxis.Minimum = DateTimeAxis.ToDouble(mViewModel.GraphStartDate);
					xAxis.Maximum = DateTimeAxis.ToDouble(mViewModel.GraphEndDate);

					xAxis.IntervalType = DateTimeIntervalType.Months;
					xAxis.MinorIntervalType = DateTimeIntervalType.Months;

					xAxis.StringFormat = "MMM";

					break;
				}
				case GoalTimeFrame.Year:
				{
					xAxis.Minimum = DateTimeAxis.ToDouble(mViewModel.GraphStartDate);
					xAxis.Maximum = DateTimeAxis.ToDouble(mViewModel.GraphEndDate);

					xAxis.IntervalType = DateTimeIntervalType.Years;
					xAxis.MinorIntervalType = DateTimeIntervalType.Years;

					xAxis.StringFormat = "yyyy";

					break;
				}
			}

			mGraphModel.Axes.Add(xAxis);

			LinearAxis yAxis = new LinearAxis();
			yAxis.Position = AxisPosition.Left;
			yAxis.IsPanEnabled = false;
			yAxis.FontSize = FitnessActivity.DPtoPX(7);

			// 4000 and 0 are starting sentinels for the min/max search. When there are no entries,
			// start comes from sMinValues and the range is just the padding, so the maximum stays
			// above the minimum.
			float min = 4000;
			float max = 0;

			// Finds the lowest and highest reading of the selected type, waist or weight, among
			// the entries being graphed.
			foreach(UserHistoryObj log in mViewModel.SelectedEntries)
			{
				float value = mViewModel.SelectedDataType == GoalDataType.Waist ? log.WaistAtBellyButton : log.Weight;
				min = Math.Min(min, value);
				max = Math.Max(max, value);
			}

			int padding = sRangePadding[(int)mViewModel.SelectedDataType];
			// Example for weight entries from 70 to 80: padding 5, start = max(40, 65) = 65, range
			// = max(80 - 65, 0) + 10 = 25, end = 90. With entries from 30 to 35 the start is held
			// at 40 and the axis runs 40 to 50.
			int start = Math.Max(sMinValues[(int)mViewModel.SelectedDataType], (int)min - padding);
			int range = Math.Max((int)max - start, 0) + 2 * padding;
			int end = start + range;

			mGraphModel.Title = sTitles[(int)mViewModel.SelectedDataType];
			yAxis.Maximum = end;
			yAxis.Minimum = start;

			yAxis.ExtraGridlines = mGridlines;
			yAxis.ExtraGridlineColor = OxyColors.LightSlateGray;

			mGraphModel.Axes.Add(yAxis);

			// false redraws with the new axes without reprocessing series data; RefreshTopUI
			// passes true after replacing the series.
			mGraphView.InvalidatePlot(false);
		}

		void RefreshBottomUI() 
		{
			string waistUnits, weightUnits;
			// English units label waist in inches and weight in pounds; any other unit type uses
			// centimeters and kilograms.
			if (User.SharedUser.UnitType == UnitType.English)
			{
				waistUnits = " In.";
				weightUnits = " Lbs.";
			}
			else
			{
				waistUnits = " cm";
				weightUnits = " kg";
			}

			TextView dateLabel = mMainView.FindViewById<TextView>(Resource.Id.goalsDateLabel);
			LinearLayout dataLayout = mMainView.FindViewById<LinearLayout>(Resource.Id.dataLayout);
			LinearLayout graphDataLayout = mMainView.FindViewById<LinearLayout>(Resource.Id.graphDataLayout);
			Button prevBtn = mMainView.FindViewById<Button>(Resource.Id.leftArrow);
			Button nextBtn = mMainView.FindViewById<Button>(Resource.Id.rightArrow);
			Button goalsBtn = mMainView.FindViewById<Button>(Resource.Id.goalsBtn);

			// Gone, unlike Invisible, also removes an arrow's space from the layout when there is
			// no neighboring entry.
			bool canSelectNext = mViewModel.CanSelectNextEntry;
			bool canSelectPrev = mViewModel.CanSelectPreviousEntry;

			if (canSelectNext)
			{
				nextBtn.Visibility = ViewStates.Visible;
			}
			else
			{
				nextBtn.Visibility = ViewStates.Gone;
			}

			if (canSelectPrev)
			{
				prevBtn.Visibility = ViewStates.Visible;
			}
			else
			{
				prevBtn.Visibility = ViewStates.Gone;
			}

			// Three layouts: a selected entry in week view shows its values; month or year views
			// with entries show a start-to-end summary; anything else, including a week with no
			// selected entry or month or year views with no entries, shows the not-logged
			// placeholder.
			if (mViewModel.SelectedEntry != null && mViewModel.TimeFrame == GoalTimeFrame.Week)
			{
				dataLayout.Visibility = ViewStates.Visible;
				graphDataLayout.Visibility = ViewStates.Gone;

				dateLabel.Text = mViewModel.SelectedEntry.EffectiveDate.ToShortDateString();
				dateLabel.TextSize = 22;

				dataLayout.FindViewById<TextView>(Resource.Id.goalWeightLbl).Text = "Weight: " + mViewModel.SelectedEntry.Weight + weightUnits;
				dataLayout.FindViewById<TextView>(Resource.Id.goalWaistLbl).Text = "Waist: " + mViewModel.SelectedEntry.WaistAtBellyButton + waistUnits;

				goalsBtn.Text = "Edit";

				// Removing before adding leaves exactly one OnPictureClicked subscription per
				// button, however many times this method runs.
				mBackPic.Click -= OnPictureClicked;
				mBackPic.Click += OnPictureClicked;
				mFrontPic.Click -= OnPictureClicked;
				mFrontPic.Click += OnPictureClicked;
				mSidePic.Click -= OnPictureClicked;
				mSidePic.Click += OnPictureClicked;
			}
			else if (mViewModel.SelectedEntries != null && mViewModel.SelectedEntries.Count > 0 && mViewModel.TimeFrame != GoalTimeFrame.Week)
			{
				dataLayout.Visibility = ViewStates.Gone;
				graphDataLayout.Visibility = ViewStates.Visible;

				// The arrows step one day at a time, so they are hidden in the month and year
				// summaries even if the view model allows a next or previous entry.
				nextBtn.Visibility = ViewStates.Gone;
				prevBtn.Visibility = ViewStates.Gone;

				if (mViewModel.TimeFrame == GoalTimeFrame.Month)
				{
					dateLabel.Text = "Past Month";
					graphDataLayout.FindViewById<TextView>(Resource.Id.graphStartDateLbl).Text = mViewModel.GraphStartDate.ToString("MMM d");
					graphDataLayout.FindViewById<TextView>(Resource.Id.graphEndDateLbl).Text = mViewModel.GraphEndDate.ToString("MMM d");
				}
				else
				{
					dateLabel.Text = "Past Year";
					graphDataLayout.FindViewById<TextView>(Resource.Id.graphStartDateLbl).Text = mViewModel.GraphStartDate.ToString("MMM yyyy");
					graphDataLayout.FindViewById<TextView>(Resource.Id.graphEndDateLbl).Text = mViewModel.GraphEndDate.ToString("MMM yyyy");
				}

				dateLabel.TextSize = 18;
				// The first and last list elements are treated as the period's start and end, so
				// the comparison follows the order of SelectedEntries.
				int lastEntryIndex = mViewModel.SelectedEntries.Count - 1;
				float weightStart = mViewModel.SelectedEntries[0].Weight;
				float weightEnd = mViewModel.SelectedEntries[lastEntryIndex].Weight;
				float waistStart = mViewModel.SelectedEntries[0].WaistAtBellyButton;
				float waistEnd = mViewModel.SelectedEntries[lastEntryIndex].WaistAtBellyButton;

				graphDataLayout.FindViewById<TextView>(Resource.Id.graphWaistStartLbl).Text = waistStart + waistUnits;
				graphDataLayout.FindViewById<TextView>(Resource.Id.graphWeightStartLbl).Text = weightStart + weightUnits;

				graphDataLayout.FindViewById<TextView>(Resource.Id.graphWaistEndLbl).Text = waistEnd + waistUnits; 
                // The end value turns red when it is above the start and green when it is equal or
                // lower, e.g. weight 80 to 78 is green.
                graphDataLayout.FindViewById<TextView>(Resource.Id.graphWaistEndLbl).SetTextColor(waistEnd > waistStart ? Color.Red : Color.Green);
				graphDataLayout.FindViewById<TextView>(Resource.Id.graphWeightEndLbl).Text = weightEnd + weightUnits; 
                graphDataLayout.FindViewById<TextView>(Resource.Id.graphWeightEndLbl).SetTextColor(weightEnd > weightStart ? Color.Red : Color.Green);
				
			}
			else
			{
				dataLayout.Visibility = ViewStates.Visible;
				graphDataLayout.Visibility = ViewStates.Gone;

				dateLabel.Text = "You haven't logged for " + mViewModel.SelectedDate.ToShortDateString();
				dateLabel.TextSize = 16;

				dataLayout.FindViewById<TextView>(Resource.Id.goalWeightLbl).Text = "Weight: N/A";
				dataLayout.FindViewById<TextView>(Resource.Id.goalWaistLbl).Text = "Waist: N/A";

				goalsBtn.Text = "Log Entry";

				mBackPic.Click -= OnPictureClicked;
				mBackPic.Click += OnPictureClicked;
				mFrontPic.Click -= OnPictureClicked;
				mFrontPic.Click += OnPictureClicked;
				mSidePic.Click -= OnPictureClicked;
				mSidePic.Click += OnPictureClicked;
			}
		}

		void OnPictureClicked(object sender, EventArgs e)
		{
			// The picker opens only when the view model then raises PerformedAction with
			// "ChooseLibraryPicture", which OnPerformedAction routes to ChoosePicture.
			mViewModel.ChooseLibraryPicture();
		}

		void RefreshTopUI()
		{
			// Nothing is drawn while the view model has no entry list; an empty list instead shows
			// the no-logs layout and an empty series.
			if (mViewModel.SelectedEntries != null)
			{
				LinearLayout noLogsLayout = mMainView.FindViewById<LinearLayout>(Resource.Id.goalsNoLogsFoundLayout);
				noLogsLayout.Visibility = mViewModel.SelectedEntries.Count == 0 ? ViewStates.Visible : ViewStates.Gone;

				Console.WriteLine("Found " + mViewModel.SelectedEntries.Count + " entries!");
				// The series is rebuilt from the current entries, clipped to the graph's date
				// window and data type, before it is styled below.
				mPlotData.AddEntries(
					mViewModel.SelectedEntries, 
					mViewModel.GraphStartDate, 
					mViewModel.GraphEndDate,
					mViewModel.SelectedDataType);

				// Clearing first keeps mPlotData.mSeries from being added to the model a second
				// time on later refreshes.
				mGraphModel.Series.Clear();

				mPlotData.mSeries.Color = OxyColors.Black;

				switch (mViewModel.TimeFrame)
				{
					// Week view draws circle markers and labels each point with its y value in
					// white; month keeps the markers without labels; year draws a bare line.
					case GoalTimeFrame.Week:
				{
					mPlotData.mSeries.MarkerType = MarkerType.Circle;
					mPlotData.mSeries.MarkerFill = OxyColors.Blue;
					mPlotData.mSeries.MarkerStroke = OxyColors.Black;
					mPlotData.mSeries.MarkerSize = FitnessActivity.DPtoPX(1);
					mPlotData.mSeries.MarkerStrokeThickness = FitnessActivity.DPtoPX(1);
					mPlotData.mSeries.LabelFormatString = "{1}";
					mPlotData.mSeries.TextColor = OxyColors.White;
					mPlotData.mSeries.FontSize = FitnessActivity.DPtoPX(7);

					break;
				}

					case GoalTimeFrame.Month:
				{
					mPlotData.mSeries.MarkerType = MarkerType.Circle;
					mPlotData.mSeries.MarkerFill = OxyColors.Blue;
					mPlotData.mSeries.MarkerStroke = OxyColors.Black;
					mPlotData.mSeries.MarkerSize = FitnessActivity.DPtoPX(1);
					mPlotData.mSeries.MarkerStrokeThickness = FitnessActivity.DPtoPX(1);
					mPlotData.mSeries.LabelFormatString = "";

					break;
				}

					case GoalTimeFrame.Year:
				{
					mPlotData.mSeries.MarkerType = MarkerType.None;
					mPlotData.mSeries.LabelFormatString = "";

					break;
				}
				}

				mGraphModel.Series.Add(mPlotData.mSeries);
				// true makes OxyPlot reprocess the series data, which the new points require.
				mGraphView.InvalidatePlot(true);
			}
		}

		void OnPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			// Changes to entries or data type redraw the series and recompute the y range; changes
			// to date or time frame only redraw the summary panel.
			if (e.PropertyName == "SelectedEntries" || e.PropertyName == "SelectedDataType")
			{
				RefreshTopUI();
				SetUpAxes();
			}

			if (e.PropertyName == "SelectedDate" || e.PropertyName == "TimeFrame")
			{
				if (e.PropertyName == "SelectedDate")
				{
					Console.WriteLine("Selected date: " + mViewModel.SelectedDate.ToShortDateString());
				}
				RefreshBottomUI();
			}
		}

		#region Event Handlers

		private void OnIsBusyChanged(object sender, BusyChangedEventArgs e)
		{
			if (mViewModel.IsBusy)
			{
				// While busy, an overlay naming the current task covers this fragment's view; it
				// is removed when IsBusy turns false.
				ActivityFactory.ShowLoadingOverlayOnView(this.View, e.TaskName, true);
			}
			else
			{
				ActivityFactory.HideLoadingOverlayOnView(View);
			}
		}

		private void OnPerformedAction(object sender, PerformedActionEventArgs e)
		{
			// Only "EditLogEntry", "SetLogEntry" and "ChooseLibraryPicture" do anything here; the
			// other listed names and any unlisted name are ignored.
			switch (e.ActionName)
			{
				case "EditLogEntry":
				{
					Intent intent = new Intent(this.Activity, typeof(GoalsEntryActivity));
					StartActivity(intent);
									
					break;
				}

				case "SetLogEntry":
				{
					// After an entry is saved, the axes are rebuilt for the new value range and
					// the series data is reprocessed.
					SetUpAxes();
					mGraphView.InvalidatePlot(true);

					break;
				}

				case "PromptChoosePicture":
				{
					break;
				}

				case "ChooseLibraryPicture":
				{
					ChoosePicture();
					break;
				}

				case "TakePicture":
				{
					break;
				}

				case "ShowImageDetail":
				{
					break;
				}
			}
		}

		#endregion

		private void ShowImageDetail()
		{

		}

		private void TakePicture()
		{
			
		}

		private void ChooseImagePrompt()
		{
		}

		private void ChoosePicture()
		{
			// Asks any app that can return content of an image MIME type, through a system
			// chooser, with request code 0.
			Intent intent = new Intent();
			intent.SetType("image/*");
			intent.SetAction(Intent.ActionGetContent);
			StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), 0);
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// A result other than Result.Ok, such as a cancel, leaves the picture unchanged.
			if (resultCode == (int)Result.Ok)
			{
				Console.WriteLine("Grrr...");
				// data.Data is the content URI of the picked image, shown on the front picture
				// button.
				mFrontPic.SetImageURI(data.Data);
			}
		}
	}
}
