using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using fitness_core.Datacontracts;

namespace fitness_core
{
	/// <summary>
	/// The workout tab: the user's next workout (the fit test until it is done, then the program's
	/// next day, fetched again on every start since neither is saved) and its asset downloads. A
	/// workout may start when it is the fit test or the user is subscribed.
	/// </summary>
	public class WorkoutTabViewModel : TabViewModelBase
	{
		private IWorkoutService mWorkoutService;
		private IAssetService mAssetService;
		private MainViewModel mMainViewModel;

		private WorkoutObj mWorkout;
		private bool mIsSubscribed;
		private int mNextDay;
		private DateTime mNextWorkout;
		private int mFilesDownloaded;
		private int mTotalFilesToDownload;
		private CancellationTokenSource mDownloadCancel;
		private string mResolvingFor;
		private bool mResolveAgain;

		public WorkoutTabViewModel()
		{
			mWorkoutService = ServiceContainer.Resolve<IWorkoutService> ();
			mAssetService = ServiceContainer.Resolve<IAssetService> ();
			mMainViewModel = ServiceContainer.Resolve<MainViewModel> ();
			Validate ();
		}

		public WorkoutObj Workout { get { return mWorkout; } }

		public int NextDay { get { return mNextDay; } }

		public DateTime NextWorkout { get { return mNextWorkout; } }

		public bool IsOnline { get; set; }

		public int FilesDownloaded { get { return mFilesDownloaded; } }

		public int TotalFilesToDownload { get { return mTotalFilesToDownload; } }

		public string CurrentDownloadText { get { return mFilesDownloaded + " of " + mTotalFilesToDownload; } }

		public void ResolveWorkout(bool showAnimation)
		{
			User user = User.SharedUser;
			mIsSubscribed = user.IsSubscribed;
			// One fetch at a time, for the user state it began with: a call while it runs (a log-in,
			// a submitted workout) is taken up when it ends if that state has changed since.
			string resolveFor = user.UUID + user.CompletedFitTest + (user.ProgramId <= 0 || user.NeedsProgramUpdate);
			if (mResolvingFor != null) { mResolveAgain |= resolveFor != mResolvingFor; return; }
			mResolvingFor = resolveFor;
			SetBusy (true, "busy_getting_program");
			Action<HttpStatusCode, string> failed = (statusCode, errorMsg) => Util.GetThreadDelegate ().RunOnMainThread (() => {
				SetBusy (false, string.Empty);
				mResolvingFor = null;
				mResolveAgain = false;
				mMainViewModel.ShowCancellableAlertPopup ("Error: " + errorMsg, "Failed to get your workout from the server.  Please try again later.", "Retry", () => { ResolveWorkout (showAnimation); });
			});
			if (!user.CompletedFitTest)
			{
				mWorkoutService.GetFitTest (user.UUID, (fitTest) => Util.GetThreadDelegate ().RunOnMainThread (() => {
					SetBusy (false, string.Empty);
					User.SharedUser.FitTest = fitTest;
					SetWorkout (fitTest);
					EndResolve ();
				}), failed);
			}
			else if (user.ProgramId <= 0 || user.NeedsProgramUpdate)
			{
				mWorkoutService.GenerateProgram (user.UUID, (program) => OnProgramReceived (program), failed);
			}
			else
			{
				mWorkoutService.GetProgram (user.UUID, (program) => OnProgramReceived (program), failed);
			}
		}

		public void StartWorkout()
		{
			if (!IsValid) { return; }
			User.SharedUser.StartWorkout (mWorkout);
			OnPerformedAction ("StartWorkout", null);
		}

		public void ResetWorkoutProgress()
		{
			User.SharedUser.ResetCurrentWorkout ();
			OnPerformedAction ("ResetWorkout", null);
		}

		/// <summary>
		/// Fetches each exercise's video and sound; files the host lacks are skipped.
		/// </summary>
		public void DownloadWorkoutAssets(WorkoutObj workout)
		{
			if (!Util.SupportsAssetDownloads ()) { return; }
			var assets = new List<string> ();
			foreach (string name in workout.GetExerciseQueue ())
			{
				assets.Add ("videos/exercises/" + name + ".mp4");
				assets.Add ("sounds/exercises/" + name + ".ogg");
			}
			mTotalFilesToDownload = assets.Count;
			mFilesDownloaded = 0;
			mDownloadCancel = new CancellationTokenSource ();
			SetBusy (true, "busy_loading_assets");
			OnPropertyChanged ("FilesDownloaded");
			mAssetService.PullAssets (assets,
				(file) => {
					mFilesDownloaded++;
					OnPropertyChanged ("FilesDownloaded");
				},
				() => EndDownloads (),
				(statusCode, errorMsg) => Util.GetThreadDelegate ().RunOnMainThread (() => {
					EndDownloads ();
					mMainViewModel.ShowNoticePopup ("Error: " + errorMsg, "Failed to download the workout videos.  Please try again later.", "OK");
				}),
				mDownloadCancel.Token);
		}

		public void CancelAssetDownloads()
		{
			if (mDownloadCancel != null)
			{
				mDownloadCancel.Cancel ();
				mDownloadCancel = null;
				EndDownloads ();
			}
		}

		public void UpdateSubscribedStatus(bool isSubscribed)
		{
			mIsSubscribed = isSubscribed;
			Validate ();
		}

		public void Clear()
		{
			CancelAssetDownloads ();
			mIsSubscribed = false;
			SetWorkout (null);
		}

		protected override void Validate()
		{
			ValidateProperty (() => mWorkout == null || !(mWorkout.IsFitTest || mIsSubscribed), "A subscription is needed for this workout");
			base.Validate ();
		}

		private void OnProgramReceived(UserProgramObj program)
		{
			Util.GetThreadDelegate ().RunOnMainThread (() => {
				SetBusy (false, string.Empty);
				User user = User.SharedUser;
				user.SetProgramObj (program);
				user.NeedsProgramUpdate = false;
				User.Save ();
				// No next workout means the program is complete.
				SetWorkout (user.GetNextWorkout ());
				EndResolve ();
			});
		}

		private void EndResolve()
		{
			mResolvingFor = null;
			if (mResolveAgain)
			{
				mResolveAgain = false;
				ResolveWorkout (false);
			}
		}

		private void SetWorkout(WorkoutObj workout)
		{
			if (workout != null)
			{
				Localization.UpdateExerciseLocalizations (workout);
			}
			mWorkout = workout;
			mNextDay = workout == null ? 0 : User.SharedUser.NextWorkoutDisplayNumber;
			mNextWorkout = User.SharedUser.NextWorkoutDate ?? DateTime.Now;
			Validate ();
			OnPropertyChanged ("NextDay");
			OnPropertyChanged ("NextWorkout");
			OnPropertyChanged ("Workout");
		}

		/// <summary>
		/// The downloads are over (done, failed or cancelled): the overlay hides once the count
		/// reaches the total.
		/// </summary>
		private void EndDownloads()
		{
			mTotalFilesToDownload = mFilesDownloaded;
			OnPropertyChanged ("FilesDownloaded");
			if (BusyMessage == "busy_loading_assets") { SetBusy (false, string.Empty); }
		}
	}
}
