/*
 * Keeps one shared settings object that is read from a JSON file in the personal folder on first
 * access and written back by Save. When the file does not exist, a default object is used until
 * the first Save creates the file.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace fitness_core
{
	/// <summary>
	/// App-wide flags kept across users, persisted as settings.json beside user.json.
	/// </summary>
	public class GlobalSettings
	{
		private static GlobalSettings sSettings = null;

		public static GlobalSettings SharedSettings
		{
			get
			{
				// Load assigns sSettings itself when the file exists, so a fresh default object is
				// made only when it returns false.
				if (sSettings == null && !Load ())
				{
					sSettings = new GlobalSettings ();
				}
				return sSettings;
			}
		}

		public bool NeedsReceiptVerification { get; set; }
		public bool NeedsRestorePurchases { get; set; }
		public bool ShowDevPanel { get; set; }
		public string CustomURL { get; set; }

		private static string FileName
		{
			get { return Environment.GetFolderPath (Environment.SpecialFolder.Personal) + "/settings.json"; }
		}

		public static bool Load()
		{
			if (!File.Exists (FileName))
			{
				return false;
			}
			sSettings = JsonConvert.DeserializeObject<GlobalSettings> (File.ReadAllText (FileName));
			return true;
		}

		public static void Save()
		{
			// Going through SharedSettings means a Save before any read first loads the file, or
			// creates defaults, and then writes them back.
			File.WriteAllText (FileName, JsonConvert.SerializeObject (SharedSettings));
		}
	}
}
