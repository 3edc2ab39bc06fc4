/*
 * Workout calls keyed by a user uuid string: fetch a fit test, or generate, fetch or reset a
 * program, each answering through success or error callbacks that carry an HTTP status.
 */
using System;
using fitness_core.Datacontracts;
using System.Net;

namespace fitness_core
{
	public interface IWorkoutService
	{
		void GetFitTest (string uuid, Action<WorkoutObj> successCallback, Action<HttpStatusCode, string> errorCallback);

		void GenerateProgram (string uuid, Action<UserProgramObj> successCallback, Action<HttpStatusCode, string> errorCallback);

		void GetProgram (string uuid, Action<UserProgramObj> successCallback, Action<HttpStatusCode, string> errorCallback);

		void ResetProgram(string uuid, Action successCallback, Action<HttpStatusCode, string> errorCallback);
	}
}
