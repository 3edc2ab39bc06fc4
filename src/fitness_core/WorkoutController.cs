using System;
using System.Net;
using fitness_core.Datacontracts;
using System.Linq;

namespace fitness_core
{
	/// Controls flow logic for a single Workout.  Includes transition conditions,
	/// method calls for a Workout to compute relevant data, and delegate methods
	/// for views to call when something has occurred.  Data structures for the underlying
	/// Workout instance are unpacked here as appropriate for eliminating these computations
	/// within rendered views themselves.
	public class WorkoutController
	{
		private IWorkoutPlatformDelegate mWorkoutDelegate;

		/// <summary>
		/// Starts at -1 so that the first increment in BuildViews or ShowNextMovement lands on
		/// index 0.
		/// </summary>
		private int mCurrentMovement = -1; // current index of movement in workout. needs to be prior.
		/// <summary>
		/// During a rest the video shows the next movement, so this index is mCurrentMovement + 1.
		/// </summary>
		private int mVideoMovementIndex = -1; // index of video to play, can be ahead of current index (during rest)
		private bool mPlaying = false;
		private WorkoutObj mWorkout;
		private MainViewModel mMainViewModel;
		private IUserService mUserService;


		/// Build a Movement Controller with the requisite view based on the input workout
		public WorkoutController(WorkoutObj workout, IWorkoutPlatformDelegate workoutDelegate)
		{
			mMainViewModel = ServiceContainer.Resolve<MainViewModel>();
			mUserService = ServiceContainer.Resolve<IUserService>();
			mWorkout = workout;
			mWorkoutDelegate = workoutDelegate;

			// Build action callbacks for events to occur from view
			System.Action closeButtonClicked = () => { this.OnCloseButtonClicked(); };
			System.Action backButtonClicked = () => { this.OnBackButtonClicked(); };
			System.Action forwardButtonClicked = () => { this.OnForwardButtonClicked(); };
			System.Action playButtonClicked = () => { this.OnTogglePlayButtonClicked(); };
			System.Action soundButtonClicked = () => { this.OnToggleSoundButtonClicked(); };

			mWorkoutDelegate.BuildTopHud(closeButtonClicked, backButtonClicked,
			                         forwardButtonClicked, playButtonClicked, soundButtonClicked);

			System.Action infoButtonClicked = () => { this.OnInfoButtonClicked(); };
			System.Action timerFinished = () => { this.MovementTimerFinished(); };
			mWorkoutDelegate.BuildBottomHud(infoButtonClicked, timerFinished);


			// Set Audio as necessary
			SettingsViewModel settingsViewModel = ServiceContainer.Resolve<SettingsViewModel>();
			mWorkoutDelegate.SetAudioState(settingsViewModel.IsAudioMuted);
		}

		public int CurrentMovement
		{ 
			get { return mCurrentMovement; }
		}

		public int VideoIndex
		{ 
			get { return mVideoMovementIndex; }
		}

		public bool IsPlaying
		{ 
			get { return mPlaying; }
		}

