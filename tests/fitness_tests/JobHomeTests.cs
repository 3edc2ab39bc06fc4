/*
 * Tests the home tab: the trainer greeting and news view, the next-workout line, achievements,
 * previous workouts and opening sub-screens by address. LogIn prepares the user straight on the
 * server, with register, login, a user record, optionally a fit test and, after generating a
 * program, a first workout dated some days back. It then logs in through the app and waits for the
 * pager. Move builds one posted movement, and the Rest entries let tests check what a summary
 * leaves out.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using fitness_core;
using fitness_core.Datacontracts;
using ModernHttpClient;
using Newtonsoft.Json;
using Xunit;

namespace fitness_tests
{
	public class JobHomeTests
	{
		private static UserMovementObj Move(string name, int reps, int centiseconds)
		{
			return new UserMovementObj () { exercise = new UserExerciseObj () { exerciseName = name }, reps = reps, intervalTimeInCentiseconds = centiseconds };
		}

		// A user who did the interview on another phone and, if asked, the fit test now and the
		// program's first workout some days ago, as the workout player posts them; then logs in here.
		private static Phone LogIn(string email, bool fitTest = true, int workoutDaysAgo = 5)
		{
			Phone phone = Phone.Boot ();
			string server = "http://" + OkHttpNetworkHandler.Hosts["server.example"] + "/";
			Task.Run (async () => {
				using (var http = new HttpClient ())
				{
					// Posts JSON and returns the response body; a failure status throws and fails
					// the setup.
					Func<string, object, Task<string>> post = async (path, body) => {
						HttpResponseMessage response = await http.PostAsync (server + path, new StringContent (JsonConvert.SerializeObject (body), Encoding.UTF8, "application/json"));
						return await response.EnsureSuccessStatusCode ().Content.ReadAsStringAsync ();
					};
					var account = new AccountObj () { Email = email, Password = "secret" };
					await post ("account/register", account);
					await post ("account/login", account);
					// user/post answers with the new user's id, which the workout posts need.
					int id = int.Parse (await post ("user/post", new UserObj () { email = email, characterClass = 2 }));
					if (fitTest)
					{
						// The fit test goes in as workout number 0, ended now.
						await post ("workout/postworkoutdto", new UserWorkoutObj () { UserId = id, workoutNumber = 0, workoutName = "Fit Test", workoutEnd = DateTime.Now,
							movements = new List<UserMovementObj> () { Move ("Pushup", 12, 0), Move ("Rest", 0, 3000), Move ("Plank", 0, 4550) } });
					}
					// A negative value skips both the program and the first workout.
					if (workoutDaysAgo >= 0)
					{
						(await http.GetAsync (server + "program/generateprogram/" + id)).EnsureSuccessStatusCode ();
						// workoutEnd moved back by workoutDaysAgo days, which decides when the
						// next workout falls.
						await post ("workout/postworkoutdto", new UserWorkoutObj () { UserId = id, workoutNumber = 1, workoutName = "Day 1", workoutEnd = DateTime.Now.AddDays (-workoutDaysAgo),
							movements = new List<UserMovementObj> () { Move ("Squat", 15, 0), Move ("Rest", 0, 3000), Move ("Pushup", 14, 0) } });
					}
				}
			}).Wait ();
			phone.Tap ("emailLoginBtn");
			phone.Type ("LoginEmailFragEmailLayout/EditSectionData", email);
			phone.Type ("LoginEmailFragPasswordLayout/EditSectionData", "secret");
			phone.Tap ("LoginEmailFragOKBtn");
			phone.Until ("ViewPager #pager");
			return phone;
		}

		/// <summary>
		/// The rows put the next workout two days after the last: done today gives today plus two
		/// ({0}), a day ago gives tomorrow ({1}), five days ago gives due three days ago. Without a
		/// fit test the intro shows instead.
		/// </summary>
		[Theory]
		[InlineData (false, -1, "#intro_instruction_text \"Take the fit test on the Workout tab.\"")]
		[InlineData (true, -1, "#day_text \"Day 1\"\n* #next_workout_text \"Your next workout is today.\"")]
		[InlineData (true, 0, "#day_text \"Day 2\"\n* #next_workout_text \"Your next workout is on {0}.\"")]
		[InlineData (true, 1, "#day_text \"Day 2\"\n* #next_workout_text \"Your next workout is on {1}.\"")]
		[InlineData (true, 5, "#day_text \"Day 2\"\n* #next_workout_text \"Your next workout was due 3 days ago.")]
		public void HomeShowsTheTrainerTheNewsAndTheUsersStateOrNextWorkout(bool fitTest, int workoutDaysAgo, string expected)
		{
			// The email is built from the parameters so each row registers its own account.
			using (Phone phone = LogIn ("home" + fitTest + workoutDaysAgo + "@example.com", fitTest, workoutDaysAgo))
			{
				// The awaited block depends on the fit test, so it also serves as the wait for the
				// tab to load.
				string screen = phone.Until (fitTest ? "#streak_content" : "#intro_content");
				Assert.Contains ("#trainer_text \"Welcome back!\"", screen);
				Assert.Contains ("WebView #webView1 url=http://news-site.example/index_android_small.html", screen);
				// Split on newline-star so each expected line is checked on its own, not where it
				// sits next to the others.
				string[] lines = string.Format (expected, DateTime.Today.AddDays (2).ToShortDateString (), DateTime.Today.AddDays (1).ToShortDateString ()).Split (new[] { "\n* " }, StringSplitOptions.None);
				Assert.All (lines, line => Assert.Contains (line, screen));
			}
		}

		[Fact]
		public void AchievementsShowEachExercisesBestRepsOrTimeAndAServerErrorOffersRetry()
		{
			using (Phone phone = LogIn ("achiever@example.com"))
			{
				phone.Until ("#achievements_button");
				string server = OkHttpNetworkHandler.Hosts["server.example"];
				// Port 1 on loopback, so the achievements request fails and the retry alert shows.
				OkHttpNetworkHandler.Hosts["server.example"] = "127.0.0.1:1";
				phone.Tap ("achievements_button");
				Assert.Contains ("\"Failed to get user achievements from the server.", phone.Until ("\"Retry\""));
				// Restored before the retry so that it can reach the server.
				OkHttpNetworkHandler.Hosts["server.example"] = server;
				// A tap's down and up may each fail and leave an alert: retry until the screen opens.
				string screen = phone.Tap ("\"Retry\"");
				while (!screen.StartsWith ("== AchievementsActivity"))
				{
					phone.Until (() => (screen = phone.Screen ()).StartsWith ("== AchievementsActivity") || screen.Contains ("\"Retry\""));
					if (screen.Contains ("\"Retry\"")) { screen = phone.Tap ("\"Retry\""); }
				}
				// Best per exercise: 14 push-ups beat the fit test's 12, and the plank's 4550
				// centiseconds show as 45 Sec.
				Assert.Contains ("[0] LinearLayout\n          TextView #achievement_title \"Push-up\"\n          TextView #achievement_value \"14 Reps\"", screen);
				Assert.Contains ("#achievement_title \"Squat\"\n          TextView #achievement_value \"15 Reps\"", screen);
				Assert.Contains ("#achievement_title \"Plank\"\n          TextView #achievement_value \"45 Sec.\"", screen);
			}
		}

		[Fact]
		public void PreviousWorkoutsListTheirDatesAndASummaryLeavesTheRestsOut()
		{
			using (Phone phone = LogIn ("veteran@example.com"))
			{
				phone.Until ("#workouts_button");
				phone.Tap ("workouts_button");
				string screen = phone.Until ("== PrevWorkoutsActivity");
				// Listed by date: Day 1 from five days ago first, then today's fit test.
				Assert.Contains ("[0] LinearLayout\n          TextView #cellHeaderText \"Completed on\"\n          TextView #cellText \"" + DateTime.Today.AddDays (-5).ToShortDateString () + "\"", screen);
				Assert.Contains ("[1] LinearLayout\n          TextView #cellHeaderText \"Completed on\"\n          TextView #cellText \"" + DateTime.Today.ToShortDateString () + "\"", screen);
				// Item 0 is Day 1, whose summary holds squats and push-ups.
				screen = phone.Do ("item prevWorkoutsList 0");
				Assert.StartsWith ("== WorkoutSummaryActivity", screen);
				Assert.Contains ("#cellHeaderText \"Squat\"\n          TextView #cellText \"15 reps\"", screen);
				Assert.Contains ("#cellHeaderText \"Push-up\"\n          TextView #cellText \"14 reps\"", screen);
				// The Rest posted between the two movements must not appear.
				Assert.DoesNotContain ("Rest", screen);
			}
		}

		[Fact]
		public void HomeSubAddressesOpenTheirScreenOnce()
		{
			using (Phone phone = LogIn ("addressed@example.com"))
			{
				phone.Until ("#achievements_button");
				ServiceContainer.Resolve<MainViewModel> ().ShowMainHub ("home/workouts");
				phone.Until ("== PrevWorkoutsActivity");
				phone.Do ("back");
				// The tab drops a sub-address while another of its tasks (the refreshed program's
				// assets) holds the busy state that the tabs share.
				phone.Until (() => !ServiceContainer.Resolve<HomeTabViewModel> ().IsBusy);
				ServiceContainer.Resolve<MainViewModel> ().ShowMainHub ("home/achievements");
				phone.Until ("== AchievementsActivity");
				phone.Do ("back");
				// After going back, a two-second wait checks that the achievements screen does not
				// open a second time.
				Assert.StartsWith ("== FitnessActivity: Home", phone.Wait (2));
			}
		}
	}
}
