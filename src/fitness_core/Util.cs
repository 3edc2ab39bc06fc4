/*
 * Exposes platform services as static calls that forward to one PlatformUtilDelegate, and holds a
 * few plain helpers for email and password checks, video file names and time formatting.
 * SetPlatformUtilDelegate must run before any forwarding member is used, because each one
 * dereferences the stored delegate directly.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Net.Http;
using System.IO;

namespace fitness_core
{
	public static class Util
	{
		private static PlatformUtilDelegate sPlatformUtilDelegate;

		public static void SetPlatformUtilDelegate(PlatformUtilDelegate platformDelegate)
		{
			sPlatformUtilDelegate = platformDelegate;
		}

		public static HttpClient GetHttpClient()
		{
			return sPlatformUtilDelegate.GetHttpClient();
		}

		public static DeviceIdiom GetDeviceIdiom()
		{
			return sPlatformUtilDelegate.GetDeviceIdiom();
		}

		/// <summary>
		/// Tablets report a scale factor of 2 and every other idiom reports 1.
		/// </summary>
		public static int GetDeviceScaleFactor()
		{
			if (Util.GetDeviceIdiom() == DeviceIdiom.Tablet)
			{
				return 2;
			}
			else
			{
				return 1;
			}
		}

		public static void RegisterDeviceForPushNotifications()
		{
			sPlatformUtilDelegate.RegisterDeviceForPushNotifications();
		}

		public static bool IsVersion(OSVersion version)
		{
			return sPlatformUtilDelegate.IsSystemVersion(version);
		}

		public static int GetVersionCode()
		{
			return sPlatformUtilDelegate.GetAppVersionCode();
		}

		public static void OpenUrl(string url)
		{
			sPlatformUtilDelegate.OpenUrl(url);
		}

		public static NetworkConnectionType GetNetworkConnectionStatus()
		{
			return sPlatformUtilDelegate.GetNetworkConnectionStatus();
		}

		public static StreamReader OpenAsset(string filename)
		{
			return sPlatformUtilDelegate.OpenAssetFile(filename);
		}

		public static Stream GetReadStream(string path)
		{
			return sPlatformUtilDelegate.GetReadStream(path);
		}

		public static Stream GetWriteStream(string path)
		{
			return sPlatformUtilDelegate.GetWriteStream(path);
		}

		public static bool SupportsAssetDownloads()
		{
			return sPlatformUtilDelegate.SupportsAssetDownloads();
		}

		public static string GetStorageDir()
		{
			return sPlatformUtilDelegate.GetStorageDir();
		}

		/// Screen coordinate syntax sugar

		public static float ScreenWidth
		{
			get { return sPlatformUtilDelegate.ScreenWidth; }
		}

		public static float ScreenHeight
		{
			get { return sPlatformUtilDelegate.ScreenHeight; }
		}

		public static float ScreenWidthLandscape
		{
			get { return sPlatformUtilDelegate.ScreenWidthLandscape; }
		}

		public static float ScreenHeightLandscape
		{
			get { return sPlatformUtilDelegate.ScreenHeightLandscape; }
		}

		/// <summary>
		/// Flag that DomainMapper sets during IsValidEmail; each thread has its own, so
		/// concurrent calls to IsValidEmail don't see each other's result.
		/// </summary>
		[ThreadStatic]
		private static Boolean invalid;

		public static bool IsValidEmail(string strIn)
		{
			// The flag is cleared first because a thread-static value keeps whatever the previous
			// call on the same thread left in it.
			invalid = false;
			if (String.IsNullOrEmpty(strIn))
				return false;
			// Use IdnMapping class to convert Unicode domain names.
			try {
				// The pattern matches from the first "@" to the end of the input, so DomainMapper
				// receives the whole domain part and the local part stays unchanged. A match that
				// takes longer than 200 ms counts as invalid.
				strIn = Regex.Replace(strIn, @"(@)(.+)$", 
					new MatchEvaluator(DomainMapper),RegexOptions.None, TimeSpan.FromMilliseconds(200));
			} catch (RegexMatchTimeoutException) {
				return false;
			}
			if (invalid)
				return false;

			// Return true if strIn is in valid e-mail format.
			try {
				// This check runs on the ASCII form of the domain produced above, with a 250 ms
				// limit that also returns false.
				return Regex.IsMatch(strIn,
					@"^(?(\"")(\""[^\""]+?\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
					@"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,24}))$",
					RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
			} catch (RegexMatchTimeoutException) {
				return false;
			}
		}

		public static bool IsValidPassword(string password)
		{
			// A password of four or more characters passes, and a null password throws instead of
			// returning false.
			return password.Length >= 4;
		}

		private static string DomainMapper(Match match)
		{
			// IdnMapping class with default property values.
			IdnMapping idn = new IdnMapping();

			string domainName = match.Groups[2].Value;
			try {
				// An internationalized domain is converted to its ASCII form here, and a domain
				// that cannot be converted only raises the flag; the text is still returned so
				// that Replace can finish.
				domainName = idn.GetAscii(domainName);
			}
			catch (ArgumentException) {
				invalid = true;
			}
			// Groups[1] is the "@" itself, so the result is the "@" followed by the converted
			// domain.
			return match.Groups[1].Value + domainName;
		}

		public static string GetAdjustedVideoFilename(string filename)
		{
			string adjustedEvalName = filename;
			// "_Eval" is removed before "Eval"; in the reverse order "Squat_Eval" would become
			// "Squat_" instead of "Squat".
			adjustedEvalName = adjustedEvalName.Replace("_Eval", string.Empty);
			adjustedEvalName = adjustedEvalName.Replace("Eval", string.Empty);
			adjustedEvalName = adjustedEvalName.Replace("_eval", string.Empty);

			return adjustedEvalName;
		}

		public static string GetFormattedTime(int seconds)
		{
			int m = seconds / 60;
			int s = seconds % 60;
			// Both parts are padded to two digits, so 125 seconds gives "02:05"; minutes are not
			// wrapped into hours, so 6000 seconds gives "100:00".
			return string.Format("{0}:{1}", m.ToString("00"), s.ToString("00"));
		}

		public static AudioPlayer CreateAudioPlayer()
		{
			return sPlatformUtilDelegate.CreateAudioPlayer();
		}

		public static void PostNotification(string notification, string extraName, string extra)
		{
			sPlatformUtilDelegate.PostNotification(notification, extraName, extra);
		}

		public static ThreadDelegate GetThreadDelegate()
		{
			return sPlatformUtilDelegate.GetThreadDelegate();
		}
	}
}
