/*
 * REST wrapper over FitnessRestClient.Get: each method builds a path from the user's uuid, sends
 * the shared user's auth token, and reports through one of two callbacks. Successful responses are
 * read as JSON into a data contract and passed to successCallback. A non-success status goes to
 * errorCallback with its status code and reason phrase, while transport errors and read or parse
 * exceptions go with status 0 and a message.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using ModernHttpClient;
using Newtonsoft.Json;
using System.Net;

using fitness_core.Datacontracts;

namespace fitness_core
{
	public class FitnessWorkoutService : IWorkoutService
	{
		public FitnessWorkoutService ()
		{
		}

		public void GetFitTest (string uuid, Action<WorkoutObj> successCallback, Action<HttpStatusCode, string> errorCallback) 
		{
			// The uuid is appended to the path as it is.
			FitnessRestClient.Get ("/fittest/getfittestforuser/" + uuid, 
				async (response) => {
					if (response.IsSuccessStatusCode) {
						try {
							var content = await response.Content.ReadAsStringAsync ();
							var workout = JsonConvert.DeserializeObject<WorkoutObj> (content);
							// Set on the client after deserializing, so it is true whatever the
							// response contained.
							workout.IsFitTest = true;
							// The callback runs inside the try, so an exception it throws is also
							// reported through errorCallback with status 0.
							successCallback (workout);
						} catch (Exception e) {
							// 0 is not an HTTP status; it marks failures that have no server
							// status.
							errorCallback(0, e.Message);
						}
					} else {
						errorCallback (response.StatusCode, response.ReasonPhrase);
					}
				},
				(errorMsg) => {
					errorCallback (0, errorMsg);
				}, User.SharedUser.AuthToken
			);
		}

		public void GenerateProgram (string uuid, Action<UserProgramObj> successCallback, Action<HttpStatusCode, string> errorCallback)
		{
			// Same flow as GetProgram; only the endpoint differs.
			FitnessRestClient.Get ("/program/generateprogram/" + uuid, 
				async (response) => {
					if (response.IsSuccessStatusCode) {
						try {
							var content = await response.Content.ReadAsStringAsync ();
							var program = JsonConvert.DeserializeObject<UserProgramObj> (content);
							successCallback (program);
						} catch (Exception e) {
							errorCallback(0, e.Message);
						}
					} else {
						errorCallback (response.StatusCode, response.ReasonPhrase);
					}
				},
				(errorMsg) => {
					errorCallback (0, errorMsg);
				}, User.SharedUser.AuthToken
			);
		}

		public void GetProgram (string uuid, Action<UserProgramObj> successCallback, Action<HttpStatusCode, string> errorCallback)
		{
			FitnessRestClient.Get ("/program/getprogramforuser/" + uuid, 
				async (response) => {
					if (response.IsSuccessStatusCode) {
						try {
							var content = await response.Content.ReadAsStringAsync ();
							var program = JsonConvert.DeserializeObject<UserProgramObj> (content);
							successCallback (program);
						} catch (Exception e) {
							errorCallback(0, e.Message);
						}
					} else {
						errorCallback (response.StatusCode, response.ReasonPhrase);
					}
				},
				(errorMsg) => {
					errorCallback (0, errorMsg);
				}, User.SharedUser.AuthToken
			);
		}

		public void ResetProgram (string uuid, Action successCallback, Action<HttpStatusCode, string> errorCallback)
		{
			// No body is read; any success status counts as done.
			FitnessRestClient.Get ("/user/clearprogramforuser/" + uuid, 
				(response) => {
					if (response.IsSuccessStatusCode) {
						successCallback ();
					} else {
						errorCallback (response.StatusCode, response.ReasonPhrase);
					}
				},
				(errorMsg) => {
					errorCallback (0, errorMsg);
				}, User.SharedUser.AuthToken
			);
		}
	}
}
