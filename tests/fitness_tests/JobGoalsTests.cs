/*
 * Tests the goals page, which logs weight and waist per day and graphs them. Users come from
 * JobSettingsTests.LogIn with seeded history entries, which the screen shows converted to pounds
 * and inches until the units are switched. Plotted reads the Y values of the graph's line series
 * so they can be compared after rounding. sToday is taken once so every date in a run refers to
 * the same day.
 */
using System;
using System.Linq;
using Android.App;
using fitness_core;
using OxyPlot.Series;
using OxyPlot.XamarinAndroid;
using Xunit;

namespace fitness_tests
{
	public class JobGoalsTests
	{
		private static readonly DateTime sToday = DateTime.Today;

		private static double[] Plotted()
		{
			// Single throws unless the model holds exactly one series, so only one measure may be
			// plotted at a time.
			return ((LineSeries)((PlotView)Device.Find ("graphView")).Model.Series.Single ()).Points.Select (p => p.Y).ToArray ();
		}

		[Fact]
		public void ALoggedEntryIsSavedOnTheServerAndPlotted()
		{
			using (Phone phone = JobSettingsTests.LogIn ("logged@example.com", false, new UserHistoryObj () { EffectiveDate = sToday.AddDays (-2), Weight = 80, WaistAtBellyButton = 90 }))
			{
				phone.Do ("page 3");
				// The seeded entry is two days old, so today still shows as not logged.
				Assert.Contains ("#goalsDateLabel \"You haven't logged for " + sToday.ToShortDateString () + "\"", phone.Until ("Log Entry"));
				Assert.Contains ("#dateText \"" + sToday.ToShortDateString () + "\"", phone.Tap ("goalsBtn"));
				phone.Type ("weightLog", "150");
				phone.Type ("waistLog", "32");
				phone.Tap ("saveButton");
				string screen = phone.Until ("#goalWeightLbl \"Weight: 150 Lbs.\"");
				Assert.Contains ("#goalWaistLbl \"Waist: 32 In.\"", screen);
				Assert.Contains ("#goalsBtn \"Edit\"", screen);
				// The seeded 80 kg shows as 176.4 Lbs. ahead of today's 150.
				Assert.Equal (new[] { 176.4, 150 }, Plotted ().Select (y => Math.Round (y, 1)));
				screen = phone.Tap ("monthBtn");
				Assert.Contains ("#graphWeightStartLbl \"176.4 Lbs.\"", screen);
				Assert.Contains ("#graphWeightEndLbl \"150 Lbs.\"", screen);
				Assert.Contains ("#graphWaistEndLbl \"32 In.\"", screen);
				// Editing the day replaces its entry; then metric.
				phone.Tap ("goalsBtn");
				phone.Type ("weightLog", "175");
				phone.Type ("waistLog", "34");
				phone.Tap ("saveButton");
				// Saving the same day again replaces its entry, so the end label moves to 175
				// instead of a point being added.
				phone.Until ("#graphWeightEndLbl \"175 Lbs.\"");
				JobSettingsTests.OpenSettings (phone);
				phone.Tap ("viewUnits");
				phone.Do ("pick 1");
				phone.Do ("back");
			}
			// Saved in kg and cm: the next start reads it back in the user's units, one point a day.
			using (Phone phone = Phone.Boot (0, false))
			{
				// Storage kept from the block above, so the app reaches the pager again without a
				// new login.
				phone.Until ("ViewPager #pager");
				phone.Do ("page 3");
				// The last saved 175 Lbs. and 34 In. come back as 79.4 kg and 86.4 cm.
				Assert.Contains ("#goalWaistLbl \"Waist: 86.4 cm\"", phone.Until ("#goalWeightLbl \"Weight: 79.4 kg\""));
				// Two points only: the seed and today's single, replaced entry.
				Assert.Equal (new[] { 80, 79.4 }, Plotted ().Select (y => Math.Round (y, 1)));
			}
		}

		[Fact]
		public void RangesTypesArrowsAndPicturesFollowTheCode()
		{
			using (Phone phone = JobSettingsTests.LogIn ("ranges@example.com", false,
				new UserHistoryObj () { EffectiveDate = sToday.AddDays (-2), Weight = 80, WaistAtBellyButton = 90 },
				new UserHistoryObj () { EffectiveDate = sToday.AddDays (-4), Weight = 82, WaistAtBellyButton = 92 },
				new UserHistoryObj () { EffectiveDate = sToday.AddDays (-40), Weight = 90, WaistAtBellyButton = 100 }))
			{
				phone.Do ("page 3");
				string screen = phone.Until ("#leftArrow");
				Assert.DoesNotContain ("#rightArrow", screen);
				// The default view holds the two recent entries, 82 and 80 kg shown as 180.8 and
				// 176.4; the 40-day-old entry lies outside it.
				Assert.Equal (new[] { 180.8, 176.4 }, Plotted ().Select (y => Math.Round (y, 1)));
				phone.Tap ("leftArrow");
				// Two taps back reach the day of the two-day-old entry, and a forward arrow is
				// then offered.
				screen = phone.Tap ("leftArrow");
				Assert.Contains ("#goalsDateLabel \"" + sToday.AddDays (-2).ToShortDateString () + "\"", screen);
				Assert.Contains ("#goalWeightLbl \"Weight: 176.4 Lbs.\"", screen);
				Assert.Contains ("#rightArrow", screen);
				Assert.Contains ("\"Past Month\"", phone.Tap ("monthBtn"));
				Assert.Equal (2, Plotted ().Length);
				screen = phone.Tap ("yearBtn");
				Assert.Contains ("#graphStartDateLbl \"" + sToday.AddYears (-1).ToString ("MMM yyyy") + "\"", screen);
				// The year view starts at the oldest entry, 90 kg shown as 198.4 Lbs.
				Assert.Contains ("#graphWeightStartLbl \"198.4 Lbs.\"", screen);
				Assert.Contains ("PlotView #graphView \"Waist\"", phone.Tap ("waistBtn"));
				// Waist plots all three entries oldest first: 100, 92 and 90 cm in inches.
				Assert.Equal (new[] { 39.4, 36.2, 35.4 }, Plotted ().Select (y => Math.Round (y, 1)));
				phone.Tap ("weekBtn");
				// Steps the week view back to the oldest entry's week, after which no left arrow
				// remains.
				for (int i = 2; i < 40; i++)
				{
					phone.Tap ("leftArrow");
					// Weeks with no entries too keep the maximum above the minimum.
					OxyPlot.Axes.Axis yAxis = ((PlotView)Device.Find ("graphView")).Model.Axes.Single (a => a.Position == OxyPlot.Axes.AxisPosition.Left);
					Assert.True (yAxis.Maximum > yAxis.Minimum);
				}
				screen = phone.Screen ();
				Assert.Contains ("#goalWaistLbl \"Waist: 39.4 In.\"", screen);
				Assert.DoesNotContain ("#leftArrow", screen);
				// The side picture button opens a chooser intent, seen in the text Printed gives
				// back.
				Assert.Contains ("[DEVICE] opens android.intent.action.CHOOSER", JobSettingsTests.Printed (() => phone.Tap ("sidePicBtn")));
			}
		}
	}
}
