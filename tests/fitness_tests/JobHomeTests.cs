using System;
using System.Collections.Generic;
using System.IO;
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

		// A user who did the interview on another phone and, when asked, the fit test (push-ups and
		// a plank) and the program's first workout, days ago; then logs in on this phone.
		private static Phone LogIn(string email, bool fitTest, int workoutDaysAgo = -1)
		{
			Phone phone = Phone.Boot ();
			string server = "http://" + OkHttpNetworkHandler.Hosts["server.example"] + "/";
			Task.Run (async () => {
				using (var http = new HttpClient ())
				{
					Func<string, object, Task<string>> post = async (path, body) => {
						HttpResponseMessage response = await http.PostAsync (server + path, new StringContent (JsonConvert.SerializeObject (body), Encoding.UTF8, "application/json"));
						return await response.EnsureSuccessStatusCode ().Content.ReadAsStringAsync ();
					};
					var account = new AccountObj () { Email = email, Password = "secret" };
					await post ("account/register", account);
					await post ("account/login", account);
					int id = int.Parse (await post ("user/post", new UserObj () { email = email, characterClass = 2 }));
					if (fitTest)
					{
						await post ("workout/postworkoutdto", new UserWorkoutObj () { UserId = id, workoutNumber = 0, workoutName = "Fit Test", workoutEnd = DateTime.Now,
							movements = new List<UserMovementObj> () { Move ("Pushup", 12, 0), Move ("Rest", 0, 3000), Move ("Plank", 0, 4550) } });
					}
					if (workoutDaysAgo >= 0)
					{
						(await http.GetAsync (server + "program/generateprogram/" + id)).EnsureSuccessStatusCode ();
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

		[Fact]
		public void Explore()
		{
			using (Phone phone = LogIn ("home1@example.com", true, 5))
			{
				string log = phone.Wait (2);
				var wvm = ServiceContainer.Resolve<WorkoutTabViewModel> ();
				log += "\nVM " + wvm.NextDay + " " + wvm.NextWorkout + " " + (wvm.Workout == null) + " prog=" + User.SharedUser.ProgramId + " fit=" + User.SharedUser.CompletedFitTest + " upd=" + User.SharedUser.NeedsProgramUpdate + " busy=" + wvm.IsBusy + wvm.BusyMessage;
				File.WriteAllText ("/tmp/t10/explore", log);
				log += "\n-----\n" + phone.Tap ("achievements_button");
				log += "\n-----\n" + phone.Wait (2);
				log += "\n-----\n" + phone.Do ("back");
				log += "\n-----\n" + phone.Tap ("workouts_button");
				log += "\n-----\n" + phone.Wait (2);
				log += "\n-----\n" + phone.Do ("item prevWorkoutsList 0");
				File.WriteAllText ("/tmp/t10/explore", log);
			}
		}
	}
}
