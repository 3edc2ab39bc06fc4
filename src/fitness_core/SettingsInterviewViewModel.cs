/*
 * Exposes the shared user's unit type for the interview; setting it writes through to
 * User.SharedUser, revalidates and raises a change notice.
 */
using fitness_core.Datacontracts;

namespace fitness_core {
	public class SettingsInterviewViewModel : ViewModelBase {

		public SettingsInterviewViewModel() {
			Validate();
		}

		public UnitType UnitType {
			get { return User.SharedUser.UnitType; }
			set { 
				User.SharedUser.UnitType = value;
				Validate();
				OnPropertyChanged("UnitType"); 
			}
		}


	}

}
