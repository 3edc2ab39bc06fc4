/*
 * Login identifier kinds; UUID is 0 and so the default.
 */
namespace fitness_core
{
	public enum LoginIDType
	{
		UUID,
		Email,
		Facebook
	}
}
