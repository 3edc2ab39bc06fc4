/*
 * Loads the full exercise list from the REST endpoint with the current user's auth token and
 * passes the deserialized list to successCallback. Every failure goes to errorCallback. A
 * non-success HTTP status reports its status code and reason phrase. A read or JSON error, a
 * transport exception, or an exception thrown by successCallback itself reports code 0 with the
 * message.
 */
using System;
using System.Net.Http;
using fitness_core.Datacontracts;
using Newtonsoft.Json;

namespace fitness_core
{
	public class FitnessDeveloperService : IDeveloperService
	{
		public FitnessDeveloperService()
		{
		}

		public void GetAllExercises(
			Action<System.Collections.Generic.List<ExerciseObj>> successCallback,
			Action<int, string> errorCallback)
		{
			FitnessRestClient.Get(
				uri: "/exercise/getallexercises",
				completeCallback: async (HttpResponseMessage response) =>
					{
						if (response.IsSuccessStatusCode)
						{
							try
							{
								var responseContentStr = await response.Content.ReadAsStringAsync();
								var responseObj = JsonConvert.DeserializeObject<System.Collections.Generic.List<ExerciseObj>>(responseContentStr);
								successCallback.Invoke(responseObj);
							}
                            catch (Exception e)
                            {
                                errorCallback.Invoke(0, e.Message);
                            }
                        }
						else
						{
							errorCallback.Invoke((int)response.StatusCode, response.ReasonPhrase);
						}
					}, 
				exceptionCallback: (string errorMsg) => 
					{
						errorCallback.Invoke(0, errorMsg);
					},
				authToken: User.SharedUser.AuthToken);
		}
	}
}
