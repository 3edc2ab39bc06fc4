// Stands in for the app's REST API (served at the root and under /api): accounts with the
// .ASPXAUTH cookie, users, workouts, achievements, history, fit test, programs, version and IAP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using fitness_core;
using fitness_core.Datacontracts;
using Newtonsoft.Json;

namespace fitness_server
{
	public class FitnessApi
	{
		private class UserRecord
		{
			public UserObj User;
			public List<UserWorkoutObj> Workouts = new List<UserWorkoutObj>();
			public List<UserHistoryObj> History = new List<UserHistoryObj>();
			public List<string> DeviceTokens = new List<string>();
			public UserProgramObj Program;
		}

		private static readonly string[] sCookieAreas = { "user", "workout", "fittest", "program", "exercise", "iap" };
		private readonly object mLock = new object();
		private readonly Catalogue mCatalogue;
		private readonly int mRequiredVersion;
		private readonly Dictionary<string, AccountObj> mAccounts = new Dictionary<string, AccountObj>();
		private readonly Dictionary<string, AccountObj> mTokens = new Dictionary<string, AccountObj>();
		private readonly Dictionary<int, UserRecord> mUsers = new Dictionary<int, UserRecord>();
		private int mNextUserId = 1;
		private int mNextProgramId = 1;

		public FitnessApi(Catalogue catalogue, int requiredVersion)
		{
			mCatalogue = catalogue;
			mRequiredVersion = requiredVersion;
		}

		// Returns the status sent, or -1 when the path is not an API route.
		public int Serve(HttpListenerRequest request, HttpListenerResponse response)
		{
			string path = request.Url.AbsolutePath.ToLowerInvariant();
			if (path.StartsWith("/api/"))
			{
				path = path.Substring(4);
			}
			string[] parts = path.Trim('/').Split('/');
			if (parts.Length < 2)
			{
				return -1;
			}
			string route = parts[0] + "/" + parts[1];
			string body = new StreamReader(request.InputStream).ReadToEnd();
			lock (mLock)
			{
				switch (route)
				{
					case "version/getrequiredversion":
						return Json(response, new VersionObj { ServiceVersion = 1, AndroidVersion = mRequiredVersion, AndroidURL = "https://server.example/download" });
					case "account/register":
						return Register(JsonConvert.DeserializeObject<AccountObj>(body), response);
					case "account/login":
					case "account/loginfacebook":
						return LogIn(JsonConvert.DeserializeObject<AccountObj>(body), route == "account/loginfacebook", response);
					case "account/resetuserpassword":
						AccountObj forgotten;
						return Status(response, mAccounts.TryGetValue(Key(request.QueryString["email"]), out forgotten) ? 200 : 404);
				}
				if (!sCookieAreas.Contains(parts[0]))
				{
					return -1;
				}
				AccountObj account = AccountOf(request.Headers["Cookie"]);
				if (account == null)
				{
					return Status(response, 401);
				}
				return ServeUserArea(route, parts.Length > 2 ? parts[2] : "", request, body, account, response);
			}
		}

