/*
 * Drives the workout tab and the workout controller against canned server answers. AnswerWorkouts
 * serves the fit test, one program for both program paths and an empty success for posted
 * workouts; the tests check which request each state of the user leads to, when a workout may
 * start, how asset downloads count and stop, and how a finished fit test is posted and followed by
 * a generated program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using fitness_core;
using fitness_core.Datacontracts;
using Newtonsoft.Json;
using Xunit;

namespace fitness_tests
{
	[Collection ("core")]
	public class CoreWorkoutTests
	{
		private static object AnswerWorkouts(string path)
		{
			if (path == "/fittest/getfittestforuser/42") { return Core.FitTest (); }
			if (path == "/program/generateprogram/42" || path == "/program/getprogramforuser/42") { return Core.Program (); }
			if (path == "/workout/postworkoutdto") { return string.Empty; }
			// Every other path gets null, which the test platform turns into 404.
			return null;
		}

		[Fact]
		public void ResolveWorkoutChoosesFitTestThenGeneratesThenFetchesTheProgram()
		{
			var user = Core.Reset ();
			Core.Server = AnswerWorkouts;
			var vm = ServiceContainer.Resolve<WorkoutTabViewModel> ();
			var homeTasks = new List<string> ();
			ServiceContainer.Resolve<HomeTabViewModel> ().IsBusyChanged += (s, e) => homeTasks.Add (e.TaskName);

			vm.ResolveWorkout (true);
			Core.Until (() => vm.Workout != null);
			// With the fit test not done, only the fit test is fetched and kept on the user as the
			// same object; the home tab's busy event fires twice with the task name, once set and
			// once cleared.
			Assert.Equal (new[] { "GET /fittest/getfittestforuser/42" }, Core.TakeRequests ());
			Assert.True (vm.Workout.IsFitTest);
			Assert.Same (vm.Workout, user.FitTest);
			Assert.Equal (new[] { "busy_getting_program", "busy_getting_program" }, homeTasks);

			user.CompletedFitTest = true;
			user.NeedsProgramUpdate = true;
			vm.ResolveWorkout (false);
			Core.Until (() => !vm.Workout.IsFitTest);
			// After the fit test, NeedsProgramUpdate leads to generating a program rather than
			// fetching one and is then cleared; nextWorkoutNumber 2 picks Day 2, and the program's
			// id and next day are copied.
			Assert.Equal (new[] { "GET /program/generateprogram/42" }, Core.TakeRequests ());
			Assert.Equal ("Day 2", vm.Workout.workoutName);
			Assert.Equal (2, vm.NextDay);
			Assert.Equal (DateTime.Today.AddDays (1), vm.NextWorkout);
			Assert.Equal (7, user.ProgramId);
			Assert.False (user.NeedsProgramUpdate);

			user.CurrentWorkouts.Clear ();
			vm.ResolveWorkout (false);
			Core.Until (() => user.CurrentWorkouts.Count > 0);
			// With no current workouts and no update needed, the program is fetched instead.
			Assert.Equal (new[] { "GET /program/getprogramforuser/42" }, Core.TakeRequests ());
			Assert.False (vm.IsBusy);
		}

		[Fact]
		public void OnlyTheFitTestStartsUnsubscribed()
		{
			var user = Core.Reset ();
			Core.Server = AnswerWorkouts;
			var vm = ServiceContainer.Resolve<WorkoutTabViewModel> ();
			var actions = new List<string> ();
			vm.PerformedAction += (s, e) => actions.Add (e.ActionName);
			// No workout yet means not valid.
			Assert.False (vm.IsValid);

			vm.ResolveWorkout (true);
			Core.Until (() => vm.Workout != null);
			Assert.True (vm.IsValid);

			user.CompletedFitTest = true;
			vm.ResolveWorkout (true);
			Core.Until (() => !vm.Workout.IsFitTest);
			// A program workout is invalid until the user is subscribed, and starting it then does
			// nothing and raises no action.
			Assert.False (vm.IsValid);
			vm.StartWorkout ();
			Assert.Null (user.CurrentWorkout);

			vm.UpdateSubscribedStatus (true);
			Assert.True (vm.IsValid);
			vm.StartWorkout ();
			Assert.Equal ("Day 2", user.CurrentWorkout.workoutName);
			user.IndexInCurrentWorkout = 3;
			vm.ResetWorkoutProgress ();
			Assert.Null (user.CurrentWorkout);
			// Resetting progress clears the current workout and sets the index to -1.
			Assert.Equal (-1, user.IndexInCurrentWorkout);
			Assert.Equal (new[] { "StartWorkout", "ResetWorkout" }, actions);

			vm.Clear ();
			Assert.Null (vm.Workout);
			Assert.False (vm.IsValid);
		}

		[Fact]
		public void AssetDownloadsSkipMissingFilesAndStopOnErrors()
		{
			Core.Reset ();
			Core.Server = path => path == "/videos/exercises/Squat.mp4" ? "video" : path == "/sounds/exercises/Pushup.ogg" ? (object)HttpStatusCode.InternalServerError : null;
			var vm = ServiceContainer.Resolve<WorkoutTabViewModel> ();
			var counts = new List<int> ();
			string busy = null;
			// The busy message as the downloads start: they may all be done before the call returns.
			vm.PropertyChanged += (s, e) => { if (e.PropertyName == "FilesDownloaded") { busy = busy ?? vm.BusyMessage; counts.Add (vm.FilesDownloaded); } };

			vm.DownloadWorkoutAssets (Core.Workout ("Day 1", 1, Core.Move ("Squat_Eval", 1), Core.Move ("Rest", 2)));
			Assert.Equal ("busy_loading_assets", busy);
			Core.Until (() => !vm.IsBusy);
			// This workout needs four files; the 404 ones are skipped yet counted, so the count
			// runs to 4 and is raised once more at the end.
			Assert.Equal (new[] { 0, 1, 2, 3, 4, 4 }, counts);
			Assert.Equal ("4 of 4", vm.CurrentDownloadText);
			Assert.Equal ("video", File.ReadAllText (Path.Combine (Core.StorageDir, "Squat.mp4")));

			counts.Clear ();
			vm.DownloadWorkoutAssets (Core.Workout ("Day 2", 2, Core.Move ("Pushup", 1), Core.Move ("Burpee", 2)));
			Core.Until (() => !vm.IsBusy);
			Assert.Equal (new[] { 0, 1, 1 }, counts);
			Assert.True (vm.FilesDownloaded >= vm.TotalFilesToDownload);
			Assert.Single (Core.Alerts);
			// The 500 on the Pushup sound stops the run after one file with one alert, so Burpee's
			// files are never requested, and the count still ends at or past the total.
			Assert.DoesNotContain (Core.TakeRequests (), r => r.Contains ("Burpee"));

			// A dropped connection, or a file that can't be written, stops the downloads with an error too.
			Core.Server = path => { throw new IOException ("connection reset"); };
			vm.DownloadWorkoutAssets (Core.Workout ("Day 3", 3, Core.Move ("Lunge", 1)));
			Core.Until (() => Core.Alerts.Count == 2);
			Core.Server = path => "video";
			// A folder at the asset's path makes writing the file fail.
			Directory.CreateDirectory (Path.Combine (Core.StorageDir, "Plank.mp4"));
			vm.DownloadWorkoutAssets (Core.Workout ("Day 4", 4, Core.Move ("Plank", 1)));
			Core.Until (() => Core.Alerts.Count == 3);
			string cut = Path.Combine (Core.StorageDir, "Cut.mp4");
			Assert.ThrowsAny<Exception> (() => new CutContent ().ReadAsFileAsync (cut, true).GetAwaiter ().GetResult ());
			// A body cut after one byte makes the read throw and leaves no file at the path.
			Assert.False (File.Exists (cut));
		}

		/// <summary>
		/// A body whose connection drops after its first byte.
		/// </summary>
		private class CutContent : HttpContent
		{
			protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
			{
				await stream.WriteAsync (new byte[] { 1 }, 0, 1);
				throw new IOException ("connection reset");
			}

			protected override bool TryComputeLength(out long length) { length = -1; return false; }
		}

		[Fact]
		public void FitTestRunsThroughTheControllerAndThenGeneratesTheProgram()
		{
			var user = Core.Reset ();
			Core.Server = AnswerWorkouts;
			var fitTest = Core.FitTest ();
			fitTest.IsFitTest = true;
			user.FitTest = fitTest;
			user.StartWorkout (fitTest);
			var views = new JobWorkoutPlayerTests.Views () { Time = 0 };
			// The controller runs the adjusted fit test, which begins with the warmup rest, hence
			// the log opening with a rest.
			var controller = new WorkoutController (fitTest.GetAdjustedWorkout (), views);

			controller.BuildViews ();
			controller.MovementTimerFinished ();
			controller.MovementTimerFinished ();
			// Four reps rated HARD bring up the alert offering the squat's regression by its
			// localized name.
			controller.MovementDataEntered (new UserMovementObj () { positionInWorkout = 1, reps = 4, difficulty = (int)UserMovementObj.DifficultyRating.HARD });
			// After views.Alert the log shows two Back steps and movement 1 again, so the squat is
			// redone and the second entry replaces the first: the post has 10 reps.
			views.Alert ();
			controller.MovementTimerFinished ();
			controller.MovementTimerFinished ();
			controller.MovementDataEntered (new UserMovementObj () { positionInWorkout = 1, reps = 10, difficulty = (int)UserMovementObj.DifficultyRating.MAYBE });
			controller.MovementTimerFinished ();
			// TakePulse asks for a pulse entry, and the last data entry submits the workout with a
			// busy message set and then cleared.
			controller.MovementDataEntered (new UserMovementObj () { positionInWorkout = 2, totalBeats = 120, difficulty = (int)UserMovementObj.DifficultyRating.MAYBE });

			Core.Until (() => ServiceContainer.Resolve<WorkoutTabViewModel> ().Workout != null);
			Assert.Equal (new[] { "Rest 1", "Movement 1", "DataEntry 1", "Alert Whoah! That may have been a little too hard.  Let's try Knee Squat instead.", "Back", "Back", "Movement 1", "DataEntry 1", "Movement 2", "Pulse 2", "Busy busy_submitting_workout", "Busy ", "Submitted" }, views.Log);
			var requests = Core.TakeRequests ();
			// The workout is posted before the program is generated; TakePulse posts 0 reps with
			// its 120 beats.
			Assert.Equal ("GET /program/generateprogram/42", requests[1]);
			var posted = JsonConvert.DeserializeObject<UserWorkoutObj> (requests[0].Substring ("POST /workout/postworkoutdto ".Length));
			Assert.Equal ("FitTest", posted.workoutName);
			Assert.Equal (new[] { 10, 0 }, posted.movements.Select (m => m.reps));
			Assert.Equal (120, posted.movements[1].totalBeats);
			Assert.True (user.CompletedFitTest);
			Assert.Null (user.CurrentWorkout);
			Assert.Equal ("Day 2", ServiceContainer.Resolve<WorkoutTabViewModel> ().Workout.workoutName);
		}

		[Fact]
		public void DeveloperPassWorkoutPostsEveryMovementAsDone()
		{
			var user = Core.Reset ();
			Core.Server = AnswerWorkouts;
			var fitTest = Core.FitTest ();
			user.FitTest = fitTest;
			var main = ServiceContainer.Resolve<MainViewModel> ();

			// A developer pass posts every movement without playing it, each with difficulty 2 and
			// 180 beats, then opens the home tab's achievements.
			ServiceContainer.Resolve<DeveloperViewModel> ().PassWorkout (fitTest);
			Core.Until (() => main.Tab == "home");
			Assert.Equal ("achievements", main.SubURI);
			Assert.True (user.CompletedFitTest);
			// Only the post is sent here; no program request follows.
			var request = Core.TakeRequests ().Single ();
			var posted = JsonConvert.DeserializeObject<UserWorkoutObj> (request.Substring ("POST /workout/postworkoutdto ".Length));
			Assert.Equal (new[] { 1, 2 }, posted.movements.Select (m => m.positionInWorkout));
			Assert.All (posted.movements, m => Assert.Equal (2, m.difficulty));
			Assert.All (posted.movements, m => Assert.Equal (180, m.totalBeats));

			// The server can change once requests were sent.
			try
			{
				// Switching to the staging server after requests were sent must still change the
				// client's base address.
				ServiceContainer.Resolve<DeveloperViewModel> ().ActiveServerURL = FitnessRestClient.AppHarborStagingURL;
				Assert.Equal ("staging-server.example", FitnessRestClient.SharedClient.BaseAddress.Host);
			}
			finally
			{
				// Restores the default server so later tests use it.
				FitnessRestClient.ActiveServerURL = FitnessRestClient.AppHarborServerURL;
			}
		}
	}
}
