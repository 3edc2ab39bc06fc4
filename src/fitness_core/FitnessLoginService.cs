/*
 * Sends account registration, login and password-reset requests through the fitness REST client
 * with no auth token, and turns each reply into the caller's callbacks. A server rejection reports
 * the HTTP status code and reason phrase. A transport failure reports status 0 with the client's
 * message.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using fitness_core.Datacontracts;

namespace fitness_core
{
    public class FitnessLoginService : fitness_core.ILoginService
    {
        public FitnessLoginService ()
        {
        }

        #region ILoginService implementation

        public void RegisterAccount (AccountObj account, Action successCallback, Action<int, string> errorCallback)
        {
            // The last argument is null here, where the user services pass the stored auth token.
            FitnessRestClient.Post<AccountObj> ("/account/register", account, 
                (response) => {
                if(response.IsSuccessStatusCode)
                {
                    successCallback();
                }
                else
                {
                    errorCallback((int)response.StatusCode, response.ReasonPhrase);
                }
            }, 
            // Error
            (errorMsg) => {
                // Status 0 is not an HTTP code, so callers can tell a transport failure from a
                // server rejection.
                errorCallback(0,errorMsg);
            },
            null);
        }

        /// <summary>
        /// Returns authToken as a string on success.
        /// </summary>
        /// <param name="account">Account.</param>
        /// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback.</param>
        public void LoginWithAccount (AccountObj account, Action<string> successCallback, Action<int, string> errorCallback)
        {
            string urlToUse = "/account/";
            // A non-empty FacebookID selects /account/loginfacebook, otherwise /account/login is
            // used, so an account carrying both an email and a Facebook ID logs in through
            // Facebook.
            if(!String.IsNullOrEmpty(account.FacebookID))
            {
                urlToUse += "loginfacebook";
            }
            else
            {
                urlToUse += "login";
            }

            FitnessRestClient.Post<AccountObj>(urlToUse, account, 
                (response) => {
                if(response.IsSuccessStatusCode)
                {
                    // Success needs both a 2xx status and a token in the response headers; a 2xx
                    // reply without a token is reported as status 0 with a fixed message.
                    var token = FitnessRestClient.GetAuthTokenFromHeaders(response);
                    if(!String.IsNullOrEmpty(token))
                    {
                        successCallback(token);
                    }
                    else
                    {
                        errorCallback(0,"Couldn't get authorization token from server.");
                    }
                }
                else
                {
                    errorCallback((int)response.StatusCode, response.ReasonPhrase);
                }
            }, 
            // Error
            (errorMsg) => {
                errorCallback(0,errorMsg);
            },
            null);
        }

        /// <summary>
        /// Attempts to reset the account password.
        /// </summary>
        /// <param name="email">Email.</param>
        /// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback.</param>
        public void ResetPassword (string email, Action successCallback, Action<int, string> errorCallback)
        {
            // The email is encoded, so a plus sign or ampersand reaches the server as typed.
            FitnessRestClient.Get("/account/resetuserpassword?email=" + Uri.EscapeDataString(email), (response) => 
                {

                    // Only the status is checked; the reply body is ignored.
                    if(response.IsSuccessStatusCode)
                    {
                        successCallback();
                    }
                    else
                    {
                        errorCallback((int)response.StatusCode, response.ReasonPhrase);
                    }
                }, 
                (errorMsg) => {
                    errorCallback(0,errorMsg);
                },
                null);
        }

        #endregion
    }
}