		/// Initialize the views starting with the first movement
		public void BuildViews()
		{
			// Ensure that UI is stacked corrected under the hood
			mWorkoutDelegate.InitializeWorkoutView();

			// Intentionally banking on the fact that you can't restart a workout - otherwise would
			// need logic here to restack views as neccessary
			for (int i = 0; i <= User.SharedUser.IndexInCurrentWorkout && i < mWorkout.movements.Count; i++)
			{
				mCurrentMovement += 1;
				mVideoMovementIndex = mCurrentMovement;
				if (mWorkout.movements[mCurrentMovement].IsRest)
				{
					// A rest in the last slot has no following movement to preview, so no view is
					// pushed for it.
					if (mCurrentMovement + 1 < mWorkout.movements.Count)
					{
						mVideoMovementIndex += 1;
						mWorkoutDelegate.ShowInformationalRestView(mWorkout.movements[mCurrentMovement].intervalActiveTimeInCentiseconds / 100, mCurrentMovement + 1, false);
					}
				}
				else

				{
					mWorkoutDelegate.ShowMovementView(mCurrentMovement, false); // FALSE = not animating
				}
                
				// Add in data entry views
                if(!mWorkout.movements[i].IsRest && (!mWorkout.movements[i].IsWarmup || mWorkout.IsFitTest)
				   && i <= User.SharedUser.IndexInCurrentWorkout)
				{
					ShowDataEntryView(false);
				}
			}

			// If we're at the beginning - then need to actually initialize current 
			// view, otherwise we need to also set play state
			if (mWorkoutDelegate.AtRootView())
			{
				ShowNextMovement(false);     
			}
			else
			{
				// If the resume leaves a data-entry view on top, the workout stays paused until
				// the data is entered.
				if (mWorkoutDelegate.GetTopViewType() != WorkoutViewType.DataEntry)
				{
					mWorkoutDelegate.IndicateMovement(mCurrentMovement, mVideoMovementIndex);
					SetIsPlaying(true);
				}
			}
		}

		/// Show the next view, whether an exercise or a rest view, and indicate
		/// the movmeent with the appropriate action
		public void ShowNextMovement(bool animated)
		{
			// Go to next movement and show it
			mCurrentMovement += 1;
			SetIsPlaying(false);
			mVideoMovementIndex = mCurrentMovement;

			if (mCurrentMovement < mWorkout.movements.Count)
			{
				if (mWorkout.movements[mCurrentMovement].IsRest)
				{
					if (mCurrentMovement + 1 < mWorkout.movements.Count)
					{
						// Progress is persisted only at rest boundaries, so a resume restarts from
						// the last rest.
						User.SharedUser.IndexInCurrentWorkout = mCurrentMovement;
						User.Save();

						mVideoMovementIndex += 1;
						mWorkoutDelegate.ShowInformationalRestView(mWorkout.movements[mCurrentMovement].intervalActiveTimeInCentiseconds / 100, mCurrentMovement + 1, animated);
					}
				}
				else
				{
					mWorkoutDelegate.ShowMovementView(mCurrentMovement, animated);
				}

				if (mWorkoutDelegate.IndicateMovement(mCurrentMovement, mVideoMovementIndex))
				{
					SetIsPlaying(true);
				}
			}
			else
			{
				// COMPLETE!
				User.SharedUser.CompleteWorkout();

				SubmitWorkout(User.SharedUser.CurrentWorkout);
			}
		}

		/// <summary>
		/// On failure a Retry popup calls this method again with the same workout. The user state
		/// is reset only after a successful post.
		/// </summary>
		private void SubmitWorkout(UserWorkoutObj workout)
		{
			mWorkoutDelegate.OnBusyChanged(true, "busy_submitting_workout", true);

			mUserService.PostUserWorkout(workout,
				() =>
				{
					mWorkoutDelegate.OnBusyChanged(false, string.Empty, true);

					User user = User.SharedUser;
					// Finishing the fit test sets CompletedFitTest. Any other workout sets
					// NeedsProgramUpdate instead.
					if (user.FitTest != null && user.CurrentWorkout.workoutName == user.FitTest.workoutName)
					{
						user.CompletedFitTest = true; 
					}
					else
					{
						User.SharedUser.NeedsProgramUpdate = true; 
					} 

					User.SharedUser.ResetCurrentWorkout();
					User.Save();

					mWorkoutDelegate.OnWorkoutSubmitted();

					WorkoutTabViewModel workoutTabViewModel = ServiceContainer.Resolve<WorkoutTabViewModel>();
					workoutTabViewModel.ResolveWorkout(false); // background thread, prefetch in case we have a free workout
				},
				(HttpStatusCode statusCode, string errorMsg) =>
				{
					mWorkoutDelegate.OnBusyChanged(false, string.Empty, true);
					mMainViewModel.ShowCancellableAlertPopup("Error: " + errorMsg, "Failed to submit workout to server.  Please try again later.", "Retry", 
						() =>
						{
							SubmitWorkout(workout);
						});
				}
			);
		}

