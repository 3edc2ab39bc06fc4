/*
 * End-to-end tests of the food tab and the S3 storage behind it, each on a freshly booted phone
 * against the in-process server. FoodTab sets up the user directly on the server over HTTP, then
 * logs in through the login screen and pages to the food tab, so each test starts past the
 * interview. Its optional callback runs between the login and the tab switch. Bucket builds the
 * URL an S3 object is expected at, from the endpoint the current boot put in the environment. The
 * last test restarts without wiping storage to check what happens on a new day.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
	public class JobFoodTests
	{
		// A user who did the interview on another phone logs in here and opens the food tab.
		private static Phone FoodTab(string email, Action beforeTheTab = null)
		{
			Phone phone = Phone.Boot ();
			// The host that the boot mapped server.example to, so these direct requests reach the
			// same local server the phone uses.
			string server = "http://" + OkHttpNetworkHandler.Hosts["server.example"] + "/";
			// Waited on before any tap, so the account and user record exist by the time the app's
			// login asks for them.
			Task.Run (async () => {
				using (var http = new HttpClient ())
				{
					var account = new AccountObj () { Email = email, Password = "secret" };
					// Login needs the registered account, so the order matters; any failure status
					// throws and fails the test before the phone is touched.
					foreach (string path in new[] { "account/register", "account/login", "user/post" })
					{
						// Only user/post sends a user record; the two account calls share the
						// email and password that the typed login below repeats.
						object body = path == "user/post" ? (object)new UserObj () { email = email, characterClass = 2 } : account;
						(await http.PostAsync (server + path, new StringContent (JsonConvert.SerializeObject (body), Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode ();
					}
				}
			}).Wait ();
			phone.Tap ("emailLoginBtn");
			phone.Type ("LoginEmailFragEmailLayout/EditSectionData", email);
			phone.Type ("LoginEmailFragPasswordLayout/EditSectionData", "secret");
			phone.Tap ("LoginEmailFragOKBtn");
			// The pager appears only after login completes, so the steps below cannot land on the
			// login screen.
			phone.Until ("ViewPager #pager");
			// Runs before the tab opens, so any change it makes is in place for the tab's first
			// loads.
			beforeTheTab?.Invoke ();
			// Page 2 is the Food tab, as the error test's screen title shows.
			phone.Do ("page 2");
			return phone;
		}

		private static string Bucket(string key)
		{
			// Read at call time, so it follows each boot's reset of the endpoint; the trailing "?"
			// makes the asserts match the whole key followed by a query string whose content they
			// leave open.
			return Environment.GetEnvironmentVariable ("AWS_ENDPOINT_URL_S3") + "/example-fitness-bucket/" + key + "?";
		}

		[Fact]
		public void VideoLessonsListTheBucketsVideosAndOneOpensInThePlayer()
		{
			using (Phone phone = FoodTab ("videos@example.com"))
			{
				// Quoted targets tap by visible text, unquoted ones by id.
				phone.Tap ("\"Video Lessons\"");
				string screen = phone.Until ("== VideoFileListActivity");
				Assert.Contains ("#linearLayoutFoodCategory\n          LinearLayout\n            TextView #foodCellText \"Intro To Eating Well\"\n          LinearLayout\n            TextView #foodCellText \"Reading Food Labels\"", screen);
				// Tapping an entry opens the player on that object's bucket URL.
				Assert.Contains ("VideoView #workoutVideoView video=" + Bucket ("nutrition/videos/reading_food_labels.mp4"), phone.Tap ("\"Reading Food Labels\""));
			}
		}

		[Fact]
		public void GuidesPutTheWeeklyOnesFirstAndADocumentOpensInTheViewerAndMailsItself()
		{
			using (Phone phone = FoodTab ("guides@example.com"))
			{
				phone.Tap ("\"Recipes and Shopping Lists\"");
				string screen = phone.Until ("== NutritionGuidelinesActivity");
				// Weekly entries fill the first layout and the remaining guide falls into the
				// Other layout, so one string checks both the split and the order.
				Assert.Contains ("#linearLayoutFoodCategoryWorkout\n          LinearLayout\n            TextView #foodCellText \"Meal Plan Week 1\"\n          LinearLayout\n            TextView #foodCellText \"Meal Plan Week 2\"\n          LinearLayout\n            TextView #foodCellText \"Shopping List Week 1\"\n        LinearLayout #linearLayoutFoodCategoryOther\n          LinearLayout\n            TextView #foodCellText \"Healthy Snacks\"", screen);
				screen = phone.Tap ("\"Shopping List Week 1\"");
				Assert.StartsWith ("== FoodDocActivity", screen);
				// The document opens through the embedded viewer, so the bucket URL appears
				// percent-escaped inside its url parameter.
				Assert.Contains ("#DocumentView url=http://docs.google.com/gview?embedded=true&url=" + Uri.EscapeDataString (Bucket ("nutrition/guides/shopping_list_week_1.pdf")), screen);
				string mail = JobSettingsTests.Printed (() => phone.Do ("menu foodDocEmailToSelfButton"));
				// The mail goes to the logged-in user's own address and carries the unescaped
				// bucket link.
				Assert.Contains ("[DEVICE] opens android.intent.action.SEND type=message/rfc822 android.intent.extra.EMAIL=guides@example.com", mail);
				Assert.Contains ("Here is a link to your Shopping List Week 1 document: <a href='" + Bucket ("nutrition/guides/shopping_list_week_1.pdf"), mail);
			}
		}

		[Fact]
		public void HomeworkListsItsDocuments()
		{
			using (Phone phone = FoodTab ("homework@example.com"))
			{
				phone.Tap ("\"Homework\"");
				string screen = phone.Until ("== NutritionHomeworkListActivity");
				Assert.Contains ("#linearLayoutFoodCategoryHomework\n          LinearLayout\n            TextView #foodCellText \"Food Diary\"\n          LinearLayout\n            TextView #foodCellText \"Water Log\"", screen);
				Assert.Contains ("url=http://docs.google.com/gview?embedded=true&url=" + Uri.EscapeDataString (Bucket ("nutrition/homework/water_log.pdf")), phone.Tap ("\"Water Log\""));
			}
		}

		[Fact]
		public void AnS3ErrorShowsAMessageAndLeavesTheTabUsable()
		{
			// A bucket the endpoint does not have: S3 answers NotFound (the next boot points it back).
			using (Phone phone = FoodTab ("unlucky@example.com", () => Environment.SetEnvironmentVariable ("AWS_ENDPOINT_URL_S3", Environment.GetEnvironmentVariable ("AWS_ENDPOINT_URL_S3") + "/elsewhere")))
			{
				// The endpoint now ends in /elsewhere, so this category's listing fails and the
				// alert is expected.
				phone.Tap ("\"Homework\"");
				phone.Until ("\"Failed to get the files.  Please try again later.\"");
				phone.Tap ("\"OK\"");
				// Waits for the busy flag to clear so the overlay check below sees the settled
				// tab.
				phone.Until (() => !ServiceContainer.Resolve<NutritionTabViewModel> ().IsBusy);
				string screen = phone.Screen ();
				Assert.StartsWith ("== FitnessActivity: Food", screen);
				Assert.DoesNotContain ("loadingOverlay", screen);
				// A second category fails the same way, which shows the tab still answers taps
				// after the first failure.
				phone.Tap ("\"Video Lessons\"");
				phone.Until ("\"Failed to get the files.  Please try again later.\"");
			}
		}

		[Fact]
		public void AmazonServiceUploadsListsAndDownloadsInTheBucket()
		{
			using (Phone phone = Phone.Boot ())
			{
				string home = Environment.GetFolderPath (Environment.SpecialFolder.Personal);
				File.WriteAllText (home + "/up.txt", "eight glasses");
				var s3 = new AmazonService ();
				var results = new List<string> ();
				Action<int, string> failed = (code, message) => results.Add ("failed");
				s3.UploadFile (home + "/up.txt", "uploads/log.txt", () => results.Add ("uploaded"), failed);
				// Each Until waits for one more callback, so the calls run one after another and
				// the list keeps their order.
				phone.Until (() => results.Count == 1);
				// The 13 in the expected entry is the byte length of "eight glasses".
				s3.ListBucketFiles ("uploads/", files => results.Add (string.Join (" ", files.Select (f => f.Key + " " + f.Size))), failed);
				phone.Until (() => results.Count == 2);
				s3.DownloadFile ("uploads/log.txt", home + "/down.txt", () => results.Add ("downloaded"), failed);
				phone.Until (() => results.Count == 3);
				// A key that was never uploaded must reach the failure callback.
				s3.DownloadFile ("uploads/none.txt", home + "/none.txt", () => results.Add ("downloaded"), failed);
				phone.Until (() => results.Count == 4);
				Assert.Equal (new[] { "uploaded", "uploads/log.txt 13", "downloaded", "failed" }, results);
				Assert.Equal ("eight glasses", File.ReadAllText (home + "/down.txt"));
			}
		}

		[Fact]
		public void OpeningTheAppOnANewDayResetsTheWaterLog()
		{
			using (Phone phone = FoodTab ("water@example.com"))
			{
				User user = User.SharedUser;
				user.ResetWater ();
				// Index 2 is water_lunch in the expected order below; 16 gives the reset something
				// to clear.
				user.WaterConsumed[2].Amount = 16;
				user.LastAppOpenTime = DateTime.Now.AddDays (-1);
				User.Save ();
			}
			// The same version keeps the running server and false keeps the storage, so this start
			// reads the user saved above.
			using (Phone phone = Phone.Boot (0, false))
			{
				User user = User.SharedUser;
				Assert.Equal (DateTime.Today, user.LastAppOpenTime.Date);
				Assert.Equal (new[] { "water_breakfast 0", "water_snack_1 0", "water_lunch 0", "water_snack_2 0", "water_dinner 0" }, user.WaterConsumed.Select (w => w.Name + " " + w.Amount));
				// The reset must also be written to user.json, not only held in memory.
				Assert.Contains ("\"LastAppOpenTime\":\"" + DateTime.Today.ToString ("yyyy-MM-dd"), File.ReadAllText (Environment.GetFolderPath (Environment.SpecialFolder.Personal) + "/user.json"));
			}
		}
	}
}
