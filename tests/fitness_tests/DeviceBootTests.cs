/*
 * Boots a fresh phone and checks that its first screen is the login activity with its email,
 * register and other login buttons.
 */
using Xunit;

namespace fitness_tests
{
	public class DeviceBootTests
	{
		[Fact]
		public void BootsFromTheLauncherToTheLoginScreen()
		{
			using (Phone phone = Phone.Boot())
			{
				string screen = phone.Screen();
				Assert.StartsWith("== FitnessLoginActivity", screen);
				Assert.Contains("Button #fbLoginBtn", screen);
				Assert.Contains("Button #emailLoginBtn", screen);
				Assert.Contains("Button #registerBtn", screen);
			}
		}
	}
}
