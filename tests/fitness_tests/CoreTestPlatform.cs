/*
 * Sets up the platform the core runs on in tests. A static constructor installs TestPlatform and
 * English text once, and every HttpClient it hands out sends requests to ServerHandler, which logs
 * each request with its cookie and asks the Server delegate for an answer. Main-thread callbacks
 * and Until's checks take one shared lock. Reset rebuilds user, services and storage, and the
 * builders make small workouts and a program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using fitness_core;
using fitness_core.Datacontracts;
using Newtonsoft.Json;
using Xunit;

namespace fitness_tests
{
	/// <summary>
	/// The core's tests share static state (User, ServiceContainer, the REST client), so they run
	/// one at a time. HOME (the app's folder) is a temp folder set by fitness_tests.runsettings.
	/// </summary>
	[CollectionDefinition ("core", DisableParallelization = true)]
	public class CoreCollection
	{
	}

	/// <summary>
	/// The platform under the core: the main thread runs callbacks at once, one at a time (Until
	/// checks between them), and REST requests are answered by Core.Server as the server would
	/// (null = 404, an HttpStatusCode = that status, a string = that body, anything else = its JSON).
	/// </summary>
	public static class Core
	{
		/// <summary>
		/// Takes the request's path without the query; Reset sets it to answer 404 to everything.
		/// </summary>
		public static Func<string, object> Server;
		public static List<string> Requests = new List<string> ();
		/// <summary>
		/// One entry per request in send order, null when it had no Cookie header; TakeRequests
		/// leaves this list as it is.
		/// </summary>
		public static List<string> Cookies = new List<string> ();
		public static List<AlertEventArgs> Alerts = new List<AlertEventArgs> ();
		private static readonly object sMainThread = new object ();

		/// <summary>
		/// On Unix, Personal resolves to HOME.
		/// </summary>
		public static string Home { get { return Environment.GetFolderPath (Environment.SpecialFolder.Personal); } }
		public static string StorageDir { get { return Path.Combine (Home, "storage"); } }

		static Core()
		{
			Util.SetPlatformUtilDelegate (new TestPlatform ());
			// The asset reader ignores the file name, so only the cancel, invalid_email and
			// invalid_password tags exist.
			Localization.LoadLocalization ("text_en.xml");
		}

		/// <summary>
		/// A logged-out user with id 42, fresh services and view models, an empty storage folder.
		/// </summary>
		public static User Reset()
		{
			Directory.CreateDirectory (Home);
			// Deleting and recreating storage leaves no files from an earlier test.
			if (Directory.Exists (StorageDir)) { Directory.Delete (StorageDir, true); }
			Directory.CreateDirectory (StorageDir);
			Server = path => null;
			// Cleared under the lock ServerHandler logs under, since a request from an earlier
			// test may still be arriving.
			lock (Requests) { Requests.Clear (); Cookies.Clear (); }
			Alerts.Clear ();
			User.LoggedOut ();
			// This id is why the tests' server paths end in /42.
			User.SharedUser.UUID = "42";
			User.SharedUser.AuthToken = ".ASPXAUTH=t";
			ServiceRegistrar.Startup ();
			ServiceContainer.Register<IMainPlatformService> (() => new TestMainPlatform ());
			// Assets are fetched from a fixed test host and written under StorageDir.
			ServiceContainer.Register<IAssetService> (() => new FitnessAssetService ("http://assets.test", StorageDir));
			ServiceContainer.Resolve<MainViewModel> ().ShowingAlert += (s, e) => Alerts.Add (e);
			// Clears any busy state left by an earlier test; the tabs share that state.
			ServiceContainer.Resolve<HomeTabViewModel> ().SetBusy (false, string.Empty);
			return User.SharedUser;
		}

		public static string[] TakeRequests()
		{
			// Copy and clear happen under one lock, so a request logged in between is neither lost
			// nor read twice.
			lock (Requests) { var all = Requests.ToArray (); Requests.Clear (); return all; }
		}

		public static void Until(Func<bool> condition)
		{
			// Polls for up to 10 s and fails the test with "timed out"; taking sMainThread keeps
			// each check between callbacks, never inside one.
			Assert.True (SpinWait.SpinUntil (() => { lock (sMainThread) { return condition (); } }, 10000), "timed out");
		}

		public static MovementObj Move(string name, int position, WorkoutSectionType section = WorkoutSectionType.GPP, int centiseconds = 3000, ExerciseObj regression = null, ExerciseObj progression = null)
		{
			// Defaults: GPP section, 3000 cs = 30 s, 10 reps, the name as its own localized name,
			// and an empty tips list.
			return new MovementObj () {
				positionInWorkout = position, workoutSection = section, intervalActiveTimeInCentiseconds = centiseconds, targetReps = 10,
				exercise = new ExerciseObj () { exerciseName = name, exerciseNameLocalized = name, regression = regression, progression = progression, exerciseTips = new List<string> () }
			};
		}

		public static WorkoutObj Workout(string name, int number, params MovementObj[] movements)
		{
			return new WorkoutObj () { workoutName = name, workoutNumber = number, workoutNumberDisplay = number, movements = movements.ToList () };
		}

		public static WorkoutObj FitTest()
		{
			// The squat's regression has the localized name Knee Squat, which appears in the
			// too-hard alert; IsFitTest is left for the test to set.
			return Workout ("FitTest", 0, Move ("Squat", 1, regression: new ExerciseObj () { exerciseName = "KneeSquat", exerciseNameLocalized = "Knee Squat" }), Move ("TakePulse", 2));
		}

		public static UserProgramObj Program()
		{
			// nextWorkoutNumber 2 is why the workout tab shows Day 2 once this program arrives.
			return new UserProgramObj () {
				ProgramId = 7, nextWorkoutNumber = 2, nextWorkoutDay = DateTime.Today.AddDays (1),
				templateWorkouts = new List<WorkoutObj> () { Workout ("Day 1", 1, Move ("Pushup", 1)), Workout ("Day 2", 2, Move ("Burpee", 1)) }
			};
		}

		private class ServerHandler : HttpMessageHandler
		{
			protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				// The leading space makes each log line "METHOD path body", which tests cut at the
				// path to read the JSON.
				string body = request.Content == null ? string.Empty : " " + await request.Content.ReadAsStringAsync ();
				IEnumerable<string> cookie;
				lock (Requests) { Requests.Add (request.Method + " " + request.RequestUri.PathAndQuery + body); Cookies.Add (request.Headers.TryGetValues ("Cookie", out cookie) ? string.Join ("; ", cookie) : null); }
				// Only the path reaches Server while the log keeps the query; an exception thrown
				// by Server faults SendAsync and reaches the caller as a failed request.
				object answer = Server (request.RequestUri.AbsolutePath);
				if (answer == null) { return new HttpResponseMessage (HttpStatusCode.NotFound); }
				if (answer is HttpStatusCode) { return new HttpResponseMessage ((HttpStatusCode)answer); }
				return new HttpResponseMessage (HttpStatusCode.OK) { Content = new StringContent (answer as string ?? JsonConvert.SerializeObject (answer)) };
			}
		}

		/// <summary>
		/// Runs each callback at once on the calling thread inside sMainThread, so callbacks from
		/// different threads never overlap.
		/// </summary>
		private class MainThread : ThreadDelegate
		{
			// A phone's thread left from a job test (its process gone) runs nothing here.
			public override void RunOnMainThread(Action action) { if (!Android.App.Device.Gone) { lock (sMainThread) { action (); } } }
		}

		private class TestPlatform : PlatformUtilDelegate
		{
			/// <summary>
			/// A new handler per client, but every one shares the static Server, Requests and
			/// Cookies.
			/// </summary>
			public override HttpClient GetHttpClient() { return new HttpClient (new ServerHandler ()); }
			public override bool IsSystemVersion(OSVersion version) { return false; }
			public override DeviceIdiom GetDeviceIdiom() { return DeviceIdiom.Phone; }
			public override int GetAppVersionCode() { return 1; }
			public override string GetAppVersionString() { return "1"; }
			public override void OpenUrl(string url) { }
			public override StreamReader OpenAssetFile(string filename)
			{
				string xml = "<LocalizationData><Tags><Tag name=\"cancel\">Cancel</Tag><Tag name=\"invalid_email\">Bad e-mail</Tag><Tag name=\"invalid_password\">Bad password</Tag></Tags></LocalizationData>";
				return new StreamReader (new MemoryStream (Encoding.UTF8.GetBytes (xml)));
			}
			public override Stream GetWriteStream(string path) { return File.OpenWrite (path); }
			public override Stream GetReadStream(string path) { return File.OpenRead (path); }
			public override string GetStorageDir() { return StorageDir; }
			public override bool SupportsAssetDownloads() { return true; }
			public override AudioPlayer CreateAudioPlayer() { return null; }
			public override NetworkConnectionType GetNetworkConnectionStatus() { return NetworkConnectionType.WIFI; }
			public override float GetDeviceScaleFactor() { return 1; }
			public override float ScreenWidth { get { return 360; } }
			public override float ScreenHeight { get { return 640; } }
			public override float ScreenWidthLandscape { get { return 640; } }
			public override float ScreenHeightLandscape { get { return 360; } }
			public override void PostNotification(string notification, string extraName, string extra) { }
			public override void RegisterDeviceForPushNotifications() { }
			public override ThreadDelegate GetThreadDelegate() { return new MainThread (); }
		}

		/// <summary>
		/// Alerts are read from MainViewModel.ShowingAlert, as the activities do.
		/// </summary>
		private class TestMainPlatform : IMainPlatformService
		{
			public void ToggleSettingsDrawer() { }
			public bool RequiresBetaCode() { return false; }
			public void ShowMainHub() { }
			public void ShowLogin() { }
			public void LogOut() { }
			public void ShowWorkout(WorkoutObj workout) { }
			public void ShowInterview(bool showDisclaimer) { }
			public void ShowNoticePopup(string title, string message, string btnText, Action action) { }
			public void ShowTextEntryPopup(string title, string message, string btnText, Action<string> action) { }
			public void ShowAlertPopup(string title, string message, string btnText, Action action) { }
			public void ShowTwoActionAlert(string title, string message, string btn1text, string btn2text, Action action1, Action action2) { }
			/// <summary>
			/// Version checks read the Android fields of VersionObj.
			/// </summary>
			public int GetServiceVersion(VersionObj versionObj) { return versionObj.AndroidVersion; }
			public string GetUpdateURL(VersionObj versionObj) { return versionObj.AndroidURL; }
		}
	}
}
