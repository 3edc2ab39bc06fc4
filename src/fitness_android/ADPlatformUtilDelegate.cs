/*
 * Implements the shared platform hooks for Android, mostly by reading from FitnessApp.AppContext.
 * Version numbers come from the installed package info, and screen sizes come from the current
 * display metrics. File streams use the app's asset store or its private files directory.
 * Notifications go out as local broadcasts. Several members return fixed values whatever the
 * device. The nested thread delegate queues work on the UI thread through one static Handler,
 * which it creates on first use.
 */
using System;
using System.IO;
using System.Net.Http;

using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4;
using Android.Support.V4.Content;
using Android.App;

using fitness_core;
using ModernHttpClient;

namespace fitness_android
{
	public class ADPlatformUtilDelegate : PlatformUtilDelegate
	{
		public override ThreadDelegate GetThreadDelegate()
		{
			return new ADThreadDelegate();
		}

		public override void RegisterDeviceForPushNotifications() {
		}

		public override void PostNotification(string notification, string extraName, string extra)
		{
			// The notification name becomes the intent action, so only receivers registered for
			// that exact action string get the broadcast, and it carries the one extra.
			// LocalBroadcastManager keeps it inside this app's process.
			Intent notificationIntent = new Intent(notification);
			notificationIntent.PutExtra(extraName, extra);
			LocalBroadcastManager.GetInstance(FitnessApp.AppContext).SendBroadcast(notificationIntent);
		}

		public override HttpClient GetHttpClient() {
			OkHttpNetworkHandler messageHandler = new OkHttpNetworkHandler();
			// Each call builds a new handler and client, so returned clients share nothing.
			HttpClient httpClient = new HttpClient(messageHandler);

			return httpClient;
		}

		public override DeviceIdiom GetDeviceIdiom()
		{
			return DeviceIdiom.Phone;
		}

		public override bool SupportsAssetDownloads() {
			return true;
		}

		public override float GetDeviceScaleFactor() {
			return 1.0f;
		}

		public override int GetAppVersionCode()
		{
			// Flags 0 ask for no extra package data; only the integer version code is read.
			return FitnessApp.AppContext.PackageManager.GetPackageInfo(FitnessApp.AppContext.PackageName, 0).VersionCode;
		}

		public override string GetAppVersionString()
		{
			return FitnessApp.AppContext.PackageManager.GetPackageInfo(FitnessApp.AppContext.PackageName, 0).VersionName;
		}

		// Portrait sizes in pixels; landscape swaps them.
		public override float ScreenWidth { get { return Math.Min(Metrics.WidthPixels, Metrics.HeightPixels); } }
		/// <summary>
		/// Taking min and max makes the result independent of orientation: metrics of 1920x1080 in
		/// landscape still give width 1080 and height 1920.
		/// </summary>
		public override float ScreenHeight { get { return Math.Max(Metrics.WidthPixels, Metrics.HeightPixels); } }
		public override float ScreenWidthLandscape { get { return ScreenHeight; } }
		public override float ScreenHeightLandscape { get { return ScreenWidth; } }
		/// <summary>
		/// Read on every access, so sizes follow the current display configuration.
		/// </summary>
		private Android.Util.DisplayMetrics Metrics { get { return FitnessApp.AppContext.Resources.DisplayMetrics; } }

		public override void OpenUrl(string url)
		{
			Android.Net.Uri newUri = Android.Net.Uri.Parse (url);
			Intent newIntent = new Intent(Intent.ActionView, newUri);
			// Starting an activity from the application context rather than from an Activity
			// requires NewTask.
			newIntent.AddFlags (ActivityFlags.NewTask);
			FitnessApp.AppContext.StartActivity(newIntent);
		}

		public override AudioPlayer CreateAudioPlayer () {
			return new ADAudioPlayer();
		}
		
		public override NetworkConnectionType GetNetworkConnectionStatus() {
			return NetworkConnectionType.WIFI;
		}

		public override bool IsSystemVersion(OSVersion version) {
			return true;
		}
		
		public override StreamReader OpenAssetFile(string filename) {
			Android.Content.Res.AssetManager assets = FitnessApp.AppContext.Assets;
			// The caller owns the reader; disposing it also closes the asset stream.
			StreamReader reader = new StreamReader(assets.Open(filename));
			
			return reader;
		}
		
		public override Stream GetWriteStream(string path) {
			// Only the bare file name is kept, because OpenFileOutput takes a name in the private
			// files directory and rejects separators. For example, "a/x.xml" and "b/x.xml" both
			// map to "x.xml" and share one file.
			string filePath = Path.GetFileName(path);
			return FitnessApp.AppContext.OpenFileOutput(filePath, FileCreationMode.WorldReadable);
		}

		public override Stream GetReadStream(string path) {
			string filePath = Path.GetFileName(path);
			// The same reduction as GetWriteStream, so reads find what writes stored under
			// GetStorageDir.
			return FitnessApp.AppContext.OpenFileInput(filePath);
		}

		public override string GetStorageDir() {
			return FitnessApp.AppContext.FilesDir.AbsolutePath;
		}
		
		public class ADThreadDelegate : ThreadDelegate
		{
			/// <summary>
			/// Static, so every thread delegate shares one Handler bound to the main looper.
			/// </summary>
			private static Handler Invoker;
			
			public override void RunOnMainThread(Action action)
			{
				if (Invoker == null) {
					Invoker = new Handler(Looper.MainLooper);
				}

				// Post queues the action to run later on the UI thread, even when called from that
				// thread.
				Invoker.Post(action);
			}
		}
	}
}
