/*
 * Connection kinds; None is 0, so the default means no connection.
 */
namespace fitness_core
{
	public enum NetworkConnectionType
	{
		None,
		WIFI,
		CarrierData
	}
}
