/*
 * Drives the log-in screens of the emulated phone: email registration and log-in, forgot password,
 * log-out, the start-up version check, back handling and Facebook log-in. Seed posts an account
 * and its user straight to the server over HTTP, as if created from another phone, so the app
 * finds existing records. Submit fills and sends the email form. Overlays and Record hook the view
 * models' IsBusyChanged events and capture what the screen shows at each change, so tests can
 * assert the order of busy messages. Tests check the screen dumps the phone returns and the shared
 * User afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using fitness_core;
using fitness_core.Datacontracts;
using ModernHttpClient;
using Newtonsoft.Json;
using Xunit;

namespace fitness_tests
{
	public class JobLoginTests
	{
		/// <summary>
		/// The page the Facebook dialog redirects to on success; tests append a token after
		/// access_token= and load the URL with the phone's web command.
		/// </summary>
		private const string cRedirect = "https://www.facebook.com/connect/login_success.html#expires_in=5000&access_token=";

		// An account with a user on the server stand-in, as another phone would have left it.
		private static void Seed(string email, int characterClass, string facebookId = null)
		{
			string server = "http://" + OkHttpNetworkHandler.Hosts["server.example"] + "/";
			var account = new AccountObj () { Email = email, Password = "secret", FacebookID = facebookId, AccessToken = facebookId };
			var user = new UserObj () { email = email, facebookUserId = facebookId, characterClass = characterClass, equipmentOwned = new List<EquipmentObj> () };
			// Wait blocks until every post is done; a failed status from EnsureSuccessStatusCode
			// is rethrown as an AggregateException.
			Task.Run (async () => {
				using (var http = new HttpClient ())
				{
					// Email accounts are registered, logged in, then get their user; Facebook
					// accounts go through loginfacebook instead. One HttpClient serves all posts,
					// so a cookie set by a log-in response is sent with user/post.
					foreach (string post in facebookId == null ? new[] { "account/register", "account/login", "user/post" } : new[] { "account/loginfacebook", "user/post" })
					{
						// Only user/post carries the UserObj; the account posts carry the
						// AccountObj with the password secret and, for Facebook, the ID as access
						// token.
						object body = post == "user/post" ? (object)user : account;
						(await http.PostAsync (server + post, new StringContent (JsonConvert.SerializeObject (body), Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode ();
					}
				}
			}).Wait ();
		}

		private static string Submit(Phone phone, string email, string password)
		{
			phone.Type ("LoginEmailFragEmailLayout/EditSectionData", email);
			phone.Type ("LoginEmailFragPasswordLayout/EditSectionData", password);
			return phone.Tap ("LoginEmailFragOKBtn");
		}

		// The busy overlay's text at each busy change of the view models (null: hidden).
		private static List<string> Overlays(params ViewModelBase[] models)
		{
			// The view is looked up on the top activity at each change, so the value follows
			// whichever activity is showing when the event fires.
			return Record (() => {
				View overlay = Device.TopActivity.FindViewById (fitness_android.Resource.Id.loadingOverlay);
				return overlay.Visibility == ViewStates.Visible ? ((TextView)overlay.FindViewById (fitness_android.Resource.Id.loadingOverlayText)).Text : null;
			}, models);
		}

		/// <summary>
		/// Adds one handler per model that appends look's result to a single shared list, so
		/// changes from several models interleave in the order they happen; the list is returned
		/// empty and fills as events arrive.
		/// </summary>
		private static List<string> Record(Func<string> look, params ViewModelBase[] models)
		{
			var seen = new List<string> ();
			foreach (ViewModelBase model in models)
			{
				model.IsBusyChanged += (sender, e) => seen.Add (look ());
			}
			return seen;
		}

		[Fact]
		public void RegisterRefusesBadInputThenWelcomesTheNewUserIntoTheInterview()
		{
			using (Phone phone = Phone.Boot ())
			{
				phone.Tap ("registerBtn");
				// An address that is not an email is refused with Oops.
				Assert.Contains ("\"Oops!\"", Submit (phone, "not-an-email", "secret"));
				phone.Tap ("\"OK\"");
				// A three-letter password is refused; the four-letter one below is accepted.
				Assert.Contains ("\"Oops!\"", Submit (phone, "reg@example.com", "abc"));
				phone.Tap ("\"OK\"");
				List<string> overlays = Overlays (ServiceContainer.Resolve<LoginViewModel> ());
				Submit (phone, "reg@example.com", "abcd");
				Assert.Contains ("\"Hi reg@example.com! Welcome", phone.Until ("\"Welcome!\""));
				// Registration runs two busy phases, each ending with the overlay hidden (null):
				// account creation, then log-in.
				Assert.Equal (new[] { "Creating your account...", null, "Logging in...", null }, overlays);
				phone.Tap ("\"I'm Ready!\"");
				Assert.StartsWith ("== LegalDisclaimerActivity", phone.Until ("== LegalDisclaimerActivity"));
			}
		}

		[Fact]
		public void CancelOnTheWelcomeLogsOutAndASecondRegistrationIsRefused()
		{
			using (Phone phone = Phone.Boot ())
			{
				phone.Tap ("registerBtn");
				Submit (phone, "twice@example.com", "secret");
				phone.Until ("\"Welcome!\"");
				Assert.Equal ("twice@example.com", User.SharedUser.Email);
				string screen = phone.Tap ("\"Cancel\"");
				Assert.StartsWith ("== FitnessLoginActivity", screen);
				Assert.DoesNotContain ("loadingOverlay", screen);
				// Cancel logs out: the email is cleared to null and the token is cleared too.
				Assert.Equal (new[] { null, "" }, new[] { User.SharedUser.Email, User.SharedUser.AuthToken });
				// The account was created on the server before the cancel, so registering it again
				// is refused.
				Submit (phone, "twice@example.com", "secret");
				Assert.Contains ("\"That account already exists.", phone.Until ("\"Unauthorized\""));
			}
		}

		[Fact]
		public void LogInRefusesAWrongPasswordThenOpensTheHub()
		{
			using (Phone phone = Phone.Boot ())
			{
				// A character class of 2 marks a user the app sends to the hub; the halfway test
				// seeds -1 and gets the interview instead.
				Seed ("known+hub@example.com", 2);
				phone.Tap ("emailLoginBtn");
				Submit (phone, "known+hub@example.com", "wrong");
				Assert.Contains ("\"Failed to login.", phone.Until ("\"Unauthorized\""));
				phone.Tap ("\"OK\"");
				// Both models are watched: the log-in model's overlays come first, then the main
				// model's while it loads the account; only the first four changes are compared, as
				// more can follow.
				List<string> overlays = Overlays (ServiceContainer.Resolve<LoginViewModel> (), ServiceContainer.Resolve<MainViewModel> ());
				Submit (phone, "known+hub@example.com", "secret");
				Assert.StartsWith ("== FitnessActivity: Home", phone.Until ("ViewPager #pager"));
				Assert.Equal (new[] { "Logging in...", null, "Loading your account...", null }, overlays.Take (4));
			}
		}

		[Fact]
		public void LogInOfAUserWhoNeverFinishedTheInterviewOpensIt()
		{
			using (Phone phone = Phone.Boot ())
			{
				Seed ("halfway@example.com", -1);
				phone.Tap ("emailLoginBtn");
				Submit (phone, "halfway@example.com", "secret");
				Assert.StartsWith ("== LegalDisclaimerActivity", phone.Until ("== LegalDisclaimerActivity"));
			}
		}

		[Fact]
		public void ForgotPasswordSendsTheResetAndGoesBackToTheLogInForm()
		{
			using (Phone phone = Phone.Boot ())
			{
				Seed ("for+got@example.com", 2);
				phone.Tap ("emailLoginBtn");
				phone.Tap ("LoginEmailFragForgotPasswordBtn");
				phone.Type ("forgotpasswordEmailEntry", "for+got@example.com");
				Assert.Contains ("\"Send a password reset email?\"", phone.Tap ("btnResetPassword"));
				// The reset screen shows loadingLayout rather than the overlay, so its Visibility
				// is recorded; the ?. yields null when the top activity has no such view.
				List<string> progress = Record (() => Device.TopActivity.FindViewById (fitness_android.Resource.Id.loadingLayout)?.Visibility.ToString (), ServiceContainer.Resolve<LoginViewModel> ());
				phone.Tap ("\"Reset\"");
				Assert.Contains ("\"A password reset email was sent to for+got@example.com.\"", phone.Until ("\"Password Reset\""));
				Assert.Equal (new[] { "Visible", "Invisible" }, progress.Take (2));
				string screen = phone.Tap ("\"OK\"");
				// OK on the confirmation returns to the log-in form, not to the forgot-password
				// one.
				Assert.Contains ("#LoginEmailFragOKBtn", screen);
				Assert.DoesNotContain ("#forgotpasswordEmailEntry", screen);
			}
		}

		[Fact]
		public void LogOutFromTheDrawerWipesTheUserAndTheNextStartShowsTheLogIn()
		{
			using (Phone phone = Phone.Boot ())
			{
				Seed ("leaving@example.com", 2);
				phone.Tap ("emailLoginBtn");
				Submit (phone, "leaving@example.com", "secret");
				phone.Until ("ViewPager #pager");
				phone.Do ("menu home");
				// Drawer item 1 logs out and returns to the log-in activity.
				Assert.StartsWith ("== FitnessLoginActivity", phone.Do ("item left_drawer 1"));
				// The saved user in the Personal folder's user.json must no longer hold the email.
				Assert.DoesNotContain ("leaving@example.com", File.ReadAllText (Environment.GetFolderPath (Environment.SpecialFolder.Personal) + "/user.json"));
			}
			// A second boot after the log-out must start on the log-in screen, so nothing of the
			// logged-out user survives the restart.
			using (Phone phone = Phone.Boot (0, false))
			{
				Assert.StartsWith ("== FitnessLoginActivity", phone.Until ("#registerBtn"));
			}
		}

		[Fact]
		public void VersionCheckOnStartAndResumeAsksOnlyForANewerVersionAndAFailedCheckLetsTheAppGoOn()
		{
			// The boot argument is the version the server requires, as the loop below names it:
			// with 2 a New Version dialog shows on start and again over the hub after log-in.
			using (Phone phone = Phone.Boot (2))
			{
				Seed ("update@example.com", 2);
				Assert.StartsWith ("== FitnessLoginActivity: FitnessLoginActivity\n== AlertDialog", phone.Until ("\"New Version!\""));
				// Awesome opens the download page through a VIEW intent, which the emulated device
				// prints to the console.
				Assert.Contains ("[DEVICE] opens android.intent.action.VIEW https://server.example/download", JobSettingsTests.Printed (() => phone.Tap ("\"Awesome!\"")));
				phone.Tap ("emailLoginBtn");
				Submit (phone, "update@example.com", "secret");
				Assert.StartsWith ("== FitnessActivity: Home\n== AlertDialog", phone.Until ("\"New Version!\""));
			}
			foreach (int requiredVersion in new[] { 1, -1 })
			{
				using (Phone phone = Phone.Boot (requiredVersion))
				{
					// With 1 or with -1 the log-in screen is still up, with no dialog, after the
					// wait.
					Assert.StartsWith ("== FitnessLoginActivity: FitnessLoginActivity\n  FrameLayout", phone.Wait (1));
				}
			}
		}

		[Fact]
		public void BackOnTheFirstLogInScreenDoesNotCloseIt()
		{
			using (Phone phone = Phone.Boot ())
			{
				phone.Tap ("emailLoginBtn");
				Assert.Contains ("#registerBtn", phone.Do ("back"));
				// A second back on the first screen leaves the activity open.
				Assert.Contains ("#registerBtn", phone.Do ("back"));
				Assert.StartsWith ("== FitnessLoginActivity", phone.Screen ());
			}
		}

		[Fact]
		public void FacebookLogInCancelsRetriesAndWelcomesANewProfileWithItsDetails()
		{
			using (Phone phone = Phone.Boot ())
			{
				Assert.Contains ("url=https://www.facebook.com/dialog/oauth?", phone.Tap ("fbLoginBtn"));
				// Backing out of the Facebook dialog reports the failure.
				Assert.Contains ("\"Could not log in with Facebook.\"", phone.Do ("back"));
				phone.Tap ("\"OK\"");
				phone.Tap ("fbLoginBtn");
				// The unknown-token redirect makes the log-in fail; OK retries and fails again,
				// and Cancel ends it with no dialog left.
				phone.Do ("web " + cRedirect + "unknown-token");
				Assert.Contains ("Button \"Cancel\"", phone.Until ("\"Facebook Login Failed\""));
				phone.Tap ("\"OK\"");
				phone.Until ("\"Facebook Login Failed\"");
				Assert.DoesNotContain ("AlertDialog", phone.Tap ("\"Cancel\""));
				phone.Tap ("fbLoginBtn");
				// A phone that writes the day first still reads the profile's birthday month first.
				CultureInfo culture = CultureInfo.CurrentCulture;
				CultureInfo.CurrentCulture = new CultureInfo ("en-GB");
				try
				{
					phone.Do ("web " + cRedirect + "fb-test-token-1");
					Assert.Contains ("\"Hi Alex Tester! Welcome", phone.Until ("\"Welcome!\""));
				}
				finally
				{
					// CurrentCulture is per thread, so it is restored even when the assertion
					// fails, leaving later code on this thread unaffected.
					CultureInfo.CurrentCulture = culture;
				}
				User user = User.SharedUser;
				// All of these come from the Facebook profile behind token 1; none were typed.
				Assert.Equal (new object[] { "Alex Tester", "alex.tester@example.com", new DateTime (1985, 4, 12), GenderType.Male, "100000000000001" },
					new object[] { user.UserName, user.Email, user.Birthdate, user.Gender, user.FacebookId });
				phone.Tap ("\"I'm Ready!\"");
				Assert.StartsWith ("== LegalDisclaimerActivity", phone.Until ("== LegalDisclaimerActivity"));
			}
		}

		[Fact]
		public void FacebookLogInOfAKnownProfileOpensTheHub()
		{
			using (Phone phone = Phone.Boot ())
			{
				Seed ("sam.tester@example.com", 2, "100000000000002");
				phone.Tap ("fbLoginBtn");
				phone.Do ("web " + cRedirect + "fb-test-token-2");
				Assert.StartsWith ("== FitnessActivity: Home", phone.Until ("ViewPager #pager"));
				// The seeded record has no name, so Sam Tester comes from the Facebook profile.
				Assert.Equal ("Sam Tester", User.SharedUser.UserName);
			}
		}
	}
}
