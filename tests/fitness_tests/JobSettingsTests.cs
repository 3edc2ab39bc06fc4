/*
 * Checks the settings screen and the navigation drawer for a logged-in user. LogIn, shared with
 * the other test classes, boots a phone and creates the account, user and optional history entries
 * over the server's REST API. It then logs in through the email form and returns the phone at the
 * hub for the caller to dispose. Printed captures what an action writes to the console, where the
 * emulated device reports intents and sounds. Tests read results from the screen dumps,
 * User.SharedUser, the saved user.json and GlobalSettings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
		internal static Phone LogIn(string email, bool fitTestTaken = false, params UserHistoryObj[] history)
		{
			// The phone is booted before the posts, so a failed post leaves the caller without a
			// phone to dispose.
			Phone phone = Phone.Boot ();
			string server = "http://" + OkHttpNetworkHandler.Hosts["server.example"] + "/";
			Task.Run (async () => {
				using (var http = new HttpClient ())
				{
					var account = new AccountObj () { Email = email, Password = "secret" };
					// A character class of 2 and fitness level 1 make the log-in open the hub;
					// level 1 and Female are what the settings screen shows as Intermediate and
					// Female.
					var user = new UserObj () { email = email, genderString = "Female", weight = 70, waistCircumferenceInCM = 80, characterClass = 2, fitnessLevel = 1, HasTakenFitTest = fitTestTaken, equipmentOwned = new List<EquipmentObj> () };
					// The posts run in order on one HttpClient: register, log in, post the user,
					// then one postuserhistory per entry, so the log-in cookie covers the later
					// posts.
					var posts = new List<KeyValuePair<string, object>> () { new KeyValuePair<string, object> ("account/register", account),
						new KeyValuePair<string, object> ("account/login", account), new KeyValuePair<string, object> ("user/post", user) };
					foreach (UserHistoryObj entry in history)
					{
						posts.Add (new KeyValuePair<string, object> ("user/postuserhistory", entry));
					}
					foreach (KeyValuePair<string, object> post in posts)
					{
						(await http.PostAsync (server + post.Key, new StringContent (JsonConvert.SerializeObject (post.Value), Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode ();
					}
				}
			}).Wait ();
			phone.Tap ("emailLoginBtn");
			phone.Type ("LoginEmailFragEmailLayout/EditSectionData", email);
			phone.Type ("LoginEmailFragPasswordLayout/EditSectionData", "secret");
			phone.Tap ("LoginEmailFragOKBtn");
			// Returns only once the hub's pager is on screen, so callers start from a loaded hub.
			phone.Until ("ViewPager #pager");
			return phone;
		}

		/// <summary>
		/// Swaps Console.Out for a StringWriter around the action and restores it in finally, so a
		/// throwing action still leaves the console as it was; returns everything written
		/// meanwhile.
		/// </summary>
		internal static string Printed(Action action)
		{
			TextWriter console = Console.Out;
			var printed = new StringWriter ();
			Console.SetOut (printed);
			try
			{
				action ();
			}
			finally
			{
				Console.SetOut (console);
			}
			return printed.ToString ();
		}

		/// <summary>
		/// Drawer item 3 is settings; returns the settings screen dump.
		/// </summary>
		internal static string OpenSettings(Phone phone)
		{
			phone.Do ("menu home");
			return phone.Do ("item left_drawer 3");
		}

		// Five taps on the drawer's build label, the app's version.
		private static string TapVersion(Phone phone, int times)
		{
			// Each tap reopens the drawer first, as picking an item closes it; taps count across
			// calls, so four and then one make the five.
			for (int i = 0; i < times; i++)
			{
				phone.Do ("menu home");
				phone.Do ("item left_drawer 7");
			}
			return phone.Screen ();
		}

		[Fact]
		public void SettingsShowTheUserHideExpiryAndResetWithoutThemAndOpenSubscriptions()
		{
			using (Phone phone = LogIn ("shown@example.com"))
			{
				string screen = OpenSettings (phone);
				// Each entry pairs a row label with the value line indented below it; Name shows
				// the email because the posted user has no name.
				foreach (string row in new[] { "Name\"\n            TextView #settingText \"shown@example.com\"", "Email\"\n            TextView #settingText \"shown@example.com\"",
					"Gender\"\n            TextView #settingText \"Female\"", "Fitness Level\"\n            TextView #settingText \"Intermediate\"",
					"Units\"\n            TextView #settingText \"English (lbs, in)\"", "Minimum Rest (sec)\"\n            TextView #settingText \"10\"",
					"Warm-up Rest (sec)\"\n            TextView #settingText \"5\"", "SeekBar #seekBarVolume 100/100", "Sound\"\n            CheckBox #settingCheckBox [x]" })
				{
					Assert.Contains (row, screen);
				}
				// Without a subscription or a program, neither the expiry row nor the reset button
				// is shown.
				Assert.DoesNotContain ("#viewSubscriptionExpires", screen);
				Assert.DoesNotContain ("#btnResetCurrentProgram", screen);
				Assert.StartsWith ("== IAPActivity", phone.Tap ("btnManageSubscriptions"));
				phone.Do ("back");
				// The two backs leave the store and then settings, so the reopened settings read
				// the new subscription.
				phone.Do ("back");
				User.SharedUser.SubscriptionType = SubscriptionStatus.Trial;
				User.SharedUser.SubscriptionEnd = new DateTime (2031, 5, 17, 12, 0, 0, DateTimeKind.Utc);
				// The expiry is shown as a short date in the current culture.
				Assert.Contains ("Subscription Expires\"\n            TextView #settingText \"" + new DateTime (2031, 5, 17).ToShortDateString () + "\"", OpenSettings (phone));
			}
		}

		[Fact]
		public void UnitsRestVolumeAndSoundChangeTheUserAndAreSavedWhenTheScreenStops()
		{
			using (Phone phone = LogIn ("changes@example.com", false, new UserHistoryObj () { EffectiveDate = DateTime.Today, Weight = 80, WaistAtBellyButton = 90 }))
			{
				phone.Do ("page 3");
				// The history's 80 kg shows as 176.4 lb (80 × 2.2046).
				phone.Until ("Weight: 176.4 Lbs.");
				OpenSettings (phone);
				phone.Tap ("viewUnits");
				Assert.Contains ("Units\"\n            TextView #settingText \"Metric (kg, cm)\"", phone.Do ("pick 1"));
				// Switching to metric changes only the display; the stored entry keeps 80 kg.
				Assert.Equal (80f, ServiceContainer.Resolve<GoalsViewModel> ().SelectedEntry.Weight);
				// The non-numeric entry is ignored and the row keeps its value until 25 is
				// accepted.
				foreach (string typed in new[] { "abc", "25" })
				{
					phone.Tap ("viewMinimumRest");
					phone.Type ("dialogText1", typed);
					phone.Tap ("\"OK\"");
				}
				Assert.Contains ("Minimum Rest (sec)\"\n            TextView #settingText \"25\"", phone.Screen ());
				phone.Tap ("viewMinimumWarmupRest");
				phone.Type ("dialogText1", "8");
				Assert.Contains ("Warm-up Rest (sec)\"\n            TextView #settingText \"8\"", phone.Tap ("\"OK\""));
				Device.SetProgress (Device.Find ("seekBarVolume"), 35);
				string screen = phone.Tap ("viewEnableSound");
				Assert.Contains ("CheckBox #settingCheckBox [ ]", screen);
				// Unchecking sound disables the volume bar, which keeps 35.
				Assert.Contains ("SeekBar #seekBarVolume 35/100 (disabled)", screen);
				phone.Do ("back");
				User saved = JsonConvert.DeserializeObject<User> (File.ReadAllText (Environment.GetFolderPath (Environment.SpecialFolder.Personal) + "/user.json"));
				// Backing out stops the screen, which saves user.json: volume 35 of 100 is stored
				// as 0.35 and muted is true.
				Assert.Equal (new object[] { UnitType.Metric, 25, 8, true, 0.35f }, new object[] { saved.UnitType, saved.MinimumRest, saved.MinimumWarmupRest, saved.IsAudioMuted, saved.AudioVolume });
			}
		}

		[Fact]
		public void ResetProgramAsksThenClearsItOnTheServerAndOpensTheInterview()
		{
			using (Phone phone = LogIn ("reset@example.com", true))
			{
				// The program id is assigned after log-in for a user who took the fit test; the
				// reset needs one to clear.
				phone.Until (() => User.SharedUser.ProgramId > 0);
				OpenSettings (phone);
				Assert.Contains ("\"This ends your current program", phone.Tap ("btnResetCurrentProgram"));
				phone.Tap ("\"Reset\"");
				Assert.StartsWith ("== SettingsInterviewActivity", phone.Until ("== SettingsInterviewActivity"));
				// After the reset the interview opens and the id is -1.
				Assert.Equal (-1, User.SharedUser.ProgramId);
			}
		}

		[Fact]
		public void FiveTapsOnTheVersionAskForTheDeveloperCodeAndOnlyTheRightOneTogglesThePanel()
		{
			using (Phone phone = LogIn ("developer@example.com"))
			{
				Assert.DoesNotContain ("AlertDialog", TapVersion (phone, 4));
				// Four taps do nothing; the fifth brings up the code prompt.
				Assert.Contains ("\"Enter the developer code.\"\n    EditText", TapVersion (phone, 1));
				phone.Type ("\"\"", "not-the-code");
				// A wrong code closes the dialog and leaves the panel off.
				Assert.DoesNotContain ("AlertDialog", phone.Tap ("\"OK\""));
				Assert.False (GlobalSettings.SharedSettings.ShowDevPanel);
				// The code the view model compares with, read from its own comparison.
				MethodInfo check = typeof (SettingsViewModel).GetNestedTypes (BindingFlags.NonPublic)
					.SelectMany (t => t.GetMethods (BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)).Single (m => m.Name.Contains ("set_ShowDevPanelButton"));
				// check is the one method in SettingsViewModel's non-public nested types whose
				// name contains set_ShowDevPanelButton (Single throws unless exactly one matches);
				// its body's raw bytes are read here.
				byte[] il = check.GetMethodBody ().GetILAsByteArray ();
				TapVersion (phone, 5);
				// The four bytes after the body's first 0x72 byte are read as a metadata token and
				// resolved to a string in the method's module, which is then typed as the code.
				phone.Type ("\"\"", check.Module.ResolveString (BitConverter.ToInt32 (il, Array.IndexOf (il, (byte)0x72) + 1)));
				phone.Tap ("\"OK\"");
				Assert.True (GlobalSettings.SharedSettings.ShowDevPanel);
			}
		}

		[Fact]
		public void DrawerHomeAndSettingsWorkDeveloperDoesNothingAndTheDrawerCloses()
		{
			using (Phone phone = LogIn ("drawer@example.com"))
			{
				phone.Do ("page 3");
				// Starting from page 3, items 2 and 0 switch the hub to Goals and then Home, and
				// the drawer is closed after each.
				foreach (int item in new[] { 2, 0 })
				{
					phone.Do ("menu home");
					string screen = phone.Do ("item left_drawer " + item);
					Assert.StartsWith ("== FitnessActivity: " + (item == 0 ? "Home" : "Goals"), screen);
					Assert.DoesNotContain ("#left_drawer", screen);
				}
				Assert.StartsWith ("== SettingsActivity", OpenSettings (phone));
				Assert.DoesNotContain ("#left_drawer", phone.Do ("back"));
			}
		}
	}
}
