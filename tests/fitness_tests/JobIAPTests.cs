using System;
using System.IO;
using System.Linq;
using Android.App;
using fitness_core;
using fitness_core.Datacontracts;
using Xunit;

namespace fitness_tests
{
	public class JobIAPTests
	{
		[Fact]
		public void Explore()
		{
			using (Phone phone = JobSettingsTests.LogIn ("explore-iap@example.com", true))
			{
				string log = ""; Action<string, string> L = (k, v) => { log += "\n-----" + k + "\n" + v; File.WriteAllText ("/tmp/explore_iap.txt", log); };
				L ("page1", phone.Do ("page 1"));
				L ("wait", phone.Wait (2));
				L ("footer", ServiceContainer.Resolve<HomeTabViewModel> ().SubscribeFooterText);
				ServiceContainer.Resolve<WorkoutTabViewModel> ().UpdateSubscribedStatus (true);
				L ("paid", phone.Screen ());
				ServiceContainer.Resolve<WorkoutTabViewModel> ().UpdateSubscribedStatus (false);
				L ("upgrade", phone.Tap ("WorkoutTabUpgradeButton"));
				L ("wait", phone.Wait (1));
			}
		}
	}
}
