/*
 * Central navigation and alert hub. It tells the platform service which screen to show, raises a
 * matching performed-action event, and repeats every popup through the ShowingAlert event.
 * ResolveUser decides whether to stay on the hub offline, log out, or look the user up on the
 * server by UUID, Facebook ID or email. TryToFetchUserByID then loads the user and routes to the
 * home hub or the interview. LogOut clears the workout, login, home and goals view models, the
 * platform state and the stored user, and marks purchases for restore.
 */
using System;
using fitness_core.Datacontracts;
using System.Net;

namespace fitness_core {

	/// <summary>
	/// Carries one popup's texts and callbacks to ShowingAlert listeners; a text-entry popup fills
	/// TextEnteredAction and leaves the negative fields unset, while a notice has an empty negative
	/// button text.
	/// </summary>
	public class AlertEventArgs : EventArgs
	{
		public AlertEventArgs () : base () 
		{
		}

		public string Title { get; set; }
		public string Text { get; set; }
		public string PositiveButtonText { get; set; }
		public string NegativeButtonText { get; set; }
		public Action PositiveAction { get; set; }
		public Action NegativeAction { get; set; }
		public Action<string> TextEnteredAction { get; set; }
	}

	/// <summary>
	/// The model behind the MainView, will be injected into the View.
	/// </summary>
	 
	public class MainViewModel : ViewModelBase {

		/// <summary>
		/// Raised after the platform service is asked to show a popup, for every popup shown
		/// through the methods below.
		/// </summary>
		public event EventHandler<AlertEventArgs> ShowingAlert;	

		private IMainPlatformService mPlatformService;
		private IVersionService mVersionService;

		private string mTrainerImage;
		private string mTrainerText = string.Empty;
 
		public MainViewModel() {
			mPlatformService = ServiceContainer.Resolve<IMainPlatformService>();
			mVersionService = ServiceContainer.Resolve<IVersionService>();
		}

		private string mTab = string.Empty;
		public string Tab {
			get { return mTab; }
			set { 
				mTab = value;
				Validate();
				OnPropertyChanged("Tab"); 
			}
		}

		/// <summary>
		/// Empties the tab without validation or a change notice, unlike the Tab setter.
		/// </summary>
		public void ClearTab() { mTab = string.Empty; }

		private string mSubURI = string.Empty;
		public string SubURI {
			get { return mSubURI; }
			set { 
				mSubURI = value;
				Validate();
				OnPropertyChanged("SubURI"); 
			}
		}

		public void ShowLogin() {
			mPlatformService.ShowLogin();
			OnPerformedAction("ShowLogin", null);
		}

		public void ShowInterview(bool showDisclaimer = false) {
			mPlatformService.ShowInterview(showDisclaimer);
			OnPerformedAction("ShowInterview", showDisclaimer);
		}

		public string TrainerText {
			get { return mTrainerText; }
			set { 
				// The setter stores the localized text for the given key, so the getter returns
				// translated text rather than the key.
				mTrainerText = Localization.Lookup(value);
				Validate();
				OnPropertyChanged("TrainerText"); 
			}
		}

		public string TrainerImage {
			get { return mTrainerImage; }
			set {
				mTrainerImage = value;
				Validate();
				OnPropertyChanged("TrainerImage"); 
			} 
		}

		public void ShowMainHub(string uri) {
			// Splits only at the first slash: "home/a/b" gives tab "home" and SubURI "a/b", while
			// "workout" gives an empty SubURI.
			var tokens = uri.Split(new char[]{'/'}, 2);
			string tab = tokens[0];
			string suburi = tokens.Length < 2 ? string.Empty : tokens[1];
			Tab = tab;
			SubURI = suburi;
			mPlatformService.ShowMainHub();
			OnPerformedAction("ShowMainHub", uri);
		}

		public void ToggleSettingsDrawer() {
			mPlatformService.ToggleSettingsDrawer();
			OnPerformedAction("ToggleSettingsDrawer", null);
		}

		public void ShowWorkout(WorkoutObj workout) { 
			// The shared user records the workout start before the platform shows the workout
			// screen.
			User.SharedUser.StartWorkout(workout);
			mPlatformService.ShowWorkout(workout);
			OnPerformedAction("ShowWorkout", null);
		}

		public void LogOut() { 
			// The other view models are reset first; LoginViewModel.LogOut also clears credentials
			// and raises its own LogOut action.
			WorkoutTabViewModel workoutModel = ServiceContainer.Resolve<WorkoutTabViewModel>();
			workoutModel.Clear();

			LoginViewModel loginModel = ServiceContainer.Resolve<LoginViewModel>();
			loginModel.LogOut();

			HomeTabViewModel homeModel = ServiceContainer.Resolve<HomeTabViewModel>();
			homeModel.Clear();

			GoalsViewModel goalsModel = ServiceContainer.Resolve<GoalsViewModel>();
			goalsModel.Clear();

			mPlatformService.LogOut();
			User.LoggedOut();
			//purchases
			GlobalSettings.SharedSettings.NeedsRestorePurchases = true;
			// The saved flag makes OnUserLoggedIn restore purchases after the next login.
			GlobalSettings.Save();
			OnPerformedAction("LogOut", null);
		}

