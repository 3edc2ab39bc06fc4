using System;

using Android.App;
using Android.Widget;

using fitness_core;
using fitness_core.Datacontracts;

namespace fitness_android
{
	/// <summary>
	/// Screens and popups already reach the activities through MainViewModel's PerformedAction and
	/// ShowingAlert, so those methods do nothing here; opening them again would show them twice.
	/// </summary>
	public class ADMainPlatformService : IMainPlatformService
	{
		public void ToggleSettingsDrawer()
		{
		}

		public bool RequiresBetaCode()
		{
			return false;
		}

		public void ShowMainHub()
		{
		}

		public void ShowLogin()
		{
		}

		public void LogOut()
		{
		}

		public void ShowWorkout(WorkoutObj workout)
		{
		}

		public void ShowInterview(bool showDisclaimer)
		{
		}

		public void ShowNoticePopup(string title, string message, string btnText, Action action)
		{
		}

		/// <summary>
		/// ShowingAlert's dialog has no text field, so the text entry is shown here.
		/// </summary>
		public void ShowTextEntryPopup(string title, string message, string btnText, Action<string> action)
		{
			Activity activity = FitnessApp.CurrentActivity;
			if (activity == null)
			{
				return;
			}

			EditText entry = new EditText(activity);
			AlertDialog.Builder builder = new AlertDialog.Builder(activity);
			builder.SetTitle(title);
			builder.SetMessage(message);
			builder.SetView(entry);
			builder.SetPositiveButton(btnText, (sender, e) => {
				if (action != null)
				{
					action(entry.Text);
				}
			});
			builder.Create().Show();
		}

		public void ShowAlertPopup(string title, string message, string btnText, Action action)
		{
		}

		public void ShowTwoActionAlert(string title, string message, string btn1text, string btn2text, Action action1, Action action2)
		{
		}

		public int GetServiceVersion(VersionObj versionObj)
		{
			return versionObj.AndroidVersion;
		}

		public string GetUpdateURL(VersionObj versionObj)
		{
			return versionObj.AndroidURL;
		}
	}
}
