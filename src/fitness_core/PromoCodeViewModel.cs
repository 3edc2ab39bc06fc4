/*
 * Holds a promo code typed by the user; setting Code logs the value, re-runs validation and then
 * raises a change notification for Code.
 */
using System;

using fitness_core.Datacontracts;

namespace fitness_core
{
	public class PromoCodeViewModel : ViewModelBase
	{
		public PromoCodeViewModel ()
		{
			mIAPService = ServiceContainer.Resolve<IAPService>();
		}

		#region Properties

		public string Code
		{
			get
			{
				return mCode;
			}
			set
			{
				Console.WriteLine ("Code is: " + value);
				mCode = value;
				// Validation finishes before the notification below, so Code's listeners run after
				// it.
				Validate ();
				OnPropertyChanged("Code");
			}
		}
		#endregion
		
		#region Validation
		protected override void Validate()
		{
			// Validate the model
			base.Validate ();
		}
		#endregion

		#region Members
		private IAPService mIAPService;
		private string mCode;
		#endregion
	}
}