		public void ResolveUser(){

			// if the user is logged in and there is no connectivity, do not force sign-in;  allow offline usage
			if (User.SharedUser.IsLoggedIn && Util.GetNetworkConnectionStatus() == NetworkConnectionType.None) {
				ShowMainHub(Tab);
			}

			else if ((string.IsNullOrEmpty(User.SharedUser.UUID) && string.IsNullOrEmpty(User.SharedUser.FacebookId) && string.IsNullOrEmpty(User.SharedUser.Email)) || string.IsNullOrEmpty(User.SharedUser.AuthToken)) {
				//not logged in
				LogOut();
			}
			else {
				// A stored UUID takes priority; without one, the Facebook ID is used before the
				// email. For example, no UUID, FacebookId "f1" and an email give id "f1" with type
				// Facebook.
				string id = string.Empty;
				LoginIDType loginIDType = LoginIDType.UUID;
				if(string.IsNullOrEmpty(User.SharedUser.UUID) && !string.IsNullOrEmpty(User.SharedUser.FacebookId)){
					id = User.SharedUser.FacebookId;
					loginIDType = LoginIDType.Facebook;
				}
				else if(string.IsNullOrEmpty(User.SharedUser.UUID) && !string.IsNullOrEmpty(User.SharedUser.Email)){
					id = User.SharedUser.Email;
					loginIDType = LoginIDType.Email;
				}
				else if(!string.IsNullOrEmpty(User.SharedUser.UUID)){
					id = User.SharedUser.UUID;
					loginIDType = LoginIDType.UUID;
				}
				if(string.IsNullOrEmpty(id)){
					//no usable login id
					ShowNoticePopup("WTF", "This should not have happened.  Take a screen shot and send to the developer.", "Login", () => { LogOut(); });
				}
				TryToFetchUserByID(id, loginIDType);
			}
		}

		public void TryToFetchUserByID(string id, LoginIDType idType){
			SetBusy(true, "busy_fetching_user_account");
			IUserService userService = ServiceContainer.Resolve<IUserService>();
			userService.GetUserByLoginID(id, idType,
				(user) => {
					SetBusy(false, string.Empty);
					OnUserLoggedIn();
					Console.WriteLine("Found existing user with UUID: " + user.Id.ToString());
					var oldPaidStatus = User.SharedUser.IsPaidSubscriber;
					// SetUserObj loads the server record into the shared user, and the "User"
					// notice tells bindings to read it again.
					User.SharedUser.SetUserObj(user);
					OnPropertyChanged("User");
					Console.WriteLine("Server subscription status: " + user.SubscriberStatus.ToString() + " User is Subscribed: " + user.IsPaidSubscriber.ToString());
					// CompletedInterview, read after SetUserObj, chooses between the home hub and
					// the interview with the disclaimer.
					if(User.SharedUser.CompletedInterview){
						//show the main hub
						WorkoutTabViewModel workoutModel = ServiceContainer.Resolve<WorkoutTabViewModel>();
						workoutModel.ResolveWorkout(false);
						ShowMainHub("home");
					}  
					else {
						//the user hasnt done an interview
						ShowInterview(true);
					}
				},
				(statusCode, errorMsg) => {
					SetBusy(false, string.Empty);
					// A NotFound status means there is no account yet, so the user is welcomed
					// into the interview; any other failure offers log-out or a retry with the
					// same id and type.
					if(statusCode == HttpStatusCode.NotFound){
						Console.WriteLine("Didn't find existing user, starting interview.");
						ShowAlertPopup("Welcome!", "Hi " + User.SharedUser.UserName + "! Welcome to D.E.A.N.A. Fit. Please begin by taking the interview and fitness test so we can estimate your current fitness level.", 
							"Cancel", "I'm Ready!", 
							() => { LogOut(); }, 
							() => { ShowInterview(true); });
					}
					else {
						Console.WriteLine("user lookup failed with: " + errorMsg);
						ShowAlertPopup("Uh Oh!", "There was an error retrieving your account.  Please try again or try logging in again.",
							"Log In", "Retry", 
							() => { LogOut(); },
							() => { TryToFetchUserByID(id, idType); });
					}
				});
		}

		/// <summary>
		/// Registers for push notifications, then restores purchases if a restore or a receipt
		/// check is still pending from an earlier session.
		/// </summary>
		public void OnUserLoggedIn(){
			//register device for push notifications
			Util.RegisterDeviceForPushNotifications();
			// a purchase left unverified or a restore left pending while logged out
			if (GlobalSettings.SharedSettings.NeedsRestorePurchases || GlobalSettings.SharedSettings.NeedsReceiptVerification) {
				ServiceContainer.Resolve<IAPViewModel>().RestorePurchases();
			}
		}

