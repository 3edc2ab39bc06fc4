using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Android.App;
using fitness_core;
using ModernHttpClient;
using Xunit;

namespace fitness_tests
{
	public class JobWorkoutTabTests
	{
		/// Registers and answers the interview up to its level page (no equipment).
		internal static void Register(Phone phone, string email)
		{
			phone.Tap ("registerBtn");
			phone.Type ("EditSectionData", email);
			phone.Type ("\"\"", "secret8");
			phone.Tap ("LoginEmailFragOKBtn");
			phone.Until ("I'm Ready!");
			phone.Tap ("\"I'm Ready!\"");
			phone.Do ("menu nextMenuItem");
			phone.Tap ("\"I Agree\"");
			for (int i = 0; i < 4; i++)
			{
				phone.Tap ("forwardButton");
			}
		}

		/// Registers and answers the interview (level 0 beginner, 2 advanced): the workout tab opens.
		private static void SignUp(Phone phone, string email, int level = 0)
		{
			Register (phone, email);
			phone.Do ("item settingsListView " + level);
			phone.Tap ("forwardButton");
			phone.Until ("#WorkoutTabStartWorkoutOverviewButton");
		}

		/// Starts the fit test (the workout opens on its first movement), takes the pulse and closes the workout at the rest after it (index 1).
		private static string CloseAfterThePulse(Phone phone)
		{
			// Its video is there once the downloads end.
			phone.Until (() => !phone.Screen ().Contains ("#WorkoutDownloadingOverlay"));
			string screen = phone.Tap ("WorkoutTabStartWorkoutOverviewButton");
			Assert.StartsWith ("== WorkoutActivity", screen);
			Assert.Contains ("video=" + Util.GetStorageDir () + "/TakePulse.mp4", screen);
			Device.TouchScreen ();
			phone.Tap ("ForwardButton");
			phone.Tap ("btn_workoutpulse_choice_3");
			Assert.Equal (1, User.SharedUser.IndexInCurrentWorkout);
			phone.Tap ("CloseButton");
			return phone.Until ("WorkoutTabWorkoutNumber");
		}

		[Fact]
		public void TheFitTestShowsAsSectionsUnderItsHeaderReadyToStart()
		{
			using (Phone phone = Phone.Boot ())
			{
				SignUp (phone, "tab1@example.com");
				string screen = phone.Until ("Knee Plank Test");
				Assert.Contains ("menu: menu_workout_start", screen);
				Assert.Contains ("#WorkoutTabWorkoutNumber \"Fit Test\"", screen);
				// 450 s of movements and five 10 s rests.
				Assert.Contains ("#WorkoutTabWorkoutRemainingTime \"Time remaining: 08:20\"", screen);
				Assert.Contains ("#WorkoutTabResetWorkoutHeaderButton \"Reset Day\"", screen);
				Assert.Contains ("#WorkoutTabStartWorkoutOverviewButton \"Start Workout\"", screen);
				Assert.DoesNotContain ("#WorkoutTabStartWorkoutButton", screen);
				// The meter has a part per section.
				Assert.Contains ("#WorkoutMeterLayout\n" + string.Concat (Enumerable.Repeat ("                        TextView\n", 3)) + "                      LinearLayout #WorkoutMeterBaseline", screen);
				Assert.Contains ("#titleText \"Fit Test: Strength\"\n"
					+ "                  [4] LinearLayout\n"
					+ "                    TextView #OverviewCellTitle \"Knee Push-up Test\"\n"
					+ "                    TextView #OverviewCellDetail \"8 Reps, 60 Sec.\"\n"
					+ "                    TextView #OverviewCellReps \"1 Set\"", screen);
				Assert.Contains ("#titleText \"Fit Test: Conditioning\"\n                  [9] LinearLayout\n"
					+ "                    TextView #OverviewCellTitle \"Jumping Jacks Test\"", screen);
			}
		}

