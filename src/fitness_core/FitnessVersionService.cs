/*
 * Fetches the server's required app version as a VersionObj through the fitness REST client,
 * sending the shared user's auth token. It reports the result or the failure through the caller's
 * callbacks.
 */
using System;
using fitness_core.Datacontracts;
using System.Net.Http;
using System.Net;
using Newtonsoft.Json;

namespace fitness_core
{
    public class FitnessVersionService : IVersionService
    {
        public FitnessVersionService ()
        {
        }
            
        #region IVersionService implementation
        public void GetRequiredVersion (Action<VersionObj> successCallback, Action<HttpStatusCode,string> errorCallback)
        {
            FitnessRestClient.Get("/version/getrequiredversion/", async (response) => 
                {
                    if (response.IsSuccessStatusCode)
                    {
                        // Parse failures here are caught and reported with status 0.
                        try
                        {
                            var result = await response.Content.ReadAsStringAsync();
                            VersionObj versionInfo = JsonConvert.DeserializeObject<VersionObj>(result);
                            // A JSON null body reaches successCallback as a null VersionObj.
                            successCallback(versionInfo);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            errorCallback(0, ex.Message);
                        }
                    }
                    else
                    {
                        // A non-2xx reply passes the HTTP status and reason phrase; a transport
                        // failure gives status 0 with the client's message.
                        errorCallback(response.StatusCode, response.ReasonPhrase);
                    }
                }, 
                (errorMsg) => {errorCallback(0,errorMsg);},
                User.SharedUser.AuthToken);
        }


        #endregion
    }
}
