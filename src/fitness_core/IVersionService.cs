/*
 * Fetches the required version as a VersionObj through success or error callbacks.
 */
using System;
using System.Net;
using fitness_core.Datacontracts;

namespace fitness_core
{
	public interface IVersionService
	{
		void GetRequiredVersion(Action<VersionObj> successCallback, Action<HttpStatusCode, string> errorCallback);
	}
}
