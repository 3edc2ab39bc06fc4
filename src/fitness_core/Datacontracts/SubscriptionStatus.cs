/*
 * Subscription states; UnPaid is 0 and so the default.
 */
namespace fitness_core.Datacontracts
{
	public enum SubscriptionStatus
	{
		UnPaid,
		Paid,
		Trial,
		Expired

	}
}
