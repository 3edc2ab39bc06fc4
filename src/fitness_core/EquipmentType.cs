/*
 * Three equipment kinds, a smaller set than equipmentNameEnum's nine.
 */
namespace fitness_core
{
	public enum EquipmentType {
		PullupBar,
		Dumbbells,
		FoamRoller
	}
}
