/*
 * Backs the home tab: it loads the user's achievements and workouts from the user service into
 * bindable lists and builds subscription footer text from the shared user's subscription state.
 * Each setter reruns Validate and raises its change notice, and Clear resets the fields so the tab
 * starts empty after log-out. Fetches share the base busy state, and a failed fetch offers a retry
 * that calls the same method again.
 */
using System;
using System.Collections.Generic;
using fitness_core.Datacontracts;

namespace fitness_core {
	public class HomeTabViewModel : TabViewModelBase {
		
		private IUserService mUserService;
		private IWorkoutService mWorkoutService;
		private MainViewModel mMainViewModel;

		private List<AchievementObj> mAchievements;
		private List<UserWorkoutObj> mWorkouts;

		private int mNextDay;

		private DateTime mNextWorkout;

		private UserWorkoutObj mSelectedWorkout;

		private const int cProgramUpdateDelay = 300;
		/// <summary>
		/// Starts at yesterday's date, and Clear restores that same value.
		/// </summary>
		private DateTime mLastProgramUpdate = DateTime.Today - TimeSpan.FromDays (1);

		public HomeTabViewModel() {
			mUserService = ServiceContainer.Resolve<IUserService>();
			mWorkoutService = ServiceContainer.Resolve<IWorkoutService>();
			mMainViewModel = ServiceContainer.Resolve<MainViewModel>();
		}

		public void Clear(){
			mLastProgramUpdate = DateTime.Today - TimeSpan.FromDays (1);
			Achievements = new List<AchievementObj>();
			Workouts = new List<UserWorkoutObj>();
			NextDay = 0;
			NextWorkout = new DateTime();
			SelectedWorkout = null;
		} 

		public bool ShowSubscription {get {
				return User.SharedUser.IsPaidSubscriber == false;
			}
		}

		public string SubscribeFooterText { get {
				switch(User.SharedUser.SubscriptionType){
				case SubscriptionStatus.Trial:
					// The trial template receives the subscription end converted to local time as
					// a short date.
					return string.Format(Localization.Lookup("subscribe_footer_trial"),User.SharedUser.SubscriptionEnd.ToLocalTime().ToShortDateString());
				case SubscriptionStatus.UnPaid:
					return Localization.Lookup("subscribe_footer_unpaid");
				case SubscriptionStatus.Expired:
					return Localization.Lookup("subscribe_footer_expired");
				// Any other status, including a paid one, gets an empty footer.
				default:
					return string.Empty;
				}
			}
		}

		public int NextDay {
			get { return mNextDay; }
			set {
				mNextDay = value;
				Validate();
				OnPropertyChanged("NextDay");
			}
		}

		public DateTime NextWorkout {
			get { return mNextWorkout; }
			set {
				// The default DateTime that Clear passes in is replaced with the current time, so
				// a cleared value reads as now rather than as the minimum date.
				if(value.CompareTo(new DateTime()) == 0){
					mNextWorkout = DateTime.Now;
				}
				else {
					mNextWorkout = value;
				}
				Validate();
				OnPropertyChanged("NextWorkout");
			}
		}

		public List<AchievementObj> Achievements {
			get { return mAchievements; }
			set {
				mAchievements = value;
				Validate();
				OnPropertyChanged("Achievements");
			}
		}

		public List<UserWorkoutObj> Workouts {
			get { return mWorkouts; }
			set {
				mWorkouts = value;
				Validate();
				OnPropertyChanged("Workouts");
			}
		}

		public UserWorkoutObj SelectedWorkout
		{
			get { return mSelectedWorkout; }
			set {
				mSelectedWorkout = value;
				Validate();
				OnPropertyChanged("SelectedWorkout");
			}
		}

		public void GetAchievements() {
			// A fetch is refused while another task holds the busy state, unless that task is the
			// program fetch; in that case this call takes over the busy message.
			if (IsBusy && BusyMessage != "busy_getting_program") { return; }
			SetBusy(true, "busy_fetching_achievements");
			mUserService.GetAchievements(User.SharedUser.UUID,
				achievements => {
					SetBusy(false, string.Empty);
					Achievements = achievements;
				},
				(statusCode, errorMsg) => {
					SetBusy(false, string.Empty);
					mMainViewModel.ShowCancellableAlertPopup("Error: " + errorMsg, "Failed to get user achievements from the server.  Please try again later.", "Retry", () => { GetAchievements(); });
				});
		}

		public void GetWorkouts() {
			if (IsBusy && BusyMessage != "busy_getting_program") { return; }
			SetBusy(true, "busy_fetching_user_workouts");
			mUserService.GetUserWorkouts(User.SharedUser.UUID,
				workouts => {
					SetBusy(false, string.Empty);
					Workouts = workouts;
				},
				(statusCode, errorMsg) => {
					SetBusy(false, string.Empty);
					mMainViewModel.ShowCancellableAlertPopup("Error: " + errorMsg, "Failed to get user workouts from the server.  Please try again later.", "Retry", () => { GetWorkouts(); });
				});
		}



	}

}
