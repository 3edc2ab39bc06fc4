/*
 * OS version values; IOS6 is 0 and so the default.
 */
namespace fitness_core
{
	public enum OSVersion
	{
		IOS6,
		IOS7,
		IOS8
	}
}
