using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Runtime;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Graphics;
using Android.Media;
using Android.Views.Animations;

using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

using fitness_core;
using fitness_core.Datacontracts;
using System.IO;
using DK.Ostebaronen.Droid.ViewPagerIndicator;
using Java.Lang;
using Android.Support.V4.Content;

namespace fitness_android
{
	[Activity(Label = "WorkoutActivity")]			
	public class WorkoutActivity : ActivityBase, IWorkoutPlatformDelegate
	{
		#region Static Accessors

		private static WorkoutActivity sWorkoutActivity;
		
		public static MovementObj GetMovement(int movement)
		{
			return sWorkoutActivity.mWorkout.movements[movement];
		}

		public static WorkoutController GetController()
		{
			return sWorkoutActivity.mWorkoutController;
		}

		#endregion

		#region Activity Lifecycle

		protected override void OnCreate(Bundle bundle)
		{
			// Overlay the action bar on the content
			RequestWindowFeature (WindowFeatures.ActionBarOverlay);
			Window.AddFlags(WindowManagerFlags.KeepScreenOn);

			sWorkoutActivity = this;

			base.OnCreate (bundle);

			mPendingAssetDownloads = new List<string>();
			mAssetNotificationReceiver = new AssetBroadcastReceiver(this);
			LocalBroadcastManager.GetInstance (this).RegisterReceiver(mAssetNotificationReceiver, new IntentFilter("ASSET_DOWNLOADED"));
			mViewTypeStack = new Stack<WorkoutViewType>();

			SetContentView (Resource.Layout.Workout);

			// Grab current workout to display
			WorkoutTabViewModel wvm = ServiceContainer.Resolve<WorkoutTabViewModel>();
			mWorkout = wvm.Workout.GetAdjustedWorkout();
			mWorkoutOverview = mWorkout.GetOverview(true);

			ActionBar.SetHomeButtonEnabled(false);
			ActionBar.SetDisplayShowHomeEnabled(false);
			ActionBar.SetDisplayShowTitleEnabled(false);
			ActionBar.SetDisplayShowCustomEnabled(true);
			ActionBar.SetCustomView(Resource.Layout.WorkoutActionBar);
			ActionBar.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.ActionBar));

			mWorkoutController = new WorkoutController(mWorkout, this);

