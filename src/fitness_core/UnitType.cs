/*
 * Measurement systems: English is 0 and the default, Metric is 1.
 */
namespace fitness_core
{
	public enum UnitType {
		English,
		Metric
	}
}
