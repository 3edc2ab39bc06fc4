/*
 * Workout section kinds, numbered 0 to 8 in order.
 */
namespace fitness_core.Datacontracts
{
	public enum WorkoutSectionType {
		GPP,
		FatLoss,
		Strength,
		Conditioning,
		Mobility,
		EnduranceStrength,
		CoolDown,
		MaxStrength,
		Warmup
	}
}
