/*
 * Collects login credentials and uses the login service to register accounts, log in by email and
 * password or by Facebook ID and token, and request password resets. A successful registration
 * goes straight into the same login path. A successful login stores the name, email and token on
 * the shared user, saves it, and hands control to MainViewModel.ResolveUser to load the account.
 * Each server call sets the busy state first and clears it in both callbacks before any popup is
 * shown.
 */
using System;
using System.Net;
using fitness_core.Datacontracts;

namespace fitness_core {
	/// <summary>
	/// The model behind the LoginView, will be injected into the View.
	/// </summary>
	public class LoginViewModel : ViewModelBase {
		
		private string mEmail;
		private string mPassword;
		private string mUsername;
		private string mFacebookID;
		private string mFacebookAccessToken;

		private MainViewModel mMainViewModel;
		private ILoginService mLoginService;

		public LoginViewModel() {
			mMainViewModel = ServiceContainer.Resolve<MainViewModel>();
			mLoginService = ServiceContainer.Resolve<ILoginService>();
		}

		/// <summary>
		/// Each field is cleared through its property, so validation and a change notice run for
		/// every one.
		/// </summary>
		public void Clear(){
			Email = string.Empty;
			Password = string.Empty;
			Username = string.Empty;
			FacebookID = string.Empty;
			FacebookAccessToken = string.Empty;
		}

		public string Email {
			get { return mEmail; }
			set { 
				mEmail = value;
				Validate();
				OnPropertyChanged("Email"); 
			}
		}

		public string FacebookID {
			get { return mFacebookID; }
			set { 
				mFacebookID = value;
				Validate();
				OnPropertyChanged("FacebookID"); 
			}
		}

		public string FacebookAccessToken {
			get { return mFacebookAccessToken; }
			set { 
				mFacebookAccessToken = value;
				Validate();
				OnPropertyChanged("FacebookAccessToken"); 
			}
		}

		public string Password {
			get { return mPassword; }
			set { 
				mPassword = value;
				Validate();
				OnPropertyChanged("Password"); 
			}
		}

		public string Username {
			get { return mUsername; }
			set { 
				mUsername = value;
				Validate();
				OnPropertyChanged("Username"); 
			}
		}

		public void Register(){
			if(!IsValid){
				mMainViewModel.ShowNoticePopup("Oops!", "Please enter a valid email address and password (at least 4 characters).", Localization.Lookup("ok"), null);
				return;
			}
			// Registration sends only email and password; the Facebook fields stay unset.
			var account = new AccountObj();
			account.Email = this.Email; 
			account.Password = this.Password;
		
			SetBusy(true, "busy_registering_account");
			mLoginService.RegisterAccount(account, 
				() => { 
					SetBusy(false, string.Empty);
					LoginWithAccount(account); // SUCCESS!
				}, 
				(statusCode, errorMsg) => {
					SetBusy(false, string.Empty);
					var descriptionString = string.Empty;
					// An Unauthorized status is read as the email already being registered; every
					// other failure gets the generic text.
					if(statusCode == (int)HttpStatusCode.Unauthorized){
						descriptionString = "That account already exists.  Please log in with your username and password, or with facebook if " + Email + " is associated with your facebook account.";
					}
					else{
						descriptionString = "Failed to register for a new account.  Please try again later.";
					}
					mMainViewModel.ShowNoticePopup(errorMsg, descriptionString, Localization.Lookup("ok"), null);
				});
		}

		private void LoginWithAccount(AccountObj account){
			SetBusy(true, "busy_logging_in");
			mLoginService.LoginWithAccount (account,
				(authToken) => {
					SetBusy(false, string.Empty);
			        // A null or empty Username gives way to the email as the name.
			        if(!string.IsNullOrEmpty(Username)){
						User.SharedUser.UserName = Username;
					}
					else {
						User.SharedUser.UserName = Email;
					}
					User.SharedUser.Email = Email;
					User.SharedUser.AuthToken = authToken;
					// The name, email and token are saved before ResolveUser runs, because
					// ResolveUser logs out any stored user without an AuthToken.
					User.Save();
					MainViewModel mvm = ServiceContainer.Resolve<MainViewModel>();
					mvm.ResolveUser();
				},
				(statusCode, errorMsg) => {
					SetBusy(false, string.Empty);
					// Dismissing the failure notice raises a LoginFailed action for listeners.
					mMainViewModel.ShowNoticePopup(errorMsg, "Failed to login.  Please check your login information or try again later.", Localization.Lookup("ok"), 
						() => { OnPerformedAction("LoginFailed", null); });
				});
		}

		public void LogIn() { 
			if(!IsValid){
				mMainViewModel.ShowNoticePopup("Oops!", "Please enter a valid email address and password (at least 5 characters).", Localization.Lookup("ok"), null);
				return;
			}
			var account = new AccountObj();
			account.Email = this.Email;
			account.Password = this.Password;
			// Both Facebook fields travel with email and password, so one call serves either kind
			// of login.
			account.FacebookID = this.FacebookID;
			account.AccessToken = this.FacebookAccessToken;
			LoginWithAccount(account);
		}

		public void LogOut() { 
			// Clear empties every credential before LogOut is announced to listeners.
			Clear();
			OnPerformedAction("LogOut", null);
		}

		public void PromptResetPassword(){
			mMainViewModel.ShowCancellableAlertPopup(Localization.Lookup("reset_password_prompt_title"), Localization.Lookup("reset_password_prompt_text"), 
				Localization.Lookup("reset_password_prompt_btn_text"), 
				() => { ResetPassword(); }
			);
		}

		private void ResetPassword(){
			// Only the email is checked here, since a reset needs no password.
			if(false == Util.IsValidEmail(Email)){
				Console.WriteLine("Can't register: Login view model not valid!");
				mMainViewModel.ShowNoticePopup("Oops!", "Please enter a valid email address.", Localization.Lookup("ok"), null);
				return;
			}
			SetBusy(true, "busy_resetting_password");
			mLoginService.ResetPassword(Email, 
				() => { 
					SetBusy(false, string.Empty);
					// After a successful reset, the confirmation button logs out, which also
					// clears the stored credentials.
					mMainViewModel.ShowNoticePopup(Localization.Lookup("password_reset_success_title"), 
						string.Format(Localization.Lookup("password_reset_success_text"), Email), 
						Localization.Lookup("password_reset_success_btn_text"), 
						() => { LogOut(); }
					);
				}, 
				(statusCode, errorMsg) => {
					SetBusy(false, string.Empty);
					mMainViewModel.ShowCancellableAlertPopup(errorMsg, "Failed to reset your password.  Please verify your email or try again later.", "Retry", () => { ResetPassword(); });
				});
		}

		protected override void Validate() {
			ValidateProperty(() => { 
				// The email fails when it is empty or when Util.IsValidEmail rejects it.
				return (string.IsNullOrEmpty(mEmail) || false == Util.IsValidEmail(mEmail));
			}, Localization.Lookup("invalid_email"));

			ValidateProperty(() => { 
				// The password fails only when it is empty or rejected by Util.IsValidPassword and
				// no Facebook ID is set; for example, FacebookID "123" with an empty password
				// still passes this check.
				return ((string.IsNullOrEmpty(mPassword) || false == Util.IsValidPassword (mPassword)) && string.IsNullOrEmpty (mFacebookID));
			}, Localization.Lookup("invalid_password"));

			base.Validate();
		}
	
	}

}