		public void RegisterDeviceForUser(string deviceId){
			// The UUID must parse as an integer; otherwise the method returns without registering
			// the device.
			int userId = 0;
			try {
				userId = Convert.ToInt32(User.SharedUser.UUID);
			}
			catch { return; }
			UserDeviceInfo deviceObj = new UserDeviceInfo() { UserId = userId, DeviceToken = deviceId, Platform = 0 };
			var userService = ServiceContainer.Resolve<IUserService>();
			// Only a failure callback is passed, and it offers a retry with the same device id.
			userService.AddDeviceForUser(deviceObj, 
				(statusCode, errorMsg) => {
					ShowCancellableAlertPopup("Oops!", "Restration for push notifications failed.  Please try again later.", "Retry", () => {RegisterDeviceForUser(deviceId); });
				});
		}

		/// <summary>
		/// A null success callback makes a silent check: no busy state is set, and only a required
		/// update is shown.
		/// </summary>
		public void CheckVersion(Action success) {
			if (success != null) {
				SetBusy(true, "busy_checking_version");
			}
			// Only a check that set the busy state clears it, as another task may have set it since.
			mVersionService.GetRequiredVersion(versionObj => {
				if (success != null) {
					SetBusy(false, string.Empty);
				}
				// The platform service reads its own required version from the response. The
				// update notice appears only when that version exceeds the app's version code, for
				// example required 12 against current 11, and success is then not called.
				int requiredVersion = mPlatformService.GetServiceVersion(versionObj);
				int currentVersion = Util.GetVersionCode();
				if (requiredVersion > currentVersion) {
					ShowNoticePopup("New Version!", "Time to update.  Click below to be taken to the update page",
						"Awesome!", () => { Util.OpenUrl(mPlatformService.GetUpdateURL(versionObj)); });
				}
				else if (success != null) {
					success();
				}
			},
            (statusCode, errorMsg) =>  {
				// A failed check does not block: a caller-supplied success still runs.
				if (success != null) {
					SetBusy(false, string.Empty);
					success();
				}
			});
		}

		/// <summary>
		/// Each popup method asks the platform service to show the dialog, then raises ShowingAlert
		/// with the same texts and actions.
		/// </summary>
		public void ShowCancellableAlertPopup(string title, string text, string positiveButtonText, Action positiveAction) {
			IMainPlatformService service = ServiceContainer.Resolve<IMainPlatformService>();
			service.ShowAlertPopup (title, text, positiveButtonText, positiveAction);

			// The negative button uses the localized cancel text and has no action.
			ShowAlertHelper (title, text, positiveButtonText, Localization.Lookup ("cancel"), positiveAction, null);
		}

		public void ShowNoticePopup(string title, string text, string positiveButtonText, Action positiveAction = null) {
			IMainPlatformService service = ServiceContainer.Resolve<IMainPlatformService>();
			service.ShowNoticePopup (title, text, positiveButtonText, positiveAction);

			// A notice has a single button, so the negative text is empty and no negative action
			// is passed.
			ShowAlertHelper (title, text, positiveButtonText, string.Empty, positiveAction, null);
		}

		public virtual void ShowTextEntryPopup(string title, string text, string buttonText, Action<string> onTextEntered){
			IMainPlatformService service = ServiceContainer.Resolve<IMainPlatformService>();
			service.ShowTextEntryPopup(title, text, buttonText, onTextEntered);

			if (ShowingAlert != null) {
				ShowingAlert (this, new AlertEventArgs () {
					Title = title,
					Text = text,
					PositiveButtonText = buttonText,
					TextEnteredAction = onTextEntered
				});
			}
		}

		public virtual void ShowAlertPopup(string title, string text, string positiveButtonText, string negativeButtonText, Action positiveAction, Action negativeAction) {
			IMainPlatformService service = ServiceContainer.Resolve<IMainPlatformService>();
			service.ShowTwoActionAlert(title, text, positiveButtonText, negativeButtonText, positiveAction, negativeAction);

			ShowAlertHelper (title, text, positiveButtonText, negativeButtonText, positiveAction, negativeAction);
		}

		private void ShowAlertHelper(string title, string text, string positiveButtonText, string negativeButtonText,  Action positiveAction, Action negativeAction){
			
			if (ShowingAlert != null) {
				ShowingAlert (this, new AlertEventArgs () {
					Title = title,
					Text = text,
					PositiveButtonText = positiveButtonText,
					NegativeButtonText = negativeButtonText,
					PositiveAction = positiveAction,
					NegativeAction = negativeAction
				});
			}
		}
	
	}

}
