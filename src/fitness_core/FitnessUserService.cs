/*
 * Wraps the user and workout endpoints of the fitness REST client and sends the shared user's auth
 * token with each request. Each method passes a 2xx reply to its success callback. A non-2xx reply
 * goes to the error callback with the HTTP status and reason phrase, and a transport failure with
 * status 0. The read methods parse the body with Json.NET, and parse failures also arrive as
 * status 0.
 */
using System;
using fitness_core.Datacontracts;
using System.Net.Http;
using System.Net;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace fitness_core
{
    public class FitnessUserService : IUserService
    {
        public FitnessUserService()
        {
        }

        #region IUserService implementation

        public void SubmitUser(UserObj user, Action<string> successCallback, Action<HttpStatusCode,string> errorCallback)
        {
            FitnessRestClient.Post<UserObj>("/user/post",user, 
                                            async (response) => {
                if(response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    successCallback(result);
                }
                else
                {
                    errorCallback(response.StatusCode, response.ReasonPhrase);
                }
            }, 
            // Error
            (errorMsg) => {
                // The literal 0 converts to HttpStatusCode without a cast and matches no HTTP
                // status, so callers can tell a transport error from a server rejection.
                errorCallback(0,errorMsg);
            },
            User.SharedUser.AuthToken);
        }

        public void UpdateUser(UserObj user, Action successCallback, Action<HttpStatusCode, string> errorCallback)
        {
            FitnessRestClient.Post<UserObj>("/user/putuser", user, 
                                            (response) => {
                if(response.IsSuccessStatusCode)
                {
                    successCallback();
                }
                else
                {
                    errorCallback(response.StatusCode, response.ReasonPhrase);
                }
            }, 
            // Error
            (errorMsg) => {
                errorCallback(0,errorMsg);
            },
            User.SharedUser.AuthToken);
        }

        public void AddDeviceForUser (UserDeviceInfo deviceInfo, Action<HttpStatusCode, string> errorCallback)
        {
            // There is no success callback: a 2xx reply is silent and only failures are reported.
            FitnessRestClient.Post<UserDeviceInfo>("/user/adduserdevice", deviceInfo, 
                (response) => {
                    if(!response.IsSuccessStatusCode)
                    {
                        errorCallback(response.StatusCode, response.ReasonPhrase);
                    }
                }, 
                // Error
                (errorMsg) => {
                    errorCallback(0,errorMsg);
                },
                User.SharedUser.AuthToken);
        }

        public void GetUserByLoginID (string id, LoginIDType idType, Action<UserObj> successCallback, Action<System.Net.HttpStatusCode, string> errorCallback)
        {
            string url = "/user/";
            // Email and Facebook ids go into the query string, encoded, and UUIDs into the path
            // as given.
            switch(idType)
            {
                case LoginIDType.UUID:
                    url += "get/" + id;
                    break;
                case LoginIDType.Email:
                    url += "byloginid?email="+Uri.EscapeDataString(id);
                    break;
                case LoginIDType.Facebook:
                    url += "byloginid?facebookid="+Uri.EscapeDataString(id);
                    break;
                default:
                    errorCallback(0,"invalid login ID type");
                    break;
            }
            FitnessRestClient.Get(url, async (response) => 
                {
                    if(response.IsSuccessStatusCode)
                    {
                        // A body that can't be read or parsed reaches errorCallback with status 0.
                        try
                        {
                            var result = await response.Content.ReadAsStringAsync();
                            // The raw body is written to the console before parsing.
                            Console.Write(result);
                            // A JSON null body yields a null UserObj, which is passed on to
                            // successCallback.
                            UserObj retUser = JsonConvert.DeserializeObject<UserObj>(result);
                            successCallback(retUser);
                        }
                        catch (Exception e)
                        {
                            errorCallback(0, e.Message);
                        }
                    }
                    else
                    {
                        errorCallback(response.StatusCode, response.ReasonPhrase);
                    }
            }, 
            (errorMsg) => {
                errorCallback(0,errorMsg);
            },
            User.SharedUser.AuthToken);
        }

        public void GetAchievements (string uuid, Action<List<AchievementObj>> successCallback, Action<System.Net.HttpStatusCode, string> errorCallback)
        {
            // The uuid goes into the path unencoded, so "abc" requests
            // /user/getlatestuserachievements/abc.
            FitnessRestClient.Get("/user/getlatestuserachievements/" + uuid, async (response) => 
                {
                    if(response.IsSuccessStatusCode)
                    {
                        try
                        {
                            var result = await response.Content.ReadAsStringAsync();
                            // A JSON null body deserializes to null and reaches successCallback as
                            // a null list.
                            List<AchievementObj> achievements = JsonConvert.DeserializeObject<List<AchievementObj>>(result);
                            successCallback(achievements);
                        }
                        catch (Exception e)
                        {
                            errorCallback(0, e.Message);
                        }
                    }
                    else
                    {
                        errorCallback(response.StatusCode, response.ReasonPhrase);
                    }
                }, 
                (errorMsg) => {errorCallback(0,errorMsg);},
                User.SharedUser.AuthToken);
        }

        public void GetUserWorkouts (string uuid, Action<List<UserWorkoutObj>> successCallback, Action<System.Net.HttpStatusCode, string> errorCallback)
        {
            // As with achievements, the uuid is appended to the path unencoded.
            FitnessRestClient.Get("/workout/getuserworkouts/" + uuid, async (response) => 
                {
                    if(response.IsSuccessStatusCode)
                    {
                        try
                        {
                            var result = await response.Content.ReadAsStringAsync();
                            List<UserWorkoutObj> workouts = JsonConvert.DeserializeObject<List<UserWorkoutObj>>(result);
                            successCallback(workouts);
                        }
                        catch (Exception e)
                        {
                            errorCallback(0, e.Message);
                        }
                    }
                    else
                    {
                        errorCallback(response.StatusCode, response.ReasonPhrase);
                    }
                }, 
                (errorMsg) => {errorCallback(0,errorMsg);},
                User.SharedUser.AuthToken);
        }

        public void PostUserWorkout (UserWorkoutObj workout, Action successCallback, Action<HttpStatusCode,string> errorCallback)
        {
            // Only the status is checked. A 2xx reply calls successCallback with no data, and
            // DeveloperViewModel.SubmitWorkout sets its fit-test or program-update flag from that.
            FitnessRestClient.Post<UserWorkoutObj>("/workout/postworkoutdto",workout, 
                                            (response) => {
                if(response.IsSuccessStatusCode)
                {
                    successCallback();
                }
                else
                {
                    errorCallback(response.StatusCode, response.ReasonPhrase);
                }
            }, 
            // Error
            (errorMsg) => {
                errorCallback(0,errorMsg);
            },
            User.SharedUser.AuthToken);
        }

        #endregion
    }
}
