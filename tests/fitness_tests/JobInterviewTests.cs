/*
 * Tests the new-user interview, both on the emulated phone and directly through its view models.
 * The phone test registers an account, accepts the disclaimer and answers every interview page in
 * English units. It then fetches the user from the server with ServerRecord to check the stored
 * metric values, checks the settings screen, and checks that a second user's interview sends
 * nothing without a level. The other two tests reset the shared core state with Core.Reset, drive
 * the body, settings and fitness-level view models, and read the results off the shared User.
 * Being in the "core" collection, the class does not run in parallel with the other classes of
 * that collection.
 */
using System.Net.Http;
using System.Threading.Tasks;
using fitness_core;
using fitness_core.Datacontracts;
using ModernHttpClient;
using Newtonsoft.Json;
using Xunit;

namespace fitness_tests
{
	[Collection ("core")]
	public class JobInterviewTests
	{
		/// <summary>
		/// Reads the user record as the phone's session sees it: the shared user's auth token goes
		/// in the Cookie header and its UUID picks the record.
		/// </summary>
		private static UserObj ServerRecord()
		{
			using (var http = new HttpClient ())
			{
				http.DefaultRequestHeaders.Add ("Cookie", User.SharedUser.AuthToken);
				string url = "http://" + OkHttpNetworkHandler.Hosts["server.example"] + "/user/get/" + User.SharedUser.UUID;
				// Task.Run plus .Result blocks the test until the JSON arrives; a failed request
				// is rethrown as an AggregateException.
				return JsonConvert.DeserializeObject<UserObj> (Task.Run (() => http.GetStringAsync (url)).Result);
			}
		}

		/// <summary>
		/// Opens a settings row, types into its dialog's first field and confirms, returning the
		/// screen after OK so callers can check the row's new value.
		/// </summary>
		private static string Enter(Phone phone, int row, string text)
		{
			phone.Do ("item settingsListView " + row);
			phone.Type ("dialogText1", text);
			return phone.Tap ("\"OK\"");
		}

		[Fact]
		public void TheInterviewPostsTheNewUserInKgAndCmAndOpensTheWorkoutTab()
		{
			using (Phone phone = Phone.Boot ())
			{
				phone.Tap ("registerBtn");
				phone.Type ("LoginEmailFragEmailLayout/EditSectionData", "interview@example.com");
				phone.Type ("LoginEmailFragPasswordLayout/EditSectionData", "secret");
				phone.Tap ("LoginEmailFragOKBtn");
				phone.Until ("\"Welcome!\"");
				phone.Tap ("\"I'm Ready!\"");
				Assert.Contains ("url=file:///android_asset/legal_disclaimer.html", phone.Until ("== LegalDisclaimerActivity"));
				// Next asks for the agreement; the interview opens once, from the popup.
				Assert.Contains ("\"I Agree\"", phone.Do ("menu nextMenuItem"));
				phone.Tap ("\"Cancel\"");
				phone.Do ("menu nextMenuItem");
				Assert.Contains ("#titleText \"Units\"", phone.Tap ("\"I Agree\""));
				phone.Do ("item settingsListView 0");
				phone.Do ("pick 0");
				phone.Tap ("forwardButton");

				phone.Do ("item settingsListView 0");
				phone.Do ("date 1990-06-15");
				phone.Tap ("\"OK\"");
				// In English units these are pounds and waist inches: 180 lb is stored as 81.65 kg
				// and 32 in as 81.28 cm (32 × 2.54).
				Enter (phone, 1, "180");
				Enter (phone, 2, "32");
				phone.Do ("item settingsListView 3");
				phone.Type ("dialogText1", "5");
				phone.Type ("dialogText2", "10");
				// 5 ft 10 in is 70 in, which the server holds as 70 × 2.54 = 177.8 cm.
				Assert.Contains ("\"5 feet, 10 Inches\"", phone.Tap ("\"OK\""));
				phone.Do ("item settingsListView 4");
				Assert.Contains ("\"Female\"", phone.Do ("pick 1"));

				Assert.Contains ("#valueText \"Estimated 22%\"", phone.Tap ("forwardButton"));
				Assert.Contains ("#valueText \"24%\"", Enter (phone, 0, "24"));
				phone.Tap ("forwardButton");
				Assert.Contains ("CheckBox #checkBox1 [x]", phone.Do ("item settingsListView 0"));
				phone.Tap ("forwardButton");

				// No level chosen: nothing is sent.
				string screen = phone.Tap ("forwardButton");
				// Staying on the Fitness Level page with no loading overlay is how the test sees
				// that no post was made.
				Assert.Contains ("#titleText \"Fitness Level\"", screen);
				Assert.DoesNotContain ("loadingOverlayText", screen);
				phone.Do ("item settingsListView 1");
				phone.Tap ("forwardButton");
				Assert.Contains ("tabs: Home [Workout] Food Goals", phone.Until ("== FitnessActivity"));

				UserObj user = ServerRecord ();
				Assert.Equal (81.65, user.weight, 2);
				Assert.Equal (177.8, user.height, 2);
				Assert.Equal (81.28, user.waistCircumferenceInCM, 2);
				Assert.Equal ("Female", user.genderString);
				Assert.Equal (24, user.bodyFat);
				Assert.Equal (1990, user.BirthDate.Year);
				Assert.Equal ((int)FitnessLevel.Average, user.fitnessLevel);
				Assert.Equal ("pullupBar", Assert.Single (user.equipmentOwned).equipmentName);

				phone.Do ("menu home");
				screen = phone.Do ("item left_drawer 3");
				Assert.Contains ("#settingText \"Female\"", screen);
				Assert.Contains ("#settingText \"Intermediate\"", screen);
				Assert.Contains ("#settingText \"English (lbs, in)\"", screen);

				// A second user in the same run, no level chosen: nothing is sent.
				phone.Do ("back");
				phone.Do ("menu home");
				phone.Do ("item left_drawer 1");
				JobWorkoutTabTests.Register (phone, "second@example.com");
				Assert.DoesNotContain ("loadingOverlayText", phone.Tap ("forwardButton"));
			}
		}

		[Fact]
		public void MetricIsKeptAsEnteredAndFeetAndInchesCapTheInches()
		{
			User user = Core.Reset ();
			var body = new BodyInterviewViewModel ();
			// The unit type set through a fresh SettingsInterviewViewModel changes how the earlier
			// body model reads its input, so it is shared state, not kept by either instance.
			new SettingsInterviewViewModel ().UnitType = UnitType.Metric;
			body.Weight = "80.5";
			body.Height = "170.5";
			body.Height = "170";
			Assert.Equal (80.5, user.WeightInKG, 3);
			Assert.Equal (170, user.HeightInCM, 3);

			new SettingsInterviewViewModel ().UnitType = UnitType.English;
			// Inches are capped below 12: 5 ft 14 in becomes 5 ft 11.9 in, that is 71.9 × 2.54 =
			// 182.626 cm.
			body.SetHeight ("5", "14");
			Assert.Equal (182.63, user.HeightInCM, 2);
			Assert.Equal ("5 feet, 11.9 Inches", user.HeightDisplayValue);
			// A non-numeric feet value is ignored, leaving the previous height.
			body.SetHeight ("six", "0");
			Assert.Equal (182.63, user.HeightInCM, 2);
		}

		[Fact]
		public void NoLevelLeavesTheInterviewInvalid()
		{
			Core.Reset ();
			var level = new FitnessLevelInterviewViewModel ();
			Assert.False (level.IsValid);
			level.FitnessLevel = FitnessLevel.Fat;
			Assert.True (level.IsValid);
		}
	}
}