		/// The rest has just finished, update logs and keep rolling
		public void RestFinished(bool skipped)
		{
			MovementObj currMovement = mWorkout.movements[mCurrentMovement];
			// 2 seconds at the beginning, -1
			if (currMovement.positionInWorkout < 0) {
				ShowNextMovement (true);
				return;
			} else {
				UserMovementObj userMovement = User.SharedUser.GetUserMovementByPosition (currMovement.positionInWorkout);
				userMovement.difficulty = (int)UserMovementObj.DifficultyRating.MAYBE;
				if (skipped) {
					userMovement.intervalTimeInCentiseconds = currMovement.intervalActiveTimeInCentiseconds - mWorkoutDelegate.GetMovementTime () * 100;
				} else {
					userMovement.intervalTimeInCentiseconds = currMovement.intervalActiveTimeInCentiseconds;
				}

				MovementDataEntered (userMovement);
			}
		}

		/// The data for a movement has been entered (whether an exercise or a rest movement)
		/// after the Datacontracts.MovementHistoryObj converter has been called to convert
		/// about view into an input packet.
		public void MovementDataEntered(UserMovementObj mov)
		{
			// Deal with exercise and load regression if necessary
			ExerciseObj regression = null;
			bool tooHard = false;

			// Handle user skipping manually without doing anything
			if (mCurrentMovement >= mWorkout.movements.Count) {
				return;
			}
			
			bool isWarmUp = mWorkout.movements [mCurrentMovement].IsWarmup && !mWorkout.IsFitTest;

			if (!isWarmUp)
			{
				// HARD demotes whatever exercise is actually in use (the current regression, or
				// else the base exercise). EASY promotes it. After either, the resulting
				// regression is fetched again.
				if (mov.difficulty == (int)UserMovementObj.DifficultyRating.HARD)
				{
					// First lighten the load, then check if the regression is too easy - if so then decrement
					// the reps as necessary until there has been a successful lighten or a regression
					tooHard = true;
					ExerciseObj useExercise = User.SharedUser.GetExerciseRegression(mWorkout.movements[mCurrentMovement].exercise.exerciseName);
					ExerciseObj exercise = useExercise == null ? mWorkout.movements[mCurrentMovement].exercise : useExercise;
					User.SharedUser.FailedExercise(exercise);
					regression = User.SharedUser.GetExerciseRegression(exercise.exerciseName);
				}
				else if (mov.difficulty == (int)UserMovementObj.DifficultyRating.EASY)
				{
					ExerciseObj progressedUseExercise = User.SharedUser.GetExerciseRegression(mWorkout.movements[mCurrentMovement].exercise.exerciseName);
					ExerciseObj progressedExercise = progressedUseExercise == null ? mWorkout.movements[mCurrentMovement].exercise : progressedUseExercise;
					User.SharedUser.BeatExercise(progressedExercise);
					regression = User.SharedUser.GetExerciseRegression(progressedExercise.exerciseName);
				}

				// A new regression means the user restarts this movement with the replacement
				// exercise instead of moving on.
				if (regression != null)
				{
					// Stop playing and hide non-data entry views
					SetIsPlaying(false);
					ShowRegressionInPlace(regression.exerciseNameLocalized, tooHard);
					// -1 is not a DifficultyRating value, so the regression alert will not be
					// raised again for this record.
					mov.difficulty = -1; // so we don't show the regression alert again
					
					// Now prepare the new movement information
					mov.intervalTimeInCentiseconds = mWorkout.movements[mCurrentMovement].intervalActiveTimeInCentiseconds;
					MovementObj currentMovement = mWorkout.movements[mCurrentMovement];

					// Ladders and fit tests keep the planned reps. Other circuits switch to the
					// regression's initial reps and timing, e.g. 10 reps × 300 cs gives 3000 cs.
					if (currentMovement.circuitType == CircuitType.Ladder || mWorkout.IsFitTest)
					{
						mov.reps = mWorkout.movements[mCurrentMovement].targetReps;
					}
					else
					{
						User.SharedUser.SetExerciseRepsForMovement(currentMovement, regression.exerciseName, regression.InitialReps);
						mov.intervalTimeInCentiseconds = regression.InitialReps * regression.TimeToCompleteEasyRepInCentiseconds;
						currentMovement.intervalActiveTimeInCentiseconds = mov.intervalTimeInCentiseconds;
						User.SharedUser.SetExerciseTimeForMovement(currentMovement, regression.exerciseName, mov.intervalTimeInCentiseconds);
						mov.reps = regression.InitialReps;
						currentMovement.targetReps = regression.InitialReps;
					}
						
						User.SharedUser.WorkoutMovementCompleted(mov, mCurrentMovement);
					
					// Don't show next movement - the regression handler will take care of that
					return;
				}
			}
				
			// Normal case - just continue to next movement because no changes were necessary
			User.SharedUser.WorkoutMovementCompleted(mov, mCurrentMovement);
			ShowNextMovement(true);
		}

