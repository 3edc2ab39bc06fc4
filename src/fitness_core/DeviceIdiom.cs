/*
 * Device form factor: Phone is 0 and the default, Tablet 1.
 */
namespace fitness_core
{
	public enum DeviceIdiom {
		Phone,
		Tablet
	}
}
