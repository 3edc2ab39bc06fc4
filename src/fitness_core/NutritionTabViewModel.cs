/*
 * Lists the nutrition files under three bucket folders and opens one. Each Resolve call asks
 * AmazonService for the keys under its folder and stores them in the matching list, then raises
 * that list's property. Failures show a notice and leave the earlier list in place. OpenFile turns
 * a key into a file description with its URL and type and hands it to the platform as an action.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace fitness_core
{
	/// <summary>
	/// The food tab: lists of the nutrition files in the bucket, one folder per list. Each list
	/// is raised only when the user asks for it, since the raise opens its screen.
	/// </summary>
	public class NutritionTabViewModel : TabViewModelBase
	{
		/// <summary>
		/// OpenFile opens keys under the video prefix as video and every other key as a web page.
		/// </summary>
		private const string cVideoPrefix = "nutrition/videos/";
		private const string cGuidePrefix = "nutrition/guides/";
		private const string cHomeworkPrefix = "nutrition/homework/";

		private AmazonService mAmazonService;
		private MainViewModel mMainViewModel;

		/// <summary>
		/// Each list stays null until its first successful Resolve call.
		/// </summary>
		private List<string> mVideoList;
		private List<string> mGuideList;
		private List<string> mHomeworkList;

		public NutritionTabViewModel()
		{
			mAmazonService = new AmazonService ();
			mMainViewModel = ServiceContainer.Resolve<MainViewModel> ();
		}

		public List<string> VideoList { get { return mVideoList; } }

		public List<string> GuideList { get { return mGuideList; } }

		public List<string> HomeworkList { get { return mHomeworkList; } }

		public void ResolveVideoFiles()
		{
			ResolveFiles (cVideoPrefix, (keys) => { mVideoList = keys; OnPropertyChanged ("VideoList"); });
		}

		public void ResolveGuideFiles()
		{
			ResolveFiles (cGuidePrefix, (keys) => { mGuideList = keys; OnPropertyChanged ("GuideList"); });
		}

		public void ResolveHomeworkFiles()
		{
			ResolveFiles (cHomeworkPrefix, (keys) => { mHomeworkList = keys; OnPropertyChanged ("HomeworkList"); });
		}

		/// <summary>
		/// "nutrition/guides/shopping_list_week_1.pdf" reads "Shopping List Week 1".
		/// </summary>
		public string GetDisplayStringForKey(string key, bool isVideo)
		{
			// Path.GetFileNameWithoutExtension drops the folder and the extension. ToTitleCase
			// leaves words that are already all capitals as they are, so "BMI_chart" reads "BMI
			// Chart".
			string name = Path.GetFileNameWithoutExtension (key).Replace ('_', ' ').Replace ('-', ' ');
			return CultureInfo.InvariantCulture.TextInfo.ToTitleCase (name);
		}

		public void OpenFile(string key)
		{
			// The URL comes from AmazonService.GetFileUrl for the same key.
			OnPerformedAction ("OpenFile", new FitnessFileInfo () {
				Key = key,
				Url = mAmazonService.GetFileUrl (key),
				FileType = key.StartsWith (cVideoPrefix) ? FitnessFileType.Video : FitnessFileType.Web
			});
		}

		private void ResolveFiles(string prefix, Action<List<string>> setKeys)
		{
			// The busy state is shared by all tabs, so every tab sees this fetch.
			SetBusy (true, "busy_getting_files");
			// AmazonService answers on the main thread.
			mAmazonService.ListBucketFiles (prefix,
				(files) => {
					SetBusy (false, string.Empty);
					var keys = new List<string> ();
					// Keys keep the order the service returns them in; nothing is sorted or
					// filtered.
					foreach (var file in files)
					{
						keys.Add (file.Key);
					}
					setKeys (keys);
				},
				(errorCode, errorMsg) => {
					SetBusy (false, string.Empty);
					// The stored list is not touched on error, so the screen keeps what it had.
					mMainViewModel.ShowNoticePopup ("Error: " + errorMsg, "Failed to get the files.  Please try again later.", "OK");
				});
		}
	}
}
