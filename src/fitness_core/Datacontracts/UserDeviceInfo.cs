/*
 * Associates a user id and platform number with a device token.
 */
namespace fitness_core.Datacontracts
{
	public class UserDeviceInfo
	{
		public UserDeviceInfo ()
		{
		}

		public int UserId { get; set; }
		public int Platform { get; set; }
		public string DeviceToken { get; set; }
	}
}
