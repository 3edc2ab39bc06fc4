/*
 * Circuit kinds; None is 0 and so the default.
 */
namespace fitness_core.Datacontracts
{
	public enum CircuitType
	{
		None,
		Ladder,
		Regular,
		Timed,
        JacobsLadder
	}
}
