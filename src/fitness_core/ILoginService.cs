/*
 * Account registration, login and password reset, each answering through callbacks; errors carry
 * an int code and a message, and a successful login passes back a string.
 */
using System;
using fitness_core.Datacontracts;

namespace fitness_core
{
	public interface ILoginService
	{
		void RegisterAccount (AccountObj account, Action successCallback, Action<int, string> errorCallback);
		void LoginWithAccount (AccountObj account, Action<string> successCallback, Action<int, string> errorCallback);
		void ResetPassword (string email, Action successCallback, Action<int, string> errorCallback);
	}
}
