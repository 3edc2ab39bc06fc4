/*
 * A settings view model exposes the shared user's profile and preferences as properties. Its
 * setters write through to User.SharedUser, call Validate and raise PropertyChanged. Rest values
 * arrive as strings; input that cannot be converted is logged and leaves the setting unchanged.
 * Tapping the version repeatedly toggles the developer panel flag behind a text-entry popup.
 * ResetProgram calls the workout service, and on success it resets and saves the local user and
 * shows the interview, while on failure it offers a retry.
 */
using System;
using System.Net;

namespace fitness_core
{
	public class SettingsViewModel : ViewModelBase
	{
		private const int cVersionTapCount = 5;
		private int mVersionTaps = 0;

		public SettingsViewModel()
		{
		}

		/// <summary>
		/// Falls back to the email when the user name is null or empty.
		/// </summary>
		public string UserName { get { return string.IsNullOrEmpty(User.SharedUser.UserName) ? User.SharedUser.Email : User.SharedUser.UserName; } }

		public string Email { get { return User.SharedUser.Email; } }

		public string Gender { get { return User.SharedUser.Gender.ToString(); } }

		public string FitnessLevel 
		{ 
			get 
			{
				switch (User.SharedUser.Level) 
				{
				case fitness_core.FitnessLevel.Fat:
					return Localization.Lookup ("interview_fitnesslevel_beginner");
				case fitness_core.FitnessLevel.Average:
					return Localization.Lookup ("interview_fitnesslevel_intermediate");
				case fitness_core.FitnessLevel.Athletic:
					return Localization.Lookup ("interview_fitnesslevel_advanced");
				default:
					// Any level not listed above maps to the "none" label.
					return Localization.Lookup ("interview_fitnesslevel_none");
				}
			} 
		}

		public UnitType UnitType 
		{ 
			get { return User.SharedUser.UnitType; } 
			set
			{
				User.SharedUser.UnitType = value;
				Validate ();
				OnPropertyChanged ("UnitType");
			}
		}

		public string MinimumRest
		{
			get { return User.SharedUser.MinimumRest.ToString (); }
			set
			{
				try
				{
					// Convert.ToInt32 on a null string gives 0. Input like "abc" throws, and the
					// catch logs it without saving or raising PropertyChanged.
					int intVal = Convert.ToInt32 (value);
					User.SharedUser.MinimumRest = intVal;
					Validate ();
					OnPropertyChanged ("MinimumRest");
				}
				catch (Exception ex)
				{
					Console.WriteLine (ex.Message + " Couldn't convert rest value");
				}
			}
		}

		public string MinimumWarmupRest
		{
			get { return User.SharedUser.MinimumWarmupRest.ToString (); }
			set
			{
				try
				{
					int intVal = Convert.ToInt32 (value);
					User.SharedUser.MinimumWarmupRest = intVal;
					Validate ();
					OnPropertyChanged ("MinimumWarmupRest");
				}
				catch (Exception ex)
				{
					Console.WriteLine (ex.Message + " Couldn't convert rest value");
				}
			}
		}

		public bool IsAudioMuted
		{	
			get { return User.SharedUser.IsAudioMuted; } 
			set
			{
				User.SharedUser.IsAudioMuted = value;
				Validate ();
				OnPropertyChanged ("IsAudioMuted");
			}
		}

		public float AudioVolume
		{
			get { return User.SharedUser.AudioVolume; }
			set
			{
				// Clamped into 0 to 1, so 1.5 is stored as 1 and -0.2 as 0.
				User.SharedUser.AudioVolume = Math.Max (0f, Math.Min (1f, value));
				Validate ();
				OnPropertyChanged ("AudioVolume");
			}
		}

		public void Init()
		{
			mVersionTaps = 0;
		}

		public bool ShowDevPanelButton
		{
			get { return GlobalSettings.SharedSettings.ShowDevPanel; }
			set 
			{
				// The popup appears only for a real change. The new value is applied inside the
				// popup callback, so the getter keeps returning the old value until the entered
				// text matches.
				if (GlobalSettings.SharedSettings.ShowDevPanel != value)
				{
					ServiceContainer.Resolve<MainViewModel>().ShowTextEntryPopup (Localization.Lookup ("confirm_title"), Localization.Lookup ("dev_confirm_text"), Localization.Lookup ("dev_confirm_btn_text"), (enteredText) =>
						{
							if (enteredText == "DEV_PANEL_PASSCODE")
							{
					GlobalSettings.SharedSettings.ShowDevPanel = value;
					GlobalSettings.Save ();
					Validate ();
					OnPropertyChanged ("ShowDevPanelButton");
							}
						});
				}
			}
		}

		public void TappedVersion()
		{
			mVersionTaps++;
			// The fifth tap triggers the toggle and resets the counter, so five more taps are
			// needed to toggle again.
			if (mVersionTaps >= cVersionTapCount)
			{
				mVersionTaps = 0;
				ShowDevPanelButton = !ShowDevPanelButton;
			}
		}

		public void ResetProgram()
		{
			// Busy is set before the service call, and both callbacks clear it.
			SetBusy (true, "busy_resetting_program");
			IWorkoutService workoutService = ServiceContainer.Resolve<IWorkoutService> ();
			workoutService.ResetProgram (User.SharedUser.UUID, 
				
				() => {
					SetBusy (false, string.Empty);
					// Local progress is reset and saved only after the server reports success.
					User.SharedUser.ResetProgram ();
					User.Save ();
					ServiceContainer.Resolve<MainViewModel>().ShowInterview(false);
				}, 
				
				(HttpStatusCode statusCode, string errorMsg) => {
					SetBusy (false, string.Empty);
					// Retry calls ResetProgram again, which sets the busy state once more.
					ServiceContainer.Resolve<MainViewModel>().ShowCancellableAlertPopup (errorMsg, "Failed to reset program.  Please try again later.", "Retry", () => { ResetProgram(); });
				});
		}
	}
}
