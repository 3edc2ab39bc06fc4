/*
 * What a goal measures: Weight (0) or Waist (1).
 */
namespace fitness_core
{
	public enum GoalDataType
	{
		Weight,
		Waist
	}
}
