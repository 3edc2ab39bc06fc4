/*
 * Equipment names; dumbbell is 0 and the default, jumpRope 8.
 */
namespace fitness_core.Datacontracts
{
	public enum equipmentNameEnum {
		dumbbell, 
		golfBall,
		resistanceBand,
		kettleBell,
		barbellFreeweights,
		foamRoller,
		pullupBar,
		bench,
		jumpRope
	}

}
