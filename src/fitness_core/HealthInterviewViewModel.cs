/*
 * Parses body-fat and RMR text into the shared user record. Body fat is read as a floating value
 * and RMR as a whole number, and input that fails to convert is only logged.
 */
using System;
using fitness_core.Datacontracts;

namespace fitness_core {
	public class HealthInterviewViewModel : ViewModelBase {

		public HealthInterviewViewModel() {
			Validate();
		}

		public string BodyFat {
			set { 
				try {
					Single bodyFat = (Single)Convert.ToDouble(value);
					User.SharedUser.BodyFat = bodyFat;
					Validate();
					OnPropertyChanged("BodyFat");
				}
				catch (Exception e) { Console.WriteLine(e.Message); }
			}
		}

		public string RMR {
			set { 
				try {
					Int32 rmr = Convert.ToInt32(value);
					User.SharedUser.RMR = rmr;
					Validate();
					OnPropertyChanged("RMR");
				}
				catch (Exception e) { Console.WriteLine(e.Message); }
			}
		}




	}

}
