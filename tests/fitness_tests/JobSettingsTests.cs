using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using fitness_core;
using fitness_core.Datacontracts;
using ModernHttpClient;
using Newtonsoft.Json;
using Xunit;

namespace fitness_tests
{
	public class JobSettingsTests
	{
		// A user set up through the server's REST API, then logged in on the phone: the hub opens.
		internal static Phone LogIn(string email)
		{
			Phone phone = Phone.Boot ();
			string server = "http://" + OkHttpNetworkHandler.Hosts["server.example"] + "/";
			Task.Run (async () => {
				using (var http = new HttpClient ())
				{
					var account = new AccountObj () { Email = email, Password = "secret" };
					var user = new UserObj () { email = email, userName = "Pat", genderString = "Female", weight = 70, waistCircumferenceInCM = 80, characterClass = 2, fitnessLevel = 1, equipmentOwned = new List<EquipmentObj> () };
					foreach (string post in new[] { "account/register", "account/login", "user/post" })
					{
						object body = post == "user/post" ? (object)user : account;
						(await http.PostAsync (server + post, new StringContent (JsonConvert.SerializeObject (body), Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode ();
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
			using (Phone phone = LogIn ("explore-settings@example.com"))
			{
				string log = ""; Action<string, string> L = (k, v) => { log += "\n-----" + k + "\n" + v; File.WriteAllText ("/tmp/explore_settings.txt", log); };
				phone.Wait (2);
				phone.Do ("menu home");
				for (int i = 0; i < 5; i++) { L ("ver", phone.Do ("item left_drawer 7")); }
				L ("type", phone.Type ("\"\"", "nope"));
				L ("ok", phone.Tap ("\"OK\""));
				L ("ok", phone.Tap ("\"OK\""));
				L ("item 3", phone.Do ("item left_drawer 3"));
				L ("subs", phone.Tap ("btnManageSubscriptions"));
				L ("wait", phone.Wait (1));
				L ("buy", phone.Tap ("\"subscription_yearly\""));
				File.WriteAllText ("/tmp/explore_settings.txt", log);
			}
		}
	}
}
