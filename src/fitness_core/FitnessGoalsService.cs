/*
 * Reads and writes the signed-in user's workout history through FitnessRestClient, authenticating
 * each call with User.SharedUser.AuthToken. Both methods map the HTTP outcome onto callbacks: a
 * non-success status passes through with its reason phrase, and a transport error arrives as
 * status 0.
 */
using System;
using System.Collections.Generic;

using fitness_core.Datacontracts;

using System.Net;
using System.Net.Http;
using Newtonsoft.Json;

namespace fitness_core
{
	public class FitnessGoalsService : IGoalsService
	{
		public FitnessGoalsService ()
		{
		}

		/// <summary>
		/// On success, the callback receives the list deserialized from the response body; a
		/// transport failure or an unreadable body reports status 0 with the error message.
		/// </summary>
		public void GetLogEntries(Action<List<UserHistoryObj>> successCallback, Action<HttpStatusCode, string> errorCallback) 
		{
			// The user's UUID is appended to the path and read from User.SharedUser at request
			// time.
			FitnessRestClient.Get ("/user/getuserhistorybyid/" + User.SharedUser.UUID, 
				async(response) => {
					if (response.IsSuccessStatusCode) {
						try {
							// Reading the body is awaited inside the handler, so successCallback
							// runs after Get has already returned.
							string json = await response.Content.ReadAsStringAsync ();
							var logEntries = JsonConvert.DeserializeObject<List<UserHistoryObj>> (json);

							successCallback (logEntries);
						} catch (Exception e) {
							errorCallback (0, e.Message);
						}
					} else {
						errorCallback (response.StatusCode, response.ReasonPhrase);
					}},

				(string errorMsg) => {
					errorCallback(0, errorMsg);
				}, 
				User.SharedUser.AuthToken);
		}

		public void SetLogEntry(UserHistoryObj logEntry, Action successCallback, Action<HttpStatusCode, string> errorCallback) 
		{
			// Sends logEntry as the body; a success status is enough, and the response body is
			// never read.
			FitnessRestClient.Post<UserHistoryObj>("/user/postuserhistory", logEntry, 
					(response) => {
						if (response.IsSuccessStatusCode) {
							successCallback();
						}
						else {
							errorCallback(response.StatusCode, response.ReasonPhrase);
						}},
					(string errorMsg) => {
						errorCallback (0, errorMsg);
					},
					User.SharedUser.AuthToken);
		}
	}
}