			// It is important that the controller begins building the view pipeline, since there are
			// order dependencies between the various screens and the HUD.
			mWorkoutController.BuildViews();
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			LocalBroadcastManager.GetInstance(this).UnregisterReceiver(mAssetNotificationReceiver);
			// A broadcast sent before the unregister still arrives: it finds nothing pending.
			mPendingAssetDownloads.Clear();
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			CleanUp ();
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			ServiceContainer.Resolve<MainViewModel>().ShowingAlert += OnShowAlert;
		}

		protected override void OnPause ()
		{
			base.OnPause ();
			ServiceContainer.Resolve<MainViewModel>().ShowingAlert -= OnShowAlert;
		}

		public override bool OnTouchEvent (MotionEvent e)
		{
			if (e.Action == MotionEventActions.Down)
			{
				ToggleHUD();
				return true;
			}
			return base.OnTouchEvent (e);
		}

		public override void OnBackPressed ()
		{
			mWorkoutController.OnBackButtonClicked();
		}

		#endregion

		#region Private Methods

		private void AddFragment(WorkoutFragment fragment, bool animated)
		{
			var t = FragmentManager.BeginTransaction ();
			t.Replace (Resource.Id.FragmentFrame, fragment);
			if(animated)
			{
				t.SetTransition(FragmentTransit.FragmentOpen);
			}
			else
			{
				t.SetTransition(FragmentTransit.None);
			}
			t.AddToBackStack (null);
			t.Commit ();

			mViewTypeStack.Push(fragment.GetViewType());
			ConfigureViewForNewFragment();
		}

		public void GoBack(bool animated)
		{
			// Since we've preloaded a view, go back one additional view to update it.
			// When we reach the first view, though, we want to go back one more.
			if (FragmentManager.BackStackEntryCount > 1)
			{
				mViewTypeStack.Pop();

				if (animated)
				{
					FragmentManager.PopBackStack();
				}
				else
				{
					FragmentManager.PopBackStackImmediate();
				}

				ConfigureViewForNewFragment();
			}
			else
			{
				mWorkoutController.OnCloseButtonClicked();
			}
		}

		private void ConfigureViewForNewFragment()
		{
			WorkoutViewType type = mViewTypeStack.Peek();

			if (type == WorkoutViewType.Movement)
			{
				HideHUD();
			}
			else
			{
				ShowHUD();
			}

			FrameLayout fragmentFrame = FindViewById<FrameLayout>(Resource.Id.FragmentContainer);
			if (type == WorkoutViewType.DataEntry || type == WorkoutViewType.Rest)
			{
				fragmentFrame.Visibility = ViewStates.Visible;
			}
			else
			{
				fragmentFrame.Visibility = ViewStates.Invisible;
			}
		}

		#endregion

		#region Internal API

		public void InitializeWorkoutView()
		{
		}
		
		public void BuildTopHud(Action closeCallback, Action backCallback, Action forwardCallback, 
		                        Action togglePlayCallback, Action toggleSoundCallback)
		{
			var closeButton = ActionBar.CustomView.FindViewById(Resource.Id.CloseButton) as ImageButton;
			closeButton.Click += (object sender, EventArgs e) => {
				closeCallback();
			};

			var backButton = ActionBar.CustomView.FindViewById(Resource.Id.BackButton) as ImageButton;
			backButton.Click += (object sender, EventArgs e) => {
				backCallback();
			};

			var playButton = ActionBar.CustomView.FindViewById(Resource.Id.PlayButton) as ImageButton;
			playButton.Click += (object sender, EventArgs e) => {
				togglePlayCallback();
			};

			var forwardButton = ActionBar.CustomView.FindViewById(Resource.Id.ForwardButton) as ImageButton;
			forwardButton.Click += (object sender, EventArgs e) => {
				forwardCallback();
			};

			var soundButton = ActionBar.CustomView.FindViewById(Resource.Id.SoundButton) as ImageButton;
			soundButton.Click += (object sender, EventArgs e) => {
				toggleSoundCallback();
			};
		}

		public void BuildBottomHud(Action infoCallback, Action timerCompleteCallback)
		{
			// Callback for when the movement timer completes. Ugly, but much better than hacking this in terms of a View dependency.
			mTimerCompleteCallback = timerCompleteCallback;

			// Build workout meter
			mMeterBase = FindViewById<LinearLayout>(Resource.Id.WorkoutMeterBase);
			int totalMovements = mWorkout.movements.Count;
			int soFar = 0;
			
			DisplayMetrics dm = Resources.DisplayMetrics;
			int meterWidth = dm.WidthPixels - FitnessActivity.DPtoPX (50);
			
			foreach(WorkoutCircuitObj circuit in mWorkoutOverview.Circuits)
			{
				int movementsInCircuit = circuit.Movements.Count;
				float x = ((float)soFar / (float)totalMovements) * meterWidth;
				float width = (float)movementsInCircuit / (float)totalMovements * meterWidth;
				TextView section = new TextView(this);
				section.SetWidth((int)width);
				section.SetHeight (FitnessActivity.DPtoPX (100));
				int offset = section.GetOffsetForPosition((int)x, 0);
				
				section.SetBackgroundColor(WorkoutMeter.sSectionColors[circuit.WorkoutSection]);
				section.Alpha = 0.3f;
				mMeterBase.AddView(section);

				soFar += circuit.Movements.Count;
			}

			mMeterTop = FindViewById<LinearLayout>(Resource.Id.WorkoutMeterTop);
			mMeterTop.Alpha = 0.8f;
			mMeterTop.LayoutParameters.Width = 0;

			mMainTimer = new ADTimer(FindViewById<TextView>(Resource.Id.TotalTimer));
			mMainTimerController = new TimerController();
			
			mMainTimerController.OnTimerTicked += (int seconds) => {
				mMainTimer.SetFormattedTime(Util.GetFormattedTime (seconds));
				mMovementTimer.TimerView.RefreshDrawableState();
			};

			mMovementTimer = new ADTimer(FindViewById<TextView>(Resource.Id.MovementTimer));
			mMovementTimer.TimerView.Visibility = ViewStates.Visible;
			
			mMinimalHUDMovementTimer = new ADTimer(FindViewById<TextView>(Resource.Id.MovementTimerMinimalHUD));
			mMinimalHUDMovementTimer.TimerView.Visibility = ViewStates.Invisible;
			
			mMovementTimerController = new TimerController();

			mCircuit = FindViewById<TextView>(Resource.Id.Circuit);
		}
		
		public void ShowInformationalRestView(int seconds, int nextMovement, bool animated)
		{
			InformationalRestFragment fragment = new InformationalRestFragment ();
			Bundle args = new Bundle();
			args.PutInt("REST_SECONDS", seconds);
			args.PutInt("NEXT_MOVEMENT", nextMovement);
			fragment.Arguments = args;
			
			AddFragment (fragment, animated);
		}

		public void ShowMovementView (int movement, bool animated) 
		{
#if DEBUG
			Console.WriteLine ("SHOW MOVEMENT VIEW " + movement.ToString());
#endif
			MovementFragment fragment = new MovementFragment ();
			Bundle args = new Bundle ();
			args.PutInt ("MOVEMENT", movement);
			fragment.Arguments = args;

			AddFragment (fragment, animated);
			fragment.ShouldStartVideo = animated;
		}
		
		public void ShowDataEntryView(int movement, bool animated)
		{
#if DEBUG
			Console.WriteLine ("SHOW DATA ENTRY VIEW " + movement.ToString());
#endif
			ClearMovementInfo ();
			StopTimers();

			DataEntryFragment fragment = new DataEntryFragment ();
			Bundle args = new Bundle ();
			args.PutInt ("MOVEMENT", movement);
			fragment.Arguments = args;

			AddFragment (fragment, animated);
		}

		public void ShowPulseEntryView(int movement, bool animated)
		{
#if DEBUG
			Console.WriteLine ("SHOW PULSE ENTRY VIEW " + movement.ToString());
#endif
			ClearMovementInfo ();
			StopTimers();

			PulseEntryFragment fragment = new PulseEntryFragment ();
			Bundle args = new Bundle ();
			args.PutInt ("MOVEMENT", movement);
			fragment.Arguments = args;

			AddFragment (fragment, animated);
		}
		
		public void ShowTransitionOverlay()
		{
		}

		public void OnSkippedCurrentView()
		{
			WorkoutFragment fragment = FragmentManager.FindFragmentById (Resource.Id.FragmentFrame) as WorkoutFragment;
			if (fragment != null)
			{
				fragment.OnSkipped ();
			}
		}
		
		public void ClearMovementInfo ()
		{
			mMovementTimer.TimerView.Visibility = ViewStates.Invisible;
		}

		public bool UpdateExerciseVideo(string exerciseName, bool shouldPlay)
		{
			string filename = Util.GetAdjustedVideoFilename(exerciseName);
			string filepath = Util.GetStorageDir() + "/" + filename + ".mp4";

			FrameLayout videoContainer = FindViewById<FrameLayout>(Resource.Id.VideoContainer);
			VideoView videoView = FindViewById<VideoView>(cVideoViewId);

			// Don't reset state if we are already on the correct video.
			if (videoView != null && mCurrentExerciseVideo == filepath)
			{
				return true;
			}

			if (videoView != null)
			{
				videoView.StopPlayback();
				videoContainer.RemoveView(videoView);
				videoView.Dispose();
			}

			if (mMediaPlayer != null)
			{
				mMediaPlayer.Release();
				mMediaPlayer = null;
			}

			// Download asset if necessary
			if (!System.IO.File.Exists(filepath))
			{
				// If taking pulse, fallback on image
				if (exerciseName == "TakePulse")
				{
					return true;
				}

				IAssetService assetService = ServiceContainer.Resolve<IAssetService>();
				string fileAsset = "videos/exercises/" + filename + ".mp4";
				string soundAsset = "sounds/exercises/" + filename + ".ogg";
				assetService.PrioritizeAsset(fileAsset);
				assetService.PrioritizeAsset(soundAsset);
				mPendingAssetDownloads.Add(soundAsset);
				mPendingAssetDownloads.Add(fileAsset);
				return false;
			}
			
			// Create view and fragment
			videoView = new VideoView(this);
			videoView.Id = cVideoViewId;
			videoContainer.AddView(videoView);
			mCurrentExerciseVideo = filepath;
			videoView.SetVideoPath(filepath);
			videoView.Prepared += (object sender, EventArgs e) => {
				mMediaPlayer = (sender as MediaPlayer);
				if (mMediaPlayer != null)
				{
					mMediaPlayer.SetVolume(0.0f, 0.0f);

					// Adjust the frame size - adjust for size of view.
					int frameWidth = System.Math.Max(videoContainer.Width, videoContainer.Height);
					int frameHeight = System.Math.Min(videoContainer.Width, videoContainer.Height);
					int width  = mMediaPlayer.VideoWidth;
					int height = mMediaPlayer.VideoHeight;
					int adjustedLeft   = (frameWidth  - mMediaPlayer.VideoWidth)  / 2;
					int adjustedTop    = (frameHeight - mMediaPlayer.VideoHeight) / 2;
					FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams( ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
					layoutParams.Gravity = GravityFlags.Center;
					videoView.LayoutParameters = layoutParams;
					videoView.Layout( adjustedLeft, adjustedTop, adjustedLeft + mMediaPlayer.VideoWidth, adjustedTop + mMediaPlayer.VideoHeight);

					// Loop video for workout view; a paused workout starts it from SetPlayState.
					mMediaPlayer.Looping = true;
					if (shouldPlay)
					{
						mMediaPlayer.Start();
					}
				}
			};
			
			return true;
		}
		
		public bool IndicateMovement (int currentMovement, int videoIndex)
		{
			MovementObj nextMovement = mWorkout.movements[videoIndex];
			ExerciseObj regression = User.SharedUser.GetExerciseRegression(nextMovement.exercise.exerciseName);
			ExerciseObj selectedExercise = regression == null ? nextMovement.exercise : regression;
			if (!UpdateExerciseVideo(selectedExercise.exerciseName, mWorkoutController.IsPlaying))
			{
				OnBusyChanged(true, string.Format(Localization.Lookup ("busy_downloading_asset"), selectedExercise.exerciseNameLocalized), false);
				return false;
			}
			else
			{
				OnBusyChanged(false, string.Empty);
			}

			int totSeconds = 0;
			for (int i = currentMovement; i < mWorkout.movements.Count; ++i)
			{
				// Intentional integer divisions, because if we use seconds with decimals
				// it gets all jacked up.
				totSeconds += mWorkout.movements[i].intervalActiveTimeInCentiseconds / 100;
			}
			
			mMainTimerController.Seconds = totSeconds;
			mMainTimer.SetFormattedTime(Util.GetFormattedTime (totSeconds));
				
			BuildMovementTimer (mWorkout.movements [currentMovement]);
			mMovementTimerController.Seconds = mWorkout.movements[currentMovement].intervalActiveTimeInCentiseconds / 100;
			mMovementTimer.SetFormattedTime(Util.GetFormattedTime (mMovementTimerController.Seconds));	
			mMinimalHUDMovementTimer.SetFormattedTime (Util.GetFormattedTime (mMovementTimerController.Seconds));
			UpdateMovementTimerPosition();

			// Just a workaround
			int index = currentMovement;
			if (mWorkout.movements [currentMovement].IsRest) {
				index++;		
			} 

			WorkoutCircuitObj circuit = mWorkoutOverview.GetCircuitForMovementIndex (index);
			int repeats = circuit.Repetitions;
			int repeat = (index - circuit.StartMovement) / (circuit.Movements.Count / repeats) + 1;
			mCircuit.Text = Localization.Lookup (circuit.WorkoutSection.ToString () + 
			                                     (mWorkout.IsFitTest ? "_fittest" : string.Empty));
			if (repeats > 1)
			{
				mCircuit.Text += " " + Localization.Lookup("workout_circuit_suffix") + " " + repeat + " of " + repeats;
			}

			return true;
		}

		public void OnAssetDownloadCompleted(string assetName)
		{
			if (mPendingAssetDownloads.Contains(assetName))
			{
				mPendingAssetDownloads.RemoveAll((string name) => { return name == assetName; } );

				// When we have downloaded the last asset, update the video to show we have the asset.
				// Because each next movement may have two assets, and because there is not a 1:1 mapping
				// of movements to assets, wait for both assets before updating the exercise video.
				// It doesn't matter which asset definitively triggers the update, though we'll use the
				// video to impose the order.
				// Not past the last movement: a download asked for by an earlier movement can end then.
				if (mPendingAssetDownloads.Count == 0 && mWorkoutController.VideoIndex < mWorkout.movements.Count)
				{
					// Remove the busy spinner and refresh the exercise video
					OnBusyChanged(false, string.Empty);
					IndicateMovement(mWorkoutController.CurrentMovement, mWorkoutController.VideoIndex);
					
					// Let it play
					mWorkoutController.SetIsPlaying(true);
				}
			}
		}

		public void UpdateMovementTimerPosition ()
		{			
			float movementPercentage = (float)(mWorkoutController.CurrentMovement+1) / (float)mWorkout.movements.Count;
			
			mMeterBase.Measure (0, 0);
			int width = mMeterBase.MeasuredWidth;
			
			float userPosition = width * movementPercentage;
			
			ViewGroup.LayoutParams param = mMeterTop.LayoutParameters;
			param.Width = (int)userPosition;
			mMeterTop.LayoutParameters = param;
			
			mMovementTimer.TimerView.Measure (0, 0);
			FrameLayout hudTopContainer = FindViewById<FrameLayout> (Resource.Id.WorkoutHudTopContainer);
			float videoY = hudTopContainer.GetY ();
			int timerY = (int)(videoY - mMovementTimer.TimerView.MeasuredHeight);
			mMovementTimer.TimerView.SetY (timerY - 5);
			
			LinearLayout workoutTopContainer = FindViewById<LinearLayout> (Resource.Id.WorkoutTopContainer);
			float workoutX = workoutTopContainer.GetX ();
			float timerX = mMeterTop.LayoutParameters.Width + workoutX - 25;
			mMovementTimer.TimerView.SetX (timerX);
		}

		#endregion

		#region Private Helpers
		
		private void ToggleHUD()
		{
			// Do not allow player to hide HUD when entering a data entry view
			if (mViewTypeStack.Peek() != WorkoutViewType.DataEntry)
			{
				if (ActionBar.IsShowing)
				{
					HideHUD();
				}
				else
				{
					ShowHUD();
				}
			}
		}

		private void ShowHUD()
		{
			FrameLayout hudTopContainer = FindViewById<FrameLayout>(Resource.Id.WorkoutHudTopContainer);
			hudTopContainer.Visibility = ViewStates.Visible;
			mMinimalHUDMovementTimer.TimerView.Visibility = ViewStates.Invisible;
			mMovementTimer.TimerView.Visibility = ViewStates.Visible;

			ActionBar.Show();
		}

		private void HideHUD()
		{
			FrameLayout hudTopContainer = FindViewById<FrameLayout> (Resource.Id.WorkoutHudTopContainer);
			hudTopContainer.Visibility = ViewStates.Invisible;
			mMinimalHUDMovementTimer.TimerView.Visibility = ViewStates.Visible;
			mMovementTimer.TimerView.Visibility = ViewStates.Invisible;

			ActionBar.Hide();
		}

		#region Timers
		
		private void BuildMovementTimer(MovementObj movement)
		{
			if (mMovementTimerController != null)
			{
				mMovementTimerController.Stop ();
				mMovementTimerController = null;
			}

			mMovementTimerController = new TimerController ();
			
			mMovementTimerController.OnTimerFinished += () => {
				mTimerCompleteCallback();
			};
			
			mMovementTimerController.OnTimerTicked += (int seconds) => {
				
				mMovementTimer.SetFormattedTime (Util.GetFormattedTime (seconds));
				mMovementTimer.TimerView.RefreshDrawableState();
				
				mMinimalHUDMovementTimer.SetFormattedTime (Util.GetFormattedTime (seconds));
				mMinimalHUDMovementTimer.TimerView.RefreshDrawableState();

				// Play coaching cues
				bool isLastMovement = movement.positionInWorkout == mWorkout.movements[mWorkout.movements.Count-1].positionInWorkout;
				string cueToPlay = string.Empty;
				if (seconds > 3 || (!movement.IsRest && !isLastMovement))
				{
					cueToPlay = seconds + "_seconds";
				}
				else if(seconds == 2 && movement.IsRest)
				{
					cueToPlay = "ready_go";
				}
				else if (seconds == 0)
				{
					if (isLastMovement)
					{
						cueToPlay = "workout_complete";
					}				
				}

				if (AudioPlayer.SharedPlayer.HasCue(cueToPlay))
				{
					AudioPlayer.SharedPlayer.PlayCue(cueToPlay);
				}
			};
		}

		public void CleanUp()
		{
			StopTimers ();
		}

		public void SetPlayState(bool playing)
		{
			var playButton = ActionBar.CustomView.FindViewById(Resource.Id.PlayButton) as ImageButton;
			if (playing)
			{
				playButton.SetBackgroundResource (Resource.Drawable.ActionBarPause);
				StartTimers();
			}
			else
			{
				playButton.SetBackgroundResource (Resource.Drawable.ActionBarPlay);
				StopTimers ();
			}

			VideoView videoView = FindViewById<VideoView>(cVideoViewId);
			if (videoView != null)
			{
				if (playing)
				{
					videoView.Start();
				}
				else
				{
					videoView.Pause();
				}
			}
		}

		public void SetAudioState(bool muted)
		{
		}

		public WorkoutViewType GetTopViewType()
		{
			return mViewTypeStack.Peek();
		}

		public bool AtRootView()
		{
			// Committed fragments reach the back stack only on the looper's next turn; the view
			// types are pushed at once, so a resume's restacked views count here.
			return mViewTypeStack.Count == 0;
		}

		public void StartTimers()
		{
			Console.WriteLine ("STARTING");
			mMainTimerController.Start();
			if (mMovementTimerController != null)
			{
				mMovementTimerController.Start();
			}
		}

		public void StopTimers()
		{
			Console.WriteLine ("STOPPING");
			mMainTimerController.Stop();
			if (mMovementTimerController != null)
			{
				mMovementTimerController.Stop();
			}
		}

		public int GetMovementTime()
		{
			int retVal = -1;
			if (mMovementTimerController != null)
			{
				retVal = mMovementTimerController.Seconds;
			}
			return retVal;
		}
		#endregion

		public void OnWorkoutSubmitted()
		{
			ServiceContainer.Resolve<MainViewModel>().ShowMainHub("home/achievements");
		}

		public void OnWorkoutClosed()
		{
			ActivityFactory.ShowMainHub(this, "workout");
		}

		public void OnBusyChanged(bool isBusy, string taskName, bool localizeText=true)
		{
			View activityRoot = FindViewById(Android.Resource.Id.Content);
			if (isBusy)
			{
				ActivityFactory.ShowLoadingOverlayOnView(activityRoot, taskName, localizeText);
			}
			else
			{
				ActivityFactory.HideLoadingOverlayOnView(activityRoot);
			}
		}

		private void OnShowAlert(object sender, AlertEventArgs e)
		{
			ActivityFactory.ShowAlert(this, e);
		}

		public void OnShowAlert(string title, string text, string buttonText, Action action)
		{
			
			var args = new AlertEventArgs();
			args.Title = title;
			args.Text = text;
			args.PositiveButtonText = buttonText;
			args.NegativeButtonText = Localization.Lookup("cancel");
			args.PositiveAction = action;
				
			ActivityFactory.ShowAlert(this, args);
		}

		#endregion

		#region Members

		public class AssetBroadcastReceiver : BroadcastReceiver
		{
			private WorkoutActivity mActivity;
			public AssetBroadcastReceiver(WorkoutActivity activity)
			{
				mActivity = activity;
			}

			public override void OnReceive (Context context, Intent intent)
			{
				string assetName = intent.GetStringExtra ("ASSET_NAME");
				mActivity.OnAssetDownloadCompleted (assetName);
			}
		}

		private WorkoutController mWorkoutController;
		private WorkoutObj mWorkout;

		private LinearLayout mMeterTop;
		private LinearLayout mMeterBase;
		private TextView mCircuit;

		private ADTimer mMainTimer;
		private ADTimer mMovementTimer;
		private ADTimer mMinimalHUDMovementTimer;
		private TimerController mMainTimerController;
		private TimerController mMovementTimerController;
		
		private Action mTimerCompleteCallback;
		
		private MediaPlayer mMediaPlayer;
		private List<string> mPendingAssetDownloads;
		private AssetBroadcastReceiver mAssetNotificationReceiver;

		private WorkoutOverviewObj mWorkoutOverview;
		private Stack<WorkoutViewType> mViewTypeStack;

		private string mCurrentExerciseVideo = string.Empty;

		// This MUST be unique since we may remove/recreate this object
		// from the parent view
		private const int cVideoViewId = 12345;
		#endregion
	}
}
