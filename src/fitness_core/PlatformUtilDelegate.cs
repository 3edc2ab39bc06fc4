/*
 * Declares the platform services the shared code needs as abstract members: HTTP, file and asset
 * streams, storage, screen metrics, audio, notifications and threading. Nothing here has a body,
 * so every call goes to whichever subclass is in use.
 */
using System.IO;
using System.Net.Http;

namespace fitness_core
{
	public abstract class PlatformUtilDelegate
	{
		public abstract HttpClient GetHttpClient();

		public abstract bool IsSystemVersion(OSVersion version);

		public abstract DeviceIdiom GetDeviceIdiom ();

		public abstract int GetAppVersionCode ();

		public abstract string GetAppVersionString ();

		public abstract void OpenUrl (string url);

		/// <summary>
		/// Assets come back as a text reader, while GetReadStream and GetWriteStream give raw
		/// streams over a storage path.
		/// </summary>
		public abstract StreamReader OpenAssetFile(string filename);

		public abstract Stream GetWriteStream(string path);
		public abstract Stream GetReadStream(string path);
		public abstract string GetStorageDir();
		public abstract bool SupportsAssetDownloads();
		public abstract AudioPlayer CreateAudioPlayer ();

		public abstract NetworkConnectionType GetNetworkConnectionStatus ();

		public abstract float GetDeviceScaleFactor ();

		public abstract float ScreenWidth { get; }

		public abstract float ScreenHeight { get; }

        /// <summary>
        /// The landscape sizes are separate members from ScreenWidth and ScreenHeight, so a caller
        /// picks by orientation instead of swapping the two.
        /// </summary>
        public abstract float ScreenWidthLandscape { get; }

        public abstract float ScreenHeightLandscape { get; }

		public abstract void PostNotification (string notification, string extraName, string extra);
		public abstract void RegisterDeviceForPushNotifications();

		public abstract ThreadDelegate GetThreadDelegate ();
	}
}