		/// Show the regression in-place at the currently stacked view
		public void ShowRegressionInPlace(string regression, bool tooHard)
		{
			string regressionMessage = "That may have been a little too " + (tooHard ? "hard" : "easy") + ".  Let's try " + regression + " instead.";

			mWorkoutDelegate.OnShowAlert("Whoah!", regressionMessage, "Got it!",
				() =>
				{
					// Pop the stack back to whatever is at the lowest rest alert level
					while (!mWorkoutDelegate.AtRootView() && mWorkoutDelegate.GetTopViewType() != WorkoutViewType.Rest)
					{
						mWorkoutDelegate.GoBack(false);
					}
					// Now tell the current view to refresh itself and play
					mCurrentMovement -= 1;
					mVideoMovementIndex = mCurrentMovement + 1;
					if (mWorkoutDelegate.IndicateMovement(mCurrentMovement, mVideoMovementIndex))
					{
						SetIsPlaying(true);
					}
				});
		}

		private void ShowDataEntryView(bool animated)
		{
			// The "TakePulse" exercise gets a dedicated pulse entry view instead of the generic
			// data entry view.
			if (mWorkout.movements[mCurrentMovement].exercise.exerciseName == "TakePulse")
			{
				mWorkoutDelegate.ShowPulseEntryView(mCurrentMovement, animated);
			}
			else
			{
				mWorkoutDelegate.ShowDataEntryView(mCurrentMovement, animated);
			}
		}
			
		/// Callback when a movement's timer finishes, shows the data entry view
		public void MovementTimerFinished()
		{
			// The timer can only complete during instruction (initiating data entry) or during rest (at which time we need to update a bit more before data entry)
			if (mWorkoutDelegate.GetTopViewType() == WorkoutViewType.Instructional)
			{
				if (!mWorkout.movements[mCurrentMovement].IsWarmup || mWorkout.IsFitTest)
				{
					ShowDataEntryView(true);
				}
				else
				{
					ShowNextMovement(true);
				}
			}
			else if (mWorkoutDelegate.GetTopViewType() == WorkoutViewType.Rest)
			{
				RestFinished(false);
			}
		}

		/// Starts or pauses playing both the timers AND the views' videos indided
		public void SetIsPlaying(bool playing)
		{
			// Idempotent: when the state does not change, the delegate and timers are left alone.
			if (playing == mPlaying)
			{
				return;
			}

			mPlaying = playing;
			mWorkoutDelegate.SetPlayState(mPlaying);

			if (mPlaying)
			{
				mWorkoutDelegate.StartTimers();
			}
			else
			{
				mWorkoutDelegate.StopTimers();
			}
		}


