/*
 * Checks core rules that need no real server: body measurements stored in metric and shown in the
 * chosen units, the exercise regression chain, how a workout is padded with rests and grouped into
 * circuits, e-mail and time formats, view-model validity and busy events, and per-request cookies.
 * Each test starts from Core.Reset's fresh user, services and view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using fitness_core;
using fitness_core.Datacontracts;
using Xunit;

namespace fitness_tests
{
	[Collection ("core")]
	public class CoreRulesTests
	{
		[Fact]
		public void UserKeepsMetricAndShowsTheChosenUnits()
		{
			var user = Core.Reset ();
			user.UnitType = UnitType.English;
			user.Weight = 160;
			user.Height = 70.5f;
			user.Waist = 34;
			// Values are stored in metric whatever UnitType is: 160 lb × 0.4536 ≈ 72.57 kg and
			// 70.5 in × 2.54 = 179.07 cm.
			Assert.Equal (72.57, user.WeightInKG, 2);
			Assert.Equal (179.07, user.HeightInCM, 2);
			Assert.Equal ("160 Lbs.", user.WeightDisplayValue);
			Assert.Equal ("5 feet, 10.5 Inches", user.HeightDisplayValue);
			Assert.Equal ("34 Inches", user.WaistDisplayValue);

			// Switching units changes only the display strings, rounded to one decimal: waist 34
			// in × 2.54 = 86.36, shown as 86.4 CM.
			user.UnitType = UnitType.Metric;
			Assert.Equal ("72.6 KG", user.WeightDisplayValue);
			Assert.Equal ("179.1 CM", user.HeightDisplayValue);
			Assert.Equal ("86.4 CM", user.WaistDisplayValue);
			user.BodyFat = 18.6f;
			user.RMR = 1800.4f;
			// Body fat and RMR are shown as whole numbers: 18.6 rounds to 19 and 1800.4 to 1800.
			Assert.Equal ("19%", user.BodyFatDisplayValue);
			Assert.Equal ("1800 Cal.", user.RMRDisplayValue);
			Assert.Equal (160, Units.KGToPounds (user.WeightInKG), 3);
		}

		[Fact]
		public void FailedAndBeatenExercisesFollowTheRegressionChain()
		{
			var user = Core.Reset ();
			var pushup = new ExerciseObj () { exerciseName = "Pushup" };
			var knee = new ExerciseObj () { exerciseName = "KneePushup", progression = pushup };
			var wall = new ExerciseObj () { exerciseName = "WallPushup", progression = knee };
			pushup.regression = knee;
			knee.regression = wall;

			Assert.Null (user.GetExerciseRegression ("Pushup"));
			user.FailedExercise (pushup);
			user.FailedExercise (knee);
			// Each failure steps one link down from the failed exercise, and looking up the top
			// name Pushup gives the current step, here two links down.
			Assert.Same (wall, user.GetExerciseRegression ("Pushup"));
			user.BeatExercise (wall);
			// Beating the current step moves one link back up, and any name in the chain finds
			// that same current step.
			Assert.Same (knee, user.GetExerciseRegression ("Pushup"));
			Assert.Same (knee, user.GetExerciseRegression ("WallPushup"));
		}

		[Fact]
		public void AdjustedWorkoutOverviewAndQueue()
		{
			var user = Core.Reset ();
			user.MinimumRest = 10;
			user.MinimumWarmupRest = 5;
			var workout = Core.Workout ("Day 1", 1,
				Core.Move ("Roll", 1, WorkoutSectionType.Mobility),
				Core.Move ("Squat_Eval", 2, regression: new ExerciseObj () { exerciseName = "KneeSquat" }, progression: new ExerciseObj () { exerciseName = "JumpSquat" }),
				Core.Move ("Rest", 3, centiseconds: 0),
				Core.Move ("Pushup", 4),
				Core.Move ("TakePulse", 5),
				Core.Move ("Burpee", 6, WorkoutSectionType.FatLoss));

			var adjusted = workout.GetAdjustedWorkout ();
			// Expected padding: a warmup rest at position -1 before the first move, a rest at each
			// section change (Mobility to GPP, GPP to FatLoss), the existing Rest kept, and no
			// rest between Pushup and TakePulse inside GPP.
			Assert.Equal (new[] { "Rest", "Roll", "Rest", "Squat_Eval", "Rest", "Pushup", "TakePulse", "Rest", "Burpee" }, adjusted.movements.Select (m => m.exercise.exerciseName));
			// Rests are in centiseconds: the warmup rest is 5 s = 500, and every other rest, the
			// 0-cs one included, is raised to 10 s = 1000.
			Assert.Equal (new[] { 500, 1000, 1000, 1000 }, adjusted.movements.Where (m => m.IsRest).Select (m => m.intervalActiveTimeInCentiseconds));
			Assert.Equal (-1, adjusted.movements[0].positionInWorkout);

			var overview = workout.GetOverview ();
			Assert.Equal ("Mobility GPP FatLoss", string.Join (" ", overview.Circuits.Select (c => c.WorkoutSection)));
			// Without rests the GPP circuit holds Squat_Eval, Pushup and TakePulse, and
			// StartMovement counts moves with the rest left out, so Burpee starts at 4, not 5.
			Assert.Equal (new[] { 1, 3, 1 }, overview.Circuits.Select (c => c.Movements.Count));
			Assert.Equal (new[] { 0, 1, 4 }, overview.Circuits.Select (c => c.StartMovement));
			var withRests = adjusted.GetOverview (true);
			Assert.Equal (new[] { 3, 5, 1 }, withRests.Circuits.Select (c => c.Movements.Count));
			Assert.Equal (WorkoutSectionType.GPP, withRests.GetCircuitForMovementIndex (3).WorkoutSection);

			var queue = workout.GetExerciseQueue ();
			// The queue strips the _Eval suffix and keeps the one Rest, then appends regression
			// and progression names in an order the test does not fix, hence the sort.
			Assert.Equal (new[] { "Roll", "Squat", "Rest", "Pushup", "TakePulse", "Burpee" }, queue.Take (6));
			Assert.Equal (new[] { "JumpSquat", "KneeSquat" }, queue.Skip (6).OrderBy (n => n));
		}

		[Fact]
		public void EmailsAndTimes()
		{
			Assert.True (Util.IsValidEmail ("first.last@example.com"));
			Assert.False (Util.IsValidEmail ("first..last@example.com"));
			Assert.False (Util.IsValidEmail ("first@example"));
			Assert.False (Util.IsValidEmail (string.Empty));
			Assert.Equal ("02:05", Util.GetFormattedTime (125));
			// Minutes are not wrapped into hours: 6000 s is 100 minutes.
			Assert.Equal ("100:00", Util.GetFormattedTime (6000));
		}

		[Fact]
		public void ValidityFlipsOnceAndBusyClearingNamesTheEndedTask()
		{
			Core.Reset ();
			var login = ServiceContainer.Resolve<LoginViewModel> ();
			int flips = 0;
			login.IsValidChanged += (s, e) => flips++;
			login.Email = "not an email";
			login.Password = "secret";
			Assert.False (login.IsValid);
			login.Email = "me@example.com";
			login.Password = "secret2";
			Assert.True (login.IsValid);
			Assert.Equal (2, flips);

			var main = ServiceContainer.Resolve<MainViewModel> ();
			var tasks = new List<string> ();
			main.IsBusyChanged += (s, e) => tasks.Add (main.IsBusy + ":" + e.TaskName);
			main.SetBusy (true, string.Empty);
			main.SetBusy (true, "busy_logging_in");
			main.SetBusy (true, main.BusyMessage);
			main.SetBusy (false, string.Empty);
			// Busy with an empty message counts as not busy; a repeated message raises again;
			// clearing passes the ended task's name and leaves BusyMessage empty.
			Assert.Equal (new[] { "False:", "True:busy_logging_in", "True:busy_logging_in", "False:busy_logging_in" }, tasks);
			Assert.Equal (string.Empty, main.BusyMessage);

			var home = ServiceContainer.Resolve<HomeTabViewModel> ();
			var homeTasks = new List<string> ();
			home.IsBusyChanged += (s, e) => homeTasks.Add (home.IsBusy + ":" + e.TaskName);
			ServiceContainer.Resolve<WaterTabViewModel> ().SetBusy (true, "busy_x");
			Assert.True (home.IsBusy);
			// The water tab's busy state shows on the home tab but not on MainViewModel, and
			// GetAchievements while busy sends no request.
			Assert.False (main.IsBusy);
			home.GetAchievements ();
			ServiceContainer.Resolve<WaterTabViewModel> ().SetBusy (false, string.Empty);
			Assert.Equal (new[] { "True:busy_x", "False:busy_x" }, homeTasks);
			Assert.Empty (Core.TakeRequests ());
		}

		[Fact]
		public void ARequestSentWhileAnotherWaitsCarriesOnlyItsOwnCookie()
		{
			Core.Reset ();
			var held = new ManualResetEventSlim ();
			Core.Server = path => { if (path == "/held") { held.Wait (10000); } return string.Empty; };
			bool done = false;
			Task.Run (() => FitnessRestClient.Get ("/held", r => { }, e => { }, ".ASPXAUTH=a"));
			// The first request blocks inside Server until held is set; waiting for its cookie to
			// be logged makes sure it is in flight before the second starts.
			Core.Until (() => Core.Cookies.Count == 1);
			FitnessRestClient.Get ("/open", r => done = true, e => done = true);
			Core.Until (() => done);
			held.Set ();
			// The second request carries no Cookie header even though the user's AuthToken is set,
			// so a cookie passed to one Get stays with that request.
			Assert.Equal (new[] { ".ASPXAUTH=a", null }, Core.Cookies);
		}
	}
}
