/*
 * Kinds of screen shown during a workout.
 */
namespace fitness_core
{
	public enum WorkoutViewType {
		Movement,
		/// <summary>
		/// Instructional is an alias of Movement and both are 0, so Rest is 1 and DataEntry is 2.
		/// </summary>
		Instructional = Movement,
		Rest,
		DataEntry
	}
}