		///
		/// Callbacks from soft buttons
		///
		public void OnCloseButtonClicked()
		{
			mWorkoutDelegate.StopTimers();
			mWorkoutDelegate.CleanUp();
			mWorkoutDelegate.OnWorkoutClosed();

		}

		public void OnBackButtonClicked()
		{
			System.Console.WriteLine("BACK CLICKED");
			int time = mWorkoutDelegate.GetMovementTime ();
			// Ignores presses made in the first seconds of a timer, 1 or 2 on the clock.
			if (time > 0 && time < 3) {
				return;
			}
			
			if (mCurrentMovement > 0)
			{
				// Go to previous movement and show it 
				if (mWorkoutDelegate.GetTopViewType () == WorkoutViewType.Instructional || mWorkoutDelegate.GetTopViewType () == WorkoutViewType.Rest) {
					mCurrentMovement -= 1;
				}
			}

			SetIsPlaying(false);
			mWorkoutDelegate.GoBack(true);

			if ((mWorkoutDelegate.GetTopViewType() == WorkoutViewType.Instructional) || (mWorkoutDelegate.GetTopViewType() == WorkoutViewType.Rest))
			{
				mVideoMovementIndex = mCurrentMovement;
				if (mWorkoutDelegate.GetTopViewType () == WorkoutViewType.Rest) {
					mVideoMovementIndex += 1;
				}


				mWorkoutDelegate.IndicateMovement(mCurrentMovement, mVideoMovementIndex);
				SetIsPlaying(true);
			}
			else
			{
				// After the pop a data-entry view is on top, so playback stays paused and the
				// movement info is cleared.
				mVideoMovementIndex = mCurrentMovement;
				mWorkoutDelegate.IndicateMovement(mCurrentMovement, mVideoMovementIndex);
				mWorkoutDelegate.ClearMovementInfo();

			}
		}

		public void OnForwardButtonClicked()
		{
			System.Console.WriteLine("FORWARD CLICKED");
			WorkoutViewType topViewType = mWorkoutDelegate.GetTopViewType();

			// Ignores skips when the clock reads 1. On the last movement, skipping past data entry
			// is blocked because that entry triggers the workout submission.
			if (mWorkoutDelegate.GetMovementTime () > 0 && mWorkoutDelegate.GetMovementTime () < 2) {
				return;
			}
			else if (mCurrentMovement == mWorkout.movements.Count - 1 && mWorkoutDelegate.GetTopViewType () == WorkoutViewType.DataEntry) {
				return;
			}

			mWorkoutDelegate.OnSkippedCurrentView();

			if (topViewType == WorkoutViewType.Instructional)
			{
				if (!mWorkout.movements[mCurrentMovement].IsWarmup || mWorkout.IsFitTest)
				{
					ShowDataEntryView(true);
				}
				else
				{
					ShowNextMovement(true);
				}
			}
			else if (topViewType == WorkoutViewType.Rest)
			{
				RestFinished(true);
			}
		}

		public void OnTogglePlayButtonClicked()
		{
			System.Console.WriteLine("TOGGLE PLAY CLICKED");
			if (mWorkoutDelegate.GetTopViewType() != WorkoutViewType.DataEntry)
			{
				SetIsPlaying(!mPlaying);
			}
		}

		public void OnToggleSoundButtonClicked()
		{
			System.Console.WriteLine("TOGGLE SOUND CLICKED");
			SettingsViewModel settingsViewModel = ServiceContainer.Resolve<SettingsViewModel>();
			settingsViewModel.IsAudioMuted = !settingsViewModel.IsAudioMuted;

			mWorkoutDelegate.SetAudioState(settingsViewModel.IsAudioMuted);
		}

		public void OnInfoButtonClicked()
		{
			System.Console.WriteLine("TOGGLE INFO");
		}

		public void OnMovementCompleteClicked(string completeType)
		{
			System.Console.WriteLine("MOVEMENT COMPLETE: " + completeType);

			ShowNextMovement(true);
		}
	}
}
