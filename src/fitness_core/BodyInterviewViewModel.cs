/*
 * Interview step that writes body details straight into the shared user record, so no value is
 * kept on this view model. Every setter stores its value on User.SharedUser, reruns Validate and
 * then raises its change notice. The text setters parse first, and text that fails to convert is
 * only logged to the console, leaving the stored value and the notices untouched.
 */
using System;
using fitness_core.Datacontracts;

namespace fitness_core {
	public class BodyInterviewViewModel : ViewModelBase {

		public BodyInterviewViewModel() {
			Validate();
		}

		public DateTime Birthdate {
			get { return User.SharedUser.Birthdate; }
			set { 
				User.SharedUser.Birthdate = value;
				Validate();
				OnPropertyChanged("Birthdate"); 
			}
		}

		public string Weight {
			set { 
				try {
					Single weight = (Single)Convert.ToDouble(value);
					User.SharedUser.Weight = weight;
					Validate();
					OnPropertyChanged("Weight");
				}
				catch (Exception e) { Console.WriteLine(e.Message); }
			}
		}

		public string Waist {
			set { 
				try {
					Single waist = (Single)Convert.ToDouble(value);
					User.SharedUser.Waist = waist;
					Validate();
					OnPropertyChanged("Waist");
				}
				catch (Exception e) { Console.WriteLine(e.Message); }
			}
		}

		public string Height {
			set { 
				try {
					Int32 height = Convert.ToInt32(value);
					User.SharedUser.Height = height;
					Validate();
					OnPropertyChanged("Height");
				}
				catch (Exception e) { Console.WriteLine(e.Message); }
			}
		}

		public void SetHeight(string feetStr, string inchesStr){
			try {
				Single feet = 0f; Single inches = 0f;
				// Inches are capped at 11.9 before feet are read; for example "5" and "14" give 5
				// * 12 + 11.9 = 71.9 inches in total.
				if((inches = (Single)Convert.ToDouble(inchesStr)) > 11.9f){
					inches = 11.9f;
				}
				feet = (Single)Convert.ToDouble(feetStr);
				User.SharedUser.Height = (feet *12f) + inches;
				Validate();
				OnPropertyChanged("Height");
			}
			catch (Exception e) { Console.WriteLine(e.Message); }
		}

		public GenderType Gender {
			set { 
				User.SharedUser.Gender = value;
				Validate();
				OnPropertyChanged("Gender"); 
			}
		}

		public FitnessProgram FitnessProgram {
			set { 
				User.SharedUser.Program = value;
				Validate();
				OnPropertyChanged("Program"); 
			}
		}


	}

}
