using System;

namespace fitness_core
{
	/// <summary>
	/// The water log of the day; User.OnAppResumed resets it on a new calendar day.
	/// </summary>
	public class WaterTabViewModel : TabViewModelBase
	{
		public WaterTabViewModel()
		{
		}

		public void Reset()
		{
			User.SharedUser.ResetWater ();
			User.Save ();
		}
	}
}
