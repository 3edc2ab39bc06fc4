/*
 * Tests subscription gating with a user who has not paid. The first test wraps
 * JobSettingsTests.LogIn in Printed to catch the pending restore during login, then flips the
 * workout tab's subscribed status and watches the start button follow it. The second captures the
 * loading overlay through the busy event, lists the products, makes a purchase that fails and
 * restores.
 */
using System;
using Android.App;
using Android.OS;
using fitness_core;
using fitness_core.Datacontracts;
using Xunit;

namespace fitness_tests
{
	public class JobIAPTests
	{
		[Fact]
		public void LogInRunsThePendingRestoreAndTheTabsFollowTheUnpaidStatus()
		{
			// Declared outside so the lambda given to Printed can assign it and the using block
			// can dispose it.
			Phone phone = null;
			string printed = JobSettingsTests.Printed (() => phone = JobSettingsTests.LogIn ("unpaid@example.com", true));
			using (phone)
			{
				Assert.Contains ("[APPLE] Restoring purchases", printed);
				Assert.Equal (SubscriptionStatus.UnPaid, User.SharedUser.SubscriptionType);
				Assert.Equal ("Subscribe to unlock all workouts.", ServiceContainer.Resolve<HomeTabViewModel> ().SubscribeFooterText);
				phone.Do ("page 1");
				phone.Until ("Day 1");
				Assert.DoesNotContain ("#WorkoutTabStartWorkoutOverviewButton", phone.Screen ());
				var workoutTab = ServiceContainer.Resolve<WorkoutTabViewModel> ();
				// The start button follows the status set on the view model, with no new login.
				workoutTab.UpdateSubscribedStatus (true);
				Assert.Contains ("#WorkoutTabStartWorkoutOverviewButton \"Start Workout\"", phone.Screen ());
				workoutTab.UpdateSubscribedStatus (false);
				Assert.DoesNotContain ("#WorkoutTabStartWorkoutOverviewButton", phone.Screen ());
			}
		}

		[Fact]
		public void TheScreenListsTheProductsAndAPurchaseFailsUnpaid()
		{
			using (Phone phone = JobSettingsTests.LogIn ("buyer@example.com", true))
			{
				phone.Do ("page 1");
				phone.Until ("Day 1");
				// The screen right after the products are asked for, before any answer comes back.
				var main = ServiceContainer.Resolve<MainViewModel> ();
				string busy = null;
				// Captures the screen on the main looper once the product request turns busy; the
				// ?? keeps only the first capture.
				EventHandler<BusyChangedEventArgs> look = (s, e) => {
					if (e.TaskName == "busy_getting_product_ids")
						new Handler (Looper.MainLooper).Post (() => busy = busy ?? phone.Screen ());
				};
				main.IsBusyChanged += look;
				phone.Tap ("WorkoutTabUpgradeButton");
				main.IsBusyChanged -= look;
				Assert.Contains ("#loadingOverlayText \"Loading products...\"", busy);
				string screen = phone.Until ("subscription_yearly");
				Assert.Contains ("#product_titleView \"subscription_monthly\"\n            TextView #product_priceView \"$4.99\"", screen);
				Assert.DoesNotContain ("#loadingOverlay", screen);
				screen = phone.Tap ("\"subscription_monthly\"");
				// A purchase ends in the failed, unpaid alert.
				Assert.Contains ("\"Purchase Failed\"\n    TextView \"The purchase was not paid.\"", screen);
				phone.Tap ("\"OK\"");
				screen = phone.Tap ("restore_button");
				Assert.DoesNotContain ("AlertDialog", screen);
				Assert.DoesNotContain ("#loadingOverlay", screen);
				// Restore shows no alert or overlay and leaves the user unsubscribed, with a
				// restore still marked as needed.
				Assert.False (User.SharedUser.IsSubscribed);
				Assert.True (GlobalSettings.SharedSettings.NeedsRestorePurchases);
			}
		}
	}
}
