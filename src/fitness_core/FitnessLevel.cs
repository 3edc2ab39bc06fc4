/*
 * Fitness levels; None is -1, so Fat is 0 and the default.
 */
namespace fitness_core
{
	public enum FitnessLevel
	{
		None = -1,
		Fat,
		Average,
		Athletic
	};
}
