/*
 * Platform layer that the shared code calls to move between screens, open popups and read version
 * data. Each popup takes button text and the Action to run when that button is pressed.
 */
using System;
using fitness_core.Datacontracts;

namespace fitness_core
{
	public interface IMainPlatformService
	{
		void ToggleSettingsDrawer ();
					
		bool RequiresBetaCode();

		// Routing methods

		void ShowMainHub ();
		void ShowLogin ();
		void LogOut ();
		void ShowWorkout (WorkoutObj workout);
		void ShowInterview(bool showDisclaimer);

		// Callback hooks through the platform layer

		void ShowNoticePopup (string title, string message, string btnText, Action action);
		void ShowTextEntryPopup (string title, string message, string btnText, Action<string> action);
		void ShowAlertPopup (string title, string message, string btnText, Action action);
		/// <summary>
		/// Two buttons, each with its own action: btn1text pairs with action1 and btn2text with
		/// action2.
		/// </summary>
		void ShowTwoActionAlert (string title, string message, string btn1text, string btn2text, Action action1, Action action2);

		// Version Checking
		int GetServiceVersion(VersionObj versionObj);
		string GetUpdateURL(VersionObj versionObj);

	}
}
