/*
 * Screen operations a workout flow asks of the platform: building the top and bottom HUD with
 * callbacks for close, back, forward, play, sound, info and timer completion, and switching
 * between rest, movement, data-entry and pulse views. It also covers timers, exercise video, busy
 * state and alerts.
 */
using System;

namespace fitness_core
{
	public interface IWorkoutPlatformDelegate
	{
		void InitializeWorkoutView ();
		void BuildTopHud (Action closeCallback,
			Action backCallback,
			Action forwardCallback,
			Action togglePlayCallback,
			Action toggleSoundCallback);
		void BuildBottomHud (Action infoCallback, Action timerCompleteCallback);
		void ShowInformationalRestView (int seconds, int nextMovement, bool animated);
		void ShowMovementView (int movement, bool animated);
		void ShowDataEntryView (int movement, bool animated);
		void ShowPulseEntryView(int movement, bool animated);
		void ShowTransitionOverlay ();
		void OnSkippedCurrentView ();
		void ClearMovementInfo ();
		bool IndicateMovement (int currentMovement, int videoMovement);
		void CleanUp();
		void SetPlayState(bool playing);
		void SetAudioState(bool muted);
		void GoBack(bool animated);
		/// <summary>
		/// The result can't tell Instructional from Movement, because the two share one value.
		/// </summary>
		WorkoutViewType GetTopViewType ();
		bool AtRootView ();
		void StartTimers ();
		void StopTimers ();
		bool UpdateExerciseVideo(string exerciseName, bool shouldPlay);
		int GetMovementTime ();
		void OnWorkoutSubmitted();
		void OnWorkoutClosed();
		void OnBusyChanged(bool isBusy, string taskName, bool localizeText = true);
		void OnShowAlert(string title, string text, string buttonText, Action action);
	}
}
