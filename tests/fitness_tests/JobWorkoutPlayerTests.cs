/*
 * Tests the workout player. Two tests drive WorkoutController directly over a workout built with
 * Core's helpers and a scripted server, using Views, a delegate that records every view, back,
 * alert and busy change in its Log. The other two play whole workouts on the emulated phone
 * against the server. Progress lives on User.SharedUser, so a new controller over the same workout
 * resumes where the last one closed. The phone tests also capture console output to check the
 * videos and sound cues the device reports, and the "core" collection keeps these tests from
 * running in parallel with the interview tests that share the same state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using fitness_core;
using fitness_core.Datacontracts;
using Newtonsoft.Json;
using ModernHttpClient;
using Xunit;

namespace fitness_tests
{
	[Collection ("core")]
	public class JobWorkoutPlayerTests
	{
		/// <summary>
		/// Ratings as the ints UserMovementObj.difficulty holds; MAYBE serves as a plain done,
		/// after which the player moves on without an alert.
		/// </summary>
		private const int cEasy = (int)UserMovementObj.DifficultyRating.EASY, cDone = (int)UserMovementObj.DifficultyRating.MAYBE, cHard = (int)UserMovementObj.DifficultyRating.HARD;

		/// <summary>
		/// A minimal exercise with no tips; its reps and easy-rep time set the adjusted targets,
		/// for example 8 reps × 300 cs gives 2400 cs of active time.
		/// </summary>
		private static ExerciseObj Exercise(string name, int reps, int centiseconds)
		{
			return new ExerciseObj () { exerciseName = name, exerciseNameLocalized = name, InitialReps = reps, TimeToCompleteEasyRepInCentiseconds = centiseconds, exerciseTips = new List<string> () };
		}

		/// <summary>
		/// Sets the rating on the user's movement at the given position, counted from 1, and hands
		/// it to the controller as if entered on the data screen.
		/// </summary>
		private static void Enter(WorkoutController controller, int position, int difficulty)
		{
			var movement = User.SharedUser.GetUserMovementByPosition (position);
			movement.difficulty = difficulty;
			controller.MovementDataEntered (movement);
		}

		[Fact]
		public void HardRegressesAndEasyProgressesAProgramDayToTheNewExercisesRepsThenRetriesTheSubmission()
		{
			var user = Core.Reset ();
			var workout = Core.Workout ("Day 1", 1, Core.Move ("Pushup", 1, regression: Exercise ("KneePushup", 8, 300)), Core.Move ("Squat", 2, progression: Exercise ("JumpSquat", 12, 250)));
			user.StartWorkout (workout);
			// The controller plays the adjusted copy; the checks below read the changed targets
			// from it.
			var adjusted = workout.GetAdjustedWorkout ();
			var views = new Views ();
			var controller = new WorkoutController (adjusted, views);

			controller.BuildViews ();
			// From the first rest, each timer end moves on: first to the movement, then to its
			// data entry.
			controller.MovementTimerFinished ();
			controller.MovementTimerFinished ();
			Enter (controller, 1, cHard);
			Assert.Equal ("KneePushup", user.GetExerciseRegression ("Pushup").exerciseName);
			// The regression's 8 reps and 8 × 300 = 2400 cs replace the pushup's targets.
			Assert.Equal (new[] { 8, 2400 }, new[] { adjusted.movements[1].targetReps, adjusted.movements[1].intervalActiveTimeInCentiseconds });
			Assert.Equal (8, user.GetUserMovementByPosition (1).reps);
			// Running the alert's action steps back twice to the movement; logged numbers are
			// video indices, 1 for the first movement and 3 for the second, while CurrentMovement
			// counts from 0.
			views.Alert ();
			Assert.Equal (new[] { 0, 1 }, new[] { controller.CurrentMovement, controller.VideoIndex });
			controller.MovementTimerFinished ();
			controller.MovementTimerFinished ();
			Enter (controller, 1, cDone);
			controller.MovementTimerFinished ();
			controller.MovementTimerFinished ();
			Enter (controller, 2, cEasy);
			// The same lookup returns the progression after an easy rating.
			Assert.Equal ("JumpSquat", user.GetExerciseRegression ("Squat").exerciseName);
			views.Alert ();
			controller.MovementTimerFinished ();
			controller.MovementTimerFinished ();
			// Every request now fails with 500, so the submission after the last entry raises an
			// alert.
			Core.Server = path => HttpStatusCode.InternalServerError;
			Enter (controller, 2, cDone);
			Core.Until (() => Core.Alerts.Count > 0);

			Assert.Equal (new[] { "Rest 1", "Movement 1", "DataEntry 1",
				"Alert Whoah! That may have been a little too hard.  Let's try KneePushup instead.", "Back", "Back", "Movement 1", "DataEntry 1",
				"Rest 3", "Movement 3", "DataEntry 3",
				"Alert Whoah! That may have been a little too easy.  Let's try JumpSquat instead.", "Back", "Back", "Movement 3", "DataEntry 3",
				"Busy busy_submitting_workout", "Busy " }, views.Log);
			// The failure alert offers Retry, and the workout stays current so it can be sent
			// again.
			Assert.Equal ("Retry", Core.Alerts[0].PositiveButtonText);
			Assert.NotNull (user.CurrentWorkout);
			// Clears the recorded requests, so the first one taken below is the retried post.
			Core.TakeRequests ();
			// The server now answers only the workout post.
			Core.Server = path => path == "/workout/postworkoutdto" ? string.Empty : null;
			Core.Alerts[0].PositiveAction ();
			Core.Until (() => Core.Alerts.Count == 2);
			Assert.Equal ("Submitted", views.Log.Last ());
			// Each recorded request is the method, the path and a space, then the JSON body.
			var posted = JsonConvert.DeserializeObject<UserWorkoutObj> (Core.TakeRequests ()[0].Substring ("POST /workout/postworkoutdto ".Length));
			// The posted reps are the new exercises' 8 and 12, not the originals'.
			Assert.Equal (new[] { 8, 12 }, posted.movements.Select (m => m.reps));
			Assert.True (user.NeedsProgramUpdate);
			// A successful submission ends the workout and flags the program for an update.
			Assert.Null (user.CurrentWorkout);
		}

		[Fact]
		public void SkipBackAndAClosedWorkoutResumingAtItsLastRest()
		{
			var user = Core.Reset ();
			// Mobility arm circles, a pushup, a 60-second rest (6000 cs) and a squat, at positions
			// 1 to 4.
			var workout = Core.Workout ("Day 1", 1, Core.Move ("ArmCircles", 1, WorkoutSectionType.Mobility), Core.Move ("Pushup", 2), Core.Move ("Rest", 3, centiseconds: 6000), Core.Move ("Squat", 4));
			user.StartWorkout (workout);
			var adjusted = workout.GetAdjustedWorkout ();
			var views = new Views ();
			var controller = new WorkoutController (adjusted, views);

			controller.BuildViews ();
			controller.OnForwardButtonClicked ();
			controller.OnForwardButtonClicked ();
			controller.OnForwardButtonClicked ();
			// Four forwards skip through; the mobility movement has no data entry, so they end on
			// the pushup's.
			controller.OnForwardButtonClicked ();
			controller.OnBackButtonClicked ();
			controller.OnBackButtonClicked ();
			Assert.Equal (new[] { 2, 3 }, new[] { controller.CurrentMovement, controller.VideoIndex });
			views.Time = 2;
			controller.OnBackButtonClicked ();
			// GetMovementTime returns views.Time; with 2 and then 1 the back and the forward add
			// nothing to the log, and from 10 on forward again reaches the pushup and its entry.
			views.Time = 1;
			controller.OnForwardButtonClicked ();
			views.Time = 10;
			controller.OnForwardButtonClicked ();
			controller.OnForwardButtonClicked ();
			Enter (controller, 2, cDone);
			// Entering the pushup's data moves the user's index to 4.
			Assert.Equal (4, user.IndexInCurrentWorkout);
			views.Time = 40;
			controller.OnForwardButtonClicked ();
			// Skipping the rest while 40 is reported stores 2000 cs, that is 6000 − 40 × 100.
			Assert.Equal (2000, user.GetUserMovementByPosition (3).intervalTimeInCentiseconds);
			// Closing logs Closed and leaves the workout on the user unsubmitted.
			controller.OnCloseButtonClicked ();
			Assert.Equal (new[] { "Rest 1", "Movement 1", "Rest 3", "Movement 3", "DataEntry 3", "Back", "Back",
				"Movement 3", "DataEntry 3", "Rest 5", "Movement 5", "Closed" }, views.Log);

			views = new Views ();
			controller = new WorkoutController (adjusted, views);
			controller.BuildViews ();
			// A new controller replays the views up to the rest where the last one closed and
			// plays on from there.
			Assert.Equal (new[] { "Rest 1", "Movement 1", "Rest 3", "Movement 3", "DataEntry 3", "Rest 5" }, views.Log);
			Assert.Equal (new[] { 4, 5 }, new[] { controller.CurrentMovement, controller.VideoIndex });
			Assert.True (controller.IsPlaying);
		}

		[Fact]
		public void AFitTestRunsOnThePhoneToItsSubmissionAndOpensTheAchievements()
		{
			TextWriter console = Console.Out;
			var printed = new StringWriter ();
			using (Phone phone = Phone.Boot ())
			{
				string server = OkHttpNetworkHandler.Hosts["server.example"];
				// Fitness level 0, no fit test taken and 28% body fat; the workout the tab then
				// offers is the fit test.
				var user = new UserObj () { email = "fit@example.com", genderString = "Female", characterClass = 2, fitnessLevel = 0, bodyFat = 28, equipmentOwned = new List<EquipmentObj> () };
				Task.Run (async () => {
					using (var http = new HttpClient ())
					{
						foreach (string post in new[] { "account/register", "account/login", "user/post" })
						{
							object body = post == "user/post" ? (object)user : new AccountObj () { Email = user.email, Password = "secret" };
							(await http.PostAsync ("http://" + server + "/" + post, new StringContent (JsonConvert.SerializeObject (body), Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode ();
						}
					}
				}).Wait ();
				var login = ServiceContainer.Resolve<LoginViewModel> ();
				login.Email = user.email;
				login.Password = "secret";
				// Logs in through the view model rather than the form.
				login.LogIn ();
				phone.Until ("== FitnessActivity");
				// A 5-second minimum rest is what the rest screen shows below.
				ServiceContainer.Resolve<SettingsViewModel> ().MinimumRest = "5";
				phone.Do ("page 1");
				phone.Until ("#WorkoutTabStartWorkoutOverviewButton");
				// Waits for the downloads to finish before starting.
				phone.Until (() => !phone.Screen ().Contains ("#WorkoutDownloadingOverlay"));
				TextWriter synced = TextWriter.Synchronized (printed);
				// Timer and network threads print too, so the console goes through a synchronized
				// writer.
				Console.SetOut (synced);
				// Read under the writer's lock, as timer and network threads print too.
				Func<string> read = () => { lock (synced) { return printed.ToString (); } };
				try
				{
					Assert.Contains ("TakePulse.mp4", phone.Tap ("WorkoutTabStartWorkoutOverviewButton"));
					Assert.Contains ("#Circuit \"Fit Test: Conditioning\"", phone.Do ("touch"));
					string screen = phone.Tap ("ForwardButton");
					Assert.Contains ("\"Gasping for air\"", screen);
					Assert.Contains ("\"A little winded\"", screen);
					screen = phone.Tap ("btn_workoutpulse_choice_2");
					Assert.Contains ("\"Rest for 5 Seconds\"", screen);
					Assert.Contains ("\"Knee Push-up Test, 8 reps, 60 sec\"", screen);
					Assert.Contains ("\"Keep a straight line from knees to head.\"", screen);
					Assert.Contains ("KneePushup.mp4", phone.Until ("#MovementTimerMinimalHUD \"01:00\"", 10));
					phone.Do ("touch");
					Assert.Contains ("#repsSecondsLabel \"reps\"", phone.Tap ("ForwardButton"));
					phone.Type ("repsEntry", "30");
					Assert.Contains ("Chair Squat Test", phone.Tap ("doneButton"));
					// Back on the paused data entry, the movement's video is loaded but not played.
					int shown = read ().Length;
					string afterBack = null;
					Assert.Contains ("#repsEntry \"30\"", phone.Do ("back"));
					// Posting to the main looper runs the read after the back's queued main-thread
					// work, so afterBack holds what that back printed.
					new Android.OS.Handler (Android.OS.Looper.MainLooper).Post (() => afterBack = read ().Substring (shown));
					phone.Until (() => afterBack != null);
					Assert.DoesNotContain ("plays " + Util.GetStorageDir () + "/KneePushup.mp4", afterBack);
					Assert.Contains ("Chair Squat Test", phone.Tap ("doneButton"));
					Assert.Contains ("[Workout]", phone.Tap ("CloseButton"));
					phone.Until ("#WorkoutTabStartWorkoutOverviewButton");
					// Closing and reopening the day resumes at the next movement, the chair squat
					// test.
					Assert.Contains ("\"Chair Squat Test, 10 reps, 60 sec\"", phone.Tap ("WorkoutTabStartWorkoutOverviewButton"));
					for (int i = 0; i < 4; i++)
					{
						phone.Tap ("ForwardButton");
						phone.Do ("touch");
						phone.Tap ("ForwardButton");
						phone.Tap ("doneButton");
					}
					phone.Until ("#btn_workoutpulse_choice_1", 20);
					// Pointing the host at an unreachable local port makes the submission fail;
					// restoring it lets Retry succeed.
					OkHttpNetworkHandler.Hosts["server.example"] = "127.0.0.1:1";
					phone.Tap ("btn_workoutpulse_choice_3");
					phone.Until ("\"Failed to submit workout to server.  Please try again later.\"");
					OkHttpNetworkHandler.Hosts["server.example"] = server;
					phone.Tap ("\"Retry\"");
					// The knee push-up test's 30 reps become the achievement.
					Assert.Contains ("#achievement_value \"30 Reps\"", phone.Until ("== AchievementsActivity"));
					// The program's first day follows the test: two thirds of its 30 reps.
					phone.Do ("back");
					phone.Do ("page 1");
					phone.Until ("#OverviewCellDetail \"20 Reps, 60 Sec.\"");
					// Sounds and cues queued while a cue plays wait for it: the main thread's next turn hears only that cue.
					int start = read ().Length;
					string nextTurn = null;
					// 5_seconds plays at once; the queued 10_seconds and the ready_go cue wait
					// behind it, and go plays later.
					AudioPlayer.SharedPlayer.PlayCue ("5_seconds");
					AudioPlayer.SharedPlayer.QueueSound ("sounds/cues/10_seconds.ogg");
					AudioPlayer.SharedPlayer.PlayCue ("ready_go");
					new Android.OS.Handler (Android.OS.Looper.MainLooper).Post (() => nextTurn = read ().Substring (start));
					// The turn posted above runs first, so nextTurn holds only the first cue; this
					// wait lasts until go is heard.
					phone.Until (() => read ().Substring (start).Contains ("plays sounds/cues/go.ogg"));
					Assert.Contains ("plays sounds/cues/5_seconds.ogg", nextTurn);
					Assert.DoesNotContain ("cues/10_seconds", nextTurn);
					Assert.DoesNotContain ("cues/ready", nextTurn);
				}
				finally
				{
					// Restored even when an assertion fails.
					Console.SetOut (console);
				}
				// The whole capture, not just that one turn, must hold each cue, so the queued
				// ones did play later.
				foreach (string cue in new[] { "5_seconds", "ready", "go", "10_seconds", "workout_complete" })
				{
					Assert.Contains ("[DEVICE] plays sounds/cues/" + cue + ".ogg", printed.ToString ());
				}
			}
		}

		[Fact]
		public void AMetricProgramDayStoresItsLoadInPoundsPlaysTheProgressionAndOffersTheNextDay()
		{
			// With the fit test taken the user has a program, so the tab offers Day 1.
			using (Phone phone = JobSettingsTests.LogIn ("day@example.com", true))
			{
				User.SharedUser.UnitType = UnitType.Metric;
				phone.Do ("page 1");
				phone.Until ("#WorkoutTabWorkoutNumber \"Day 1\"");
				ServiceContainer.Resolve<WorkoutTabViewModel> ().UpdateSubscribedStatus (true);
				phone.Until (() => !phone.Screen ().Contains ("#WorkoutDownloadingOverlay"));
				phone.Tap ("WorkoutTabStartWorkoutOverviewButton");
				// 24 kg on Push-up, too easy: the day goes on with Decline Push-up.
				string declined = null;
				// Answers whatever screen is up until the workout activity closes, at most 200
				// steps: Push-up gets 24 and easy, the pulse gets choice 3, and other screens go
				// forward or get a touch.
				for (int i = 0; i < 200 && Android.App.Device.TopActivity is fitness_android.WorkoutActivity; i++)
				{
					string screen = phone.Screen ();
					// Keeps the first screen that asks for Decline Push-up data.
					declined = declined ?? (screen.Contains ("\"Enter data for Decline Push-up\"") ? screen : null);
					if (screen.Contains ("\"Enter data for Push-up\"")) { phone.Type ("weightEntry", "24"); phone.Tap ("easyButton"); }
					else if (screen.Contains ("\"Got it!\"")) { phone.Tap ("\"Got it!\""); }
					else if (screen.Contains ("#btn_workoutpulse_choice_3")) { phone.Tap ("btn_workoutpulse_choice_3"); }
					else if (screen.Contains ("#doneButton")) { phone.Tap ("doneButton"); }
					else if (screen.Contains ("#ForwardButton")) { phone.Tap ("ForwardButton"); }
					else { Android.App.Device.TouchScreen (); }
				}
				Assert.Contains ("video=" + Util.GetStorageDir () + "/DeclinePushup.mp4", declined);
				// The progression's entry is prefilled with the 24 typed for Push-up.
				Assert.Contains ("#weightEntry \"24\"", declined);
				// The server has the load in pounds, and the tab then offers the next day.
				phone.Until ("== AchievementsActivity");
				List<UserWorkoutObj> posted = null;
				// The error callback does nothing, so only a successful fetch ends the wait.
				ServiceContainer.Resolve<IUserService> ().GetUserWorkouts (User.SharedUser.UUID, w => posted = w, (c, m) => { });
				phone.Until (() => posted != null);
				// 24 kg × 2.2046 ≈ 52.91 lb, compared to one decimal.
				Assert.Equal (52.9, posted[0].movements.Max (m => m.load), 1);
				phone.Do ("back");
				phone.Do ("page 1");
				phone.Until ("#WorkoutTabWorkoutNumber \"Day 2\"");
			}
		}

		/// <summary>
		/// The workout screen as a stack of view types, logging what the controller shows.
		/// </summary>
		internal class Views : IWorkoutPlatformDelegate
		{
			/// <summary>
			/// Every shown view, back, alert, busy change and end of workout in call order; tests
			/// compare it whole.
			/// </summary>
			public List<string> Log = new List<string> ();
			/// <summary>
			/// Returned by GetMovementTime; tests change it to steer how the controller treats back
			/// and forward.
			/// </summary>
			public int Time = 10;
			/// <summary>
			/// The shown view types as a navigation stack: Show pushes, GoBack pops, GetTopViewType
			/// peeks, and AtRootView means empty.
			/// </summary>
			private Stack<WorkoutViewType> mViews = new Stack<WorkoutViewType> ();
			private Action mAlertAction;

			/// <summary>
			/// Runs the last alert's action; an alert must have been shown first.
			/// </summary>
			public void Alert() { mAlertAction (); }

			public void InitializeWorkoutView() { }
			public void BuildTopHud(Action closeCallback, Action backCallback, Action forwardCallback, Action togglePlayCallback, Action toggleSoundCallback) { }
			public void BuildBottomHud(Action infoCallback, Action timerCompleteCallback) { }
			public void ShowInformationalRestView(int seconds, int nextMovement, bool animated) { Show (WorkoutViewType.Rest, "Rest " + nextMovement); }
			public void ShowMovementView(int movement, bool animated) { Show (WorkoutViewType.Instructional, "Movement " + movement); }
			public void ShowDataEntryView(int movement, bool animated) { Show (WorkoutViewType.DataEntry, "DataEntry " + movement); }
			/// <summary>
			/// A pulse entry sits on the stack as a data entry but logs as Pulse.
			/// </summary>
			public void ShowPulseEntryView(int movement, bool animated) { Show (WorkoutViewType.DataEntry, "Pulse " + movement); }
			public void ShowTransitionOverlay() { }
			public void OnSkippedCurrentView() { }
			public void ClearMovementInfo() { }
			public bool IndicateMovement(int currentMovement, int videoMovement) { return true; }
			public void CleanUp() { }
			public void SetPlayState(bool playing) { }
			public void SetAudioState(bool muted) { }
			public void GoBack(bool animated) { mViews.Pop (); Log.Add ("Back"); }
			/// <summary>
			/// Peek throws when nothing has been shown.
			/// </summary>
			public WorkoutViewType GetTopViewType() { return mViews.Peek (); }
			public bool AtRootView() { return mViews.Count == 0; }
			public void StartTimers() { }
			public void StopTimers() { }
			public bool UpdateExerciseVideo(string exerciseName, bool shouldPlay) { return true; }
			public int GetMovementTime() { return Time; }
			public void OnWorkoutSubmitted() { Log.Add ("Submitted"); }
			public void OnWorkoutClosed() { Log.Add ("Closed"); }
			public void OnBusyChanged(bool isBusy, string taskName, bool localizeText = true) { Log.Add ("Busy " + taskName); }
			public void OnShowAlert(string title, string text, string buttonText, Action action) { Log.Add ("Alert " + title + " " + text); mAlertAction = action; }

			private void Show(WorkoutViewType type, string entry)
			{
				mViews.Push (type);
				Log.Add (entry);
			}
		}
	}
}
