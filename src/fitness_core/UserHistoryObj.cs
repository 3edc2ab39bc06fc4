using System;

namespace fitness_core
{
	/// <summary>
	/// One logged day of body measurements, as the goals service sends and receives it.
	/// </summary>
	public class UserHistoryObj
	{
		public float Weight { get; set; }
		public float WaistAtBellyButton { get; set; }
		public DateTime EffectiveDate { get; set; }
	}
}