		private int ServeUserArea(string route, string arg, HttpListenerRequest request, string body, AccountObj account, HttpListenerResponse response)
		{
			UserRecord record = null;
			int id;
			if (int.TryParse(arg, out id))
			{
				mUsers.TryGetValue(id, out record);
			}
			switch (route)
			{
				case "user/post":
					UserObj posted = JsonConvert.DeserializeObject<UserObj>(body);
					posted.Id = mNextUserId++;
					posted.equipmentOwned = posted.equipmentOwned ?? new List<EquipmentObj>();
					mUsers[posted.Id] = new UserRecord { User = posted };
					return FitnessServer.Send(response, 200, posted.Id.ToString(), "text/plain");
				case "user/putuser":
					UserObj update = JsonConvert.DeserializeObject<UserObj>(body);
					if (!mUsers.TryGetValue(update.Id, out record))
					{
						return Status(response, 404);
					}
					// Program, fit test and subscription are the server's to set.
					update.equipmentOwned = update.equipmentOwned ?? new List<EquipmentObj>();
					update.ProgramId = record.User.ProgramId;
					update.HasTakenFitTest = record.User.HasTakenFitTest;
					update.IsPaidSubscriber = record.User.IsPaidSubscriber;
					update.SubscriberStatus = record.User.SubscriberStatus;
					update.SubscriptionStartDate = record.User.SubscriptionStartDate;
					update.SubscriptionEndDate = record.User.SubscriptionEndDate;
					record.User = update;
					return Status(response, 200);
				case "user/adduserdevice":
					UserDeviceInfo device = JsonConvert.DeserializeObject<UserDeviceInfo>(body);
					if (!mUsers.TryGetValue(device.UserId, out record))
					{
						return Status(response, 404);
					}
					record.DeviceTokens.Add(device.DeviceToken);
					return Status(response, 200);
				case "user/byloginid":
					string email = request.QueryString["email"];
					string facebookId = request.QueryString["facebookid"];
					record = mUsers.Values.FirstOrDefault(u => email != null ? Key(u.User.email) == Key(email) : facebookId != null && u.User.facebookUserId == facebookId);
					return record == null ? Status(response, 404) : Json(response, record.User);
				case "user/postuserhistory":
					record = mUsers.Values.FirstOrDefault(u => Owns(account, u.User));
					if (record == null)
					{
						return Status(response, 404);
					}
					// One entry a day: a post for a day that has one replaces it.
					UserHistoryObj history = JsonConvert.DeserializeObject<UserHistoryObj>(body);
					record.History.RemoveAll(h => h.EffectiveDate.Date == history.EffectiveDate.Date);
					record.History.Add(history);
					return Status(response, 200);
				case "workout/postworkoutdto":
					UserWorkoutObj workout = JsonConvert.DeserializeObject<UserWorkoutObj>(body);
					if (!mUsers.TryGetValue(workout.UserId, out record))
					{
						return Status(response, 404);
					}
					PostWorkout(record, workout);
					return Status(response, 200);
				case "exercise/getallexercises":
					return Json(response, mCatalogue.All());
				case "iap/getproductids":
					return Json(response, new List<IAPProductDescription>
					{
						new IAPProductDescription { ProductSKU = "subscription_monthly", StoreName = "GooglePlay", SubscriptionPeriod = 1 },
						new IAPProductDescription { ProductSKU = "subscription_yearly", StoreName = "GooglePlay", SubscriptionPeriod = 12 }
					});
				case "iap/verifyreceipt":
					// No store can be asked here, so no receipt is ever accepted.
					return Json(response, new IAPValidationResponse { Status = false, Error = "receipt refused", Transaction = JsonConvert.DeserializeObject<IAPTransaction>(body) });
			}
			if (record == null)
			{
				return Status(response, 404);
			}
			switch (route)
			{
				case "user/get":
					return Json(response, record.User);
				case "user/getlatestuserachievements":
					return Json(response, Catalogue.Best(record.Workouts).OrderByDescending(b => b.Value[2]).Select(b => new AchievementObj
					{
						exerciseName = b.Key,
						exerciseNameLocalized = mCatalogue.Localize(b.Key),
						reps = b.Value[0],
						timeInCentiseconds = b.Value[0] > 0 ? 0 : b.Value[1]
					}).ToList());
				case "user/clearprogramforuser":
					record.Program = null;
					record.User.ProgramId = 0;
					record.User.HasTakenFitTest = false;
					record.User.characterClass = -1;
					return Status(response, 200);
				case "user/getuserhistorybyid":
					return Json(response, record.History);
				case "workout/getuserworkouts":
					return Json(response, Enumerable.Reverse(record.Workouts).ToList());
				case "fittest/getfittestforuser":
					return Json(response, mCatalogue.BuildFitTest(record.User));
				case "program/generateprogram":
					record.Program = mCatalogue.BuildProgram(record.User, mNextProgramId++, record.Workouts);
					record.User.ProgramId = record.Program.ProgramId;
					return Json(response, record.Program);
				case "program/getprogramforuser":
					return record.Program == null ? Status(response, 404) : Json(response, record.Program);
			}
			return -1;
		}

