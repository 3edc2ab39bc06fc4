/*
 * Checks the tab view models against answers from Core.Server and from a local HTTP listener: the
 * goals log shown in the user's units and saved in kilograms, nutrition files listed from an S3
 * bucket, the daily water reset, and in-app purchase calls. Each test resets the core, sets the
 * answers, starts an action and waits with Core.Until for its callback before asserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using fitness_core;
using fitness_core.Datacontracts;
using Newtonsoft.Json;
using Xunit;

namespace fitness_tests
{
	[Collection ("core")]
	public class CoreTabTests
	{
		[Fact]
		public void GoalsShowTheLogInTheUsersUnitsAndSaveInMetric()
		{
			var user = Core.Reset ();
			DateTime today = DateTime.Today;
			// History comes back in kilograms, with one entry two days ago, one today and one 40
			// days ago; other paths answer 404.
			Core.Server = path => path == "/user/postuserhistory" ? string.Empty : path != "/user/getuserhistorybyid/42" ? null : new[] {
				new UserHistoryObj () { Weight = 80, WaistAtBellyButton = 90, EffectiveDate = today.AddDays (-2) },
				new UserHistoryObj () { Weight = 79, WaistAtBellyButton = 89, EffectiveDate = today.AddHours (8) },
				new UserHistoryObj () { Weight = 82, WaistAtBellyButton = 91, EffectiveDate = today.AddDays (-40) } };
			var vm = ServiceContainer.Resolve<GoalsViewModel> ();
			var actions = new List<string> ();
			vm.PerformedAction += (s, e) => actions.Add (e.ActionName);

			vm.ResolveLogEntries ();
			Core.Until (() => vm.SelectedEntries.Count > 0);
			// The week view, starting six days ago, shows pounds (80 kg as 176.4, 79 kg as 174.2)
			// and leaves out the 40-day-old entry; today's entry is selected and nothing follows
			// it.
			Assert.Equal (new[] { 176.4f, 174.2f }, vm.SelectedEntries.Select (e => e.Weight));
			Assert.Equal (174.2f, vm.SelectedEntry.Weight);
			Assert.Equal (today.AddDays (-6), vm.GraphStartDate);
			Assert.False (vm.CanSelectNextEntry);
			Assert.True (vm.CanSelectPreviousEntry);

			vm.SelectedDate = vm.SelectedDate.AddDays (-1);
			Assert.Null (vm.SelectedEntry);
			Assert.True (vm.CanSelectNextEntry);
			// Moving to yesterday selects nothing, allows stepping forward, and leaves one entry
			// in the week that ends there.
			Assert.Single (vm.SelectedEntries);
			vm.TimeFrame = GoalTimeFrame.Month;
			Assert.Equal (today.AddMonths (-1), vm.GraphStartDate);
			Assert.Equal (2, vm.SelectedEntries.Count);
			vm.TimeFrame = GoalTimeFrame.Year;
			// The year view reaches the 40-day entry, first in date order: 82 kg ≈ 180.8 lb.
			Assert.Equal (180.8f, vm.SelectedEntries[0].Weight);

			vm.AddNewLogEntry ();
			Assert.Equal (today.AddDays (-1), vm.EditedEntry.EffectiveDate);
			// The new entry takes the selected date, yesterday, and is prefilled with 160 lb.
			Assert.Equal (160f, vm.EditedEntry.Weight);
			vm.EditedEntry.Weight = 170;
			vm.SetLogEntry (vm.EditedEntry);
			Core.Until (() => actions.Contains ("SetLogEntry"));
			var posted = JsonConvert.DeserializeObject<UserHistoryObj> (Core.TakeRequests ().Last ().Substring ("POST /user/postuserhistory ".Length));
			// The edited 170 lb is posted in kilograms: 170 × 0.4536 ≈ 77.11.
			Assert.Equal (77.11, posted.Weight, 2);
			// The saved entry is inserted by date, between the entry from two days ago and
			// today's.
			Assert.Equal (new[] { 180.8f, 176.4f, 170f, 174.2f }, vm.SelectedEntries.Select (e => e.Weight));
			Assert.Equal (new[] { "EditLogEntry", "SetLogEntry" }, actions);

			user.UnitType = UnitType.Metric;
			vm.ConvertLogEntries (UnitType.Metric);
			// Converting to metric rounds to one decimal, so 77.11 shows as 77.1.
			Assert.Equal (new[] { 82f, 80f, 77.1f, 79f }, vm.SelectedEntries.Select (e => e.Weight));

			// A body that isn't a log offers a retry.
			Core.Server = path => "not a log";
			vm.ResolveLogEntries ();
			Core.Until (() => Core.Alerts.Count == 1);
			Assert.Equal ("Retry", Core.Alerts[0].PositiveButtonText);
		}

		[Fact]
		public void NutritionListsReadableFilesAndSurvivesAnS3Error()
		{
			Core.Reset ();
			var socket = new TcpListener (IPAddress.Loopback, 0);
			socket.Start ();
			// Port 0 lets the OS pick a free port, which is released again so the HttpListener can
			// bind it.
			string endpoint = "http://127.0.0.1:" + ((IPEndPoint)socket.LocalEndpoint).Port + "/";
			socket.Stop ();
			var bucket = new HttpListener ();
			bucket.Prefixes.Add (endpoint);
			bucket.Start ();
			ThreadPool.QueueUserWorkItem (state => {
				try
				{
					while (true)
					{
						var context = bucket.GetContext ();
						// Only the guides prefix gets a listing; any other request, the homework
						// listing included, gets 403 AccessDenied.
						bool guides = context.Request.QueryString["prefix"] == "nutrition/guides/";
						byte[] body = Encoding.UTF8.GetBytes (guides
							? "<ListBucketResult xmlns=\"http://s3.amazonaws.com/doc/2006-03-01/\"><IsTruncated>false</IsTruncated><Contents><Key>nutrition/guides/shopping_list_week_1.pdf</Key></Contents><Contents><Key>nutrition/guides/recipes.pdf</Key></Contents></ListBucketResult>"
							: "<Error><Code>AccessDenied</Code><Message>Access Denied</Message></Error>");
						context.Response.StatusCode = guides ? 200 : 403;
						context.Response.OutputStream.Write (body, 0, body.Length);
						context.Response.Close ();
					}
				}
				catch (Exception) { }
			});
			// These standard AWS variables point the S3 calls at the local listener, with a region
			// and keys to sign with.
			Environment.SetEnvironmentVariable ("AWS_ENDPOINT_URL_S3", endpoint);
			Environment.SetEnvironmentVariable ("AWS_REGION", "us-east-1");
			Environment.SetEnvironmentVariable ("AWS_ACCESS_KEY_ID", "YOUR_AWS_ACCESS_KEY");
			Environment.SetEnvironmentVariable ("AWS_SECRET_ACCESS_KEY", "YOUR_AWS_SECRET_KEY");
			try
			{
				var vm = ServiceContainer.Resolve<NutritionTabViewModel> ();
				var raised = new List<string> ();
				var files = new List<FitnessFileInfo> ();
				vm.PropertyChanged += (s, e) => raised.Add (e.PropertyName);
				vm.PerformedAction += (s, e) => files.Add ((FitnessFileInfo)e.ActionObject);

				vm.ResolveGuideFiles ();
				Core.Until (() => vm.GuideList != null);
				Assert.Equal (new[] { "nutrition/guides/shopping_list_week_1.pdf", "nutrition/guides/recipes.pdf" }, vm.GuideList);
				// Display names drop the folder and extension, turn underscores into spaces and
				// capitalise each word.
				Assert.Equal (new[] { "Shopping List Week 1", "Recipes" }, vm.GuideList.Select (k => vm.GetDisplayStringForKey (k, false)));
				vm.OpenFile (vm.GuideList[0]);
				vm.OpenFile ("nutrition/videos/lesson_1.mp4");
				Assert.StartsWith (endpoint + "example-fitness-bucket/nutrition/guides/shopping_list_week_1.pdf?", files[0].Url);
				// Each opened file is raised with a path-style URL under the endpoint plus a
				// query, and with a type from its extension: the PDF as Web, the MP4 as Video.
				Assert.Equal ("Web Video", string.Join (" ", files.Select (f => f.FileType)));

				vm.ResolveHomeworkFiles ();
				Core.Until (() => Core.Alerts.Count == 1);
				Assert.False (vm.IsBusy);
				Assert.Null (vm.HomeworkList);
				// The 403 ends in one alert, busy cleared and no homework list, and GuideList is
				// the only property change raised in the whole test.
				Assert.Equal (new[] { "GuideList" }, raised);
			}
			finally
			{
				Environment.SetEnvironmentVariable ("AWS_ENDPOINT_URL_S3", null);
				// Stopping the listener makes GetContext throw, which the empty catch turns into
				// the worker's exit.
				bucket.Stop ();
			}
		}

		[Fact]
		public void NewDayResetsTheWaterLog()
		{
			var user = Core.Reset ();
			user.ResetWater ();
			user.WaterConsumed[0].Amount = 8;
			user.LastAppOpenTime = DateTime.Now.AddDays (-1);
			user.OnAppResumed ();
			// A last open on an earlier day makes resuming empty the five water slots and save
			// them to user.json in Home.
			Assert.Equal (0, user.TotalWaterConsumed);
			Assert.Equal (new[] { "water_breakfast", "water_snack_1", "water_lunch", "water_snack_2", "water_dinner" }, user.WaterConsumed.Select (w => w.Name));
			Assert.Contains ("water_dinner", File.ReadAllText (Path.Combine (Core.Home, "user.json")));
			user.WaterConsumed[0].Amount = 8;
			// A second resume on the same day keeps the amount.
			user.OnAppResumed ();
			Assert.Equal (8, user.TotalWaterConsumed);
		}

		[Fact]
		public void SubscriptionProductsAndReceiptsComeFromTheServer()
		{
			Core.Reset ();
			Core.Server = path => path == "/iap/getproductids"
				? (object)new[] { new IAPProductDescription () { ProductSKU = "monthly", StoreName = "GooglePlay", SubscriptionPeriod = 1 } }
				: path == "/iap/verifyreceipt" ? new IAPValidationResponse () { Status = false, Error = "refused" } : null;
			var store = new StoreWithoutProducts ();
			List<IAPProductDescription> products = null;
			IAPValidationResponse verdict = null;

			store.GetProductIDs (p => products = p, (code, msg) => { });
			Core.Until (() => products != null);
			Assert.Equal ("monthly", products.Single ().ProductSKU);
			// The transaction is posted as JSON, and the server's refusal comes back as the
			// verdict with its Status and Error.
			store.VerifyReceipt (new IAPTransaction () { SKU = "monthly", UserId = 42, Receipt = "receipt" }, v => verdict = v, (code, msg) => { });
			Core.Until (() => verdict != null);
			Assert.False (verdict.Status);
			Assert.Equal ("refused", verdict.Error);
			Assert.Contains ("\"Receipt\":\"receipt\"", Core.TakeRequests ().Last ());
		}

		/// <summary>
		/// The store hooks are no-ops, so only the server-side product and receipt calls run.
		/// </summary>
		private class StoreWithoutProducts : IAPService
		{
			public override void RequestProductDetails(List<IAPProductDescription> productIds) { }
			public override void PurchaseProduct(string productId, int quantity) { }
			public override void RestorePurchases() { }
		}
	}
}
