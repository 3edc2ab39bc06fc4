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
	public class JobWorkoutPlayerExplore9
	{
		[Fact]
		public void Explore9()
		{
			var log = new StringBuilder ();
			using (Phone phone = Phone.Boot ())
			{
				string server = OkHttpNetworkHandler.Hosts["server.example"];
				string account = JsonConvert.SerializeObject (new AccountObj () { Email = "bob@example.com", Password = "secret" });
				var user = new UserObj () { email = "bob@example.com", genderString = "Male", characterClass = 2, fitnessLevel = 1, bodyFat = 20, HasTakenFitTest = true, SubscriberStatus = SubscriptionStatus.Trial, equipmentOwned = new List<EquipmentObj> () };
				Task.Run (async () => {
					using (var http = new HttpClient ())
					{
						await http.PostAsync ("http://" + server + "/account/register", new StringContent (account, Encoding.UTF8, "application/json"));
						await http.PostAsync ("http://" + server + "/account/login", new StringContent (account, Encoding.UTF8, "application/json"));
						(await http.PostAsync ("http://" + server + "/user/post", new StringContent (JsonConvert.SerializeObject (user), Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode ();
					}
				}).Wait ();
				var login = ServiceContainer.Resolve<LoginViewModel> ();
				login.Email = "bob@example.com";
				login.Password = "secret";
				login.LogIn ();
				phone.Until ("== FitnessActivity");
				ServiceContainer.Resolve<SettingsViewModel> ().MinimumRest = "5";
				phone.Do ("page 1");
				phone.Until ("#WorkoutTabStartWorkoutOverviewButton", 60);
				phone.Until (() => !phone.Screen ().Contains ("#WorkoutDownloadingOverlay"), 60);
				try {
				foreach (string c in new[] { "screen", "tap WorkoutTabStartWorkoutOverviewButton", "tap ForwardButton", "touch", "tap ForwardButton", "tap ForwardButton", "touch", "tap ForwardButton",
					"tap ForwardButton", "touch", "tap ForwardButton", "tap hardButton", "tap \"Got it!\"", "tap PlayButton", "wait 2", "tap PlayButton", "wait 1.5", "tap SoundButton", "tap ForwardButton", "touch", "tap ForwardButton", "type repsEntry 7", "tap easyButton", "tap \"Got it!\"", "tap BackButton", "wait 3", "tap BackButton", "wait 1", "back" })
				{
					log.AppendLine ("----- " + c);
					log.AppendLine (phone.Do (c));
				}
				} catch (Exception e) { log.AppendLine (e.ToString ()); }
			}
			File.WriteAllText ("/tmp/explore9.txt", log.ToString ());
		}
	}
}