		[Fact]
		public void TheSubmittedFitTestGeneratesTheProgramThatALaterStartFetchesAgain()
		{
			using (Phone phone = Phone.Boot ())
			{
				SignUp (phone, "tab2@example.com");
				phone.Until (() => !phone.Screen ().Contains ("#WorkoutDownloadingOverlay"));
				phone.Tap ("WorkoutTabStartWorkoutOverviewButton");
				var tab = ServiceContainer.Resolve<WorkoutTabViewModel> ();
				string printed = JobSettingsTests.Printed (() => {
					for (int i = 0; i < 60 && Device.TopActivity is fitness_android.WorkoutActivity; i++)
					{
						string screen = phone.Screen ();
						if (screen.Contains ("#btn_workoutpulse_choice_3")) { phone.Tap ("btn_workoutpulse_choice_3"); }
						else if (screen.Contains ("#ForwardButton")) { phone.Tap ("ForwardButton"); }
						else { Device.TouchScreen (); }
					}
					// The program's first day shows and its downloads end before the phone is put away.
					phone.Until (() => User.SharedUser.ProgramId > 0 && !tab.Workout.IsFitTest && !tab.IsBusy && tab.FilesDownloaded >= tab.TotalFilesToDownload);
				});
				// Generated once, though the home tab's achievements fetch overlaps it.
				Assert.Single (printed.Split ('\n'), line => line.Contains ("GET /program/generateprogram/"));
			}
			using (Phone phone = Phone.Boot ())
			{
				phone.Tap ("emailLoginBtn");
				phone.Type ("EditSectionData", "tab2@example.com");
				phone.Type ("\"\"", "secret8");
				phone.Tap ("LoginEmailFragOKBtn");
				string screen = phone.Until ("#day_text \"Day 1\"");
				Assert.Contains ("#next_workout_text \"Your next workout is today.\"", screen);
				phone.Do ("page 1");
				screen = phone.Until ("#WorkoutTabWorkoutNumber \"Day 1\"");
				// Unsubscribed: the program's days don't start.
				Assert.DoesNotContain ("menu: menu_workout_start", screen);
				Assert.DoesNotContain ("#WorkoutTabStartWorkoutOverviewButton", screen);
				// A log-in's refresh (the fit test done) asked for while the fit test is fetched follows that fetch.
				var tab = ServiceContainer.Resolve<WorkoutTabViewModel> ();
				tab.Clear ();
				User.SharedUser.CompletedFitTest = false;
				tab.ResolveWorkout (false);
				User.SharedUser.CompletedFitTest = true;
				tab.ResolveWorkout (false);
				phone.Until (() => tab.Workout != null && !tab.Workout.IsFitTest, 10);
			}
		}

		[Fact]
		public void AssetsDownloadWithProgressSkippingMissingFilesAndStopOnOtherErrors()
		{
			using (Phone phone = Phone.Boot ())
			{
				// The advanced fit test has a Decline Push-up, whose files the asset host holds too.
				SignUp (phone, "tab3@example.com", 2);
				phone.Until ("#WorkoutDownloadingText \"6 of 12\"");
				phone.Until (() => !phone.Screen ().Contains ("#WorkoutDownloadingOverlay"));
				string[] files = Directory.GetFiles (Util.GetStorageDir (), "*.*").Select (Path.GetFileName).ToArray ();
				Assert.Equal (12, files.Count (f => f.EndsWith (".mp4") || f.EndsWith (".ogg")));
				Assert.Contains ("Burpee.ogg", files);
				Assert.Contains ("DeclinePushup.mp4", files);
				Assert.Null (Device.TopDialog);
			}
			var free = new TcpListener (IPAddress.Loopback, 0);
			free.Start ();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop ();
			var host = new HttpListener ();
			host.Prefixes.Add ("http://127.0.0.1:" + port + "/");
			host.Start ();
			int requests = 0;
			Action answer = null;
			// This host lacks the first file (skipped) and fails the second.
			answer = () => host.BeginGetContext (r => { try { var c = host.EndGetContext (r); requests++; c.Response.StatusCode = requests == 1 ? 404 : 503; c.Response.Close (); answer (); } catch (Exception) { } }, null);
			answer ();
			using (Phone phone = Phone.Boot ())
			{
				OkHttpNetworkHandler.Hosts["fitness-assets.example"] = "127.0.0.1:" + port;
				SignUp (phone, "tab4@example.com");
				string screen = phone.Until ("Failed to download the workout videos.");
				Assert.Contains ("Error: Service Unavailable", screen);
				phone.Tap ("\"OK\"");
				Assert.DoesNotContain ("#WorkoutDownloadingOverlay", phone.Wait (1));
				Assert.Equal (2, requests);
			}
			host.Stop ();
		}

		[Fact]
		public void StartOpensTheWorkoutAndResetTakesTheDayBackToItsStart()
		{
			using (Phone phone = Phone.Boot ())
			{
				SignUp (phone, "tab5@example.com");
				CloseAfterThePulse (phone);
				string screen = phone.Tap ("WorkoutTabResetWorkoutHeaderButton");
				Assert.Equal (-1, User.SharedUser.IndexInCurrentWorkout);
				Assert.Contains ("\"Time remaining: 08:20\"", screen);
				Assert.Equal (0, Device.Find ("WorkoutMeterBaseline").LayoutParameters.Width);
			}
		}

		[Fact]
		public void TheTimeRemainingCountsFromTheIndexInTheWorkoutWithItsRests()
		{
			using (Phone phone = Phone.Boot ())
			{
				SignUp (phone, "tab6@example.com");
				// Index 1 is the rest after the 15 s pulse: 500 - 15 s are left (not 450 - 15).
				Assert.Contains ("\"Time remaining: 08:05\"", CloseAfterThePulse (phone));
			}
		}

		[Fact]
		public void UpgradeOpensTheSubscriptions()
		{
			using (Phone phone = Phone.Boot ())
			{
				SignUp (phone, "tab7@example.com");
				Assert.StartsWith ("== IAPActivity", phone.Tap ("WorkoutTabUpgradeButton"));
			}
		}
	}
}
