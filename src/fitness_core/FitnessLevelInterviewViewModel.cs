/*
 * Handles the fitness-level step of the interview and submits the finished interview to the
 * server. The level is read from and written to User.SharedUser. SubmitInterview sets the program
 * to FatToFit and then takes one of two paths. If a UUID is stored, it updates the existing server
 * user; if not, it creates a new one and saves the returned UUID. On success it routes to the main
 * hub, and on failure it offers log-out or retry.
 */
using System;
using fitness_core.Datacontracts;


namespace fitness_core {
	public class FitnessLevelInterviewViewModel : ViewModelBase {

		private IUserService mUserService;

		public FitnessLevelInterviewViewModel() {
			// Validate can run before mUserService is resolved because the override reads only
			// User.SharedUser.
			Validate();
			mUserService = ServiceContainer.Resolve<IUserService>();
		}

		public FitnessLevel FitnessLevel {
			get { return User.SharedUser.Level; }
			set { 
				User.SharedUser.Level = value;
				Validate();
				OnPropertyChanged("FitnessLevel"); 
			}
		}

		public void SubmitInterview(){
			User.SharedUser.Program = FitnessProgram.FatToFit;
			SetBusy(true, "busy_submitting_interview");
			MainViewModel mvm = ServiceContainer.Resolve<MainViewModel>();
			if(!string.IsNullOrEmpty(User.SharedUser.UUID)){
				// User has an existing UUID.  
				mUserService.UpdateUser(User.SharedUser.GetUserObj(),
					() => {
						SetBusy(false, string.Empty);
						Console.WriteLine("[NETWORK]: updated user on server with UUID: " + User.SharedUser.UUID);
						mvm.OnUserLoggedIn();
						mvm.ShowMainHub("home");
					},
					(statusCode, errorMsg) => {
						SetBusy(false, string.Empty);
						mvm.ShowAlertPopup("Error: " + errorMsg, "Failed to submit user to server.  Please try again later.",
							"Log In", "Retry",
							() => { mvm.LogOut(); },
							() => { SubmitInterview(); });
					});
			}
			else{
				mUserService.SubmitUser(User.SharedUser.GetUserObj(),
					(uuid) => {
						SetBusy(false, string.Empty);
						User.SharedUser.UUID = uuid;
						User.Save();
						Console.WriteLine("[NETWORK]: created user on server with UUID: " + User.SharedUser.UUID);
						mvm.ShowMainHub("workout");
					},
					(statusCode, errorMsg) => {
						SetBusy(false, string.Empty);
						mvm.ShowAlertPopup("Error: " + errorMsg, "Failed to submit user to server.  Please try again later.",
							"Log In", "Retry",
							() => { mvm.LogOut(); },
							() => { SubmitInterview(); });
					});
			}
		}

		protected override void Validate() {
			// A level whose integer value is below zero counts as not chosen.
			ValidateProperty(() => { return ((int)User.SharedUser.Level) < 0; }, Localization.Lookup("choose a fitness level"));
			base.Validate();
		}


	}

}
