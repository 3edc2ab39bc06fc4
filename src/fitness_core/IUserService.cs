/*
 * User account calls: creating, updating and looking up users, fetching achievements and workouts,
 * and registering devices. Each answers through callbacks, with failures giving an HTTP status and
 * a message; SubmitUser's success passes back a string.
 */
using System;
using System.Net;
using System.Collections.Generic;
using fitness_core.Datacontracts;

namespace fitness_core
{
	public interface IUserService
	{
		void SubmitUser(UserObj user, Action<string> successCallback, Action<HttpStatusCode, string> errorCallback);
		void UpdateUser(UserObj user, Action successCallback, Action<HttpStatusCode, string> errorCallback);
		/// <summary>
		/// idType states whether id holds a UUID, an email or a Facebook id.
		/// </summary>
		void GetUserByLoginID(string id, LoginIDType idType, Action<UserObj> successCallback, Action<HttpStatusCode, string> errorCallback);
		void GetAchievements(string uuid, Action<List<AchievementObj>> successCallback, Action<HttpStatusCode, string> errorCallback);
		void GetUserWorkouts(string uuid, Action<List<UserWorkoutObj>> successCallback, Action<HttpStatusCode, string> errorCallback);
		void PostUserWorkout (UserWorkoutObj workout, Action successCallback, Action<HttpStatusCode, string> errorCallback);

		/// <summary>
		/// Takes only an error callback, so success is not reported.
		/// </summary>
		void AddDeviceForUser (UserDeviceInfo deviceInfo, Action<HttpStatusCode, string> errorCallback);
	}
}
