/*
 * Holds the user's agreement to the disclaimer as a flag whose setter revalidates and raises its
 * change notice.
 */
using System;

namespace fitness_core {
	
	public class LegalDisclaimerViewModel : ViewModelBase {
		
		private Boolean mAgreed;

		public LegalDisclaimerViewModel() {}

		public Boolean Agreed {
			get { return mAgreed; }
			set {
				mAgreed = value;
				Validate();
				OnPropertyChanged("Agreed");
			}
		}
	
	}

}
