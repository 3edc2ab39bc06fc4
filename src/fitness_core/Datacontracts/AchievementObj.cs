namespace fitness_core.Datacontracts
{
	/// <summary>
	/// A user's best result for one exercise: reps, or time for timed exercises.
	/// </summary>
	public class AchievementObj
	{
		public string exerciseName { get; set; }
		public string exerciseNameLocalized { get; set; }
		public int reps { get; set; }
		public int timeInCentiseconds { get; set; }
	}
}
