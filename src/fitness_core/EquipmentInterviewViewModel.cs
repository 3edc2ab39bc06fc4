/*
 * Adds and removes owned equipment types on the shared user's EquipmentOwned collection, rerunning
 * Validate and raising one "Equipment" change notice after each edit.
 */
using fitness_core.Datacontracts;
using System.Collections.Generic;


namespace fitness_core {
	public class EquipmentInterviewViewModel : ViewModelBase {

		public EquipmentInterviewViewModel() {
			Validate();
		}


		public void AddEquipmentType(EquipmentType equipment){
			User.SharedUser.EquipmentOwned.Add(equipment);
			Validate();
			OnPropertyChanged("Equipment");
		}

		public void RemoveEquipmentType(EquipmentType equipment){
			User.SharedUser.EquipmentOwned.Remove(equipment);
			Validate();
			OnPropertyChanged("Equipment");
		}


	}

}