		private int Register(AccountObj account, HttpListenerResponse response)
		{
			string key = string.IsNullOrEmpty(account.FacebookID) ? Key(account.Email) : "fb:" + account.FacebookID;
			if (mAccounts.ContainsKey(key))
			{
				return Status(response, 401);
			}
			mAccounts[key] = account;
			return Status(response, 200);
		}

		private int LogIn(AccountObj posted, bool facebook, HttpListenerResponse response)
		{
			AccountObj account;
			if (facebook)
			{
				// Facebook vouches for the person, so the first log-in opens the account.
				if (string.IsNullOrEmpty(posted.FacebookID) || string.IsNullOrEmpty(posted.AccessToken))
				{
					return Status(response, 401);
				}
				if (!mAccounts.TryGetValue("fb:" + posted.FacebookID, out account))
				{
					mAccounts["fb:" + posted.FacebookID] = account = posted;
				}
			}
			else if (!mAccounts.TryGetValue(Key(posted.Email), out account) || account.Password != posted.Password)
			{
				return Status(response, 401);
			}
			string token = Guid.NewGuid().ToString("N");
			mTokens[token] = account;
			response.AddHeader("Set-Cookie", ".ASPXAUTH=" + token + "; path=/; HttpOnly");
			return Status(response, 200);
		}

		private void PostWorkout(UserRecord record, UserWorkoutObj workout)
		{
			foreach (UserMovementObj movement in workout.movements ?? new List<UserMovementObj>())
			{
				movement.exercise.exerciseNameLocalized = mCatalogue.Localize(movement.exercise.exerciseName);
			}
			record.Workouts.Add(workout);
			UserProgramObj program = record.Program;
			if (workout.workoutNumber == 0)
			{
				record.User.HasTakenFitTest = true;
			}
			else if (program != null && workout.workoutNumber == program.nextWorkoutNumber)
			{
				// Three workouts a week: two days apart, three after every third one; the streak
				// holds while no scheduled day is missed by more than a day.
				bool onTime = program.nextWorkoutDay == null || workout.workoutEnd.Date <= program.nextWorkoutDay.Value.Date.AddDays(1);
				program.workoutStreak = onTime ? program.workoutStreak + 1 : 1;
				program.nextWorkoutNumber++;
				program.DateOfLastWorkout = workout.workoutEnd;
				program.nextWorkoutDay = workout.workoutEnd.Date.AddDays(workout.workoutNumber % 3 == 0 ? 3 : 2);
			}
		}

		// The client sends back the whole Set-Cookie value; only .ASPXAUTH=<token> counts.
		private AccountObj AccountOf(string cookie)
		{
			AccountObj account = null;
			foreach (string part in (cookie ?? "").Split(';', ','))
			{
				string[] pair = part.Trim().Split(new[] { '=' }, 2);
				if (pair.Length == 2 && pair[0] == ".ASPXAUTH" && mTokens.TryGetValue(pair[1], out account))
				{
					break;
				}
			}
			return account;
		}

		private static bool Owns(AccountObj account, UserObj user)
		{
			return string.IsNullOrEmpty(account.FacebookID) ? Key(account.Email) == Key(user.email) : account.FacebookID == user.facebookUserId;
		}

		private static string Key(string email)
		{
			return (email ?? "").Trim().ToLowerInvariant();
		}

		private static int Json(HttpListenerResponse response, object value)
		{
			return FitnessServer.Send(response, 200, JsonConvert.SerializeObject(value));
		}

		private static int Status(HttpListenerResponse response, int status)
		{
			return FitnessServer.Send(response, status, "", "text/plain");
		}
	}
}
