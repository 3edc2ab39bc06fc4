/*
 * Reads and writes user log entries through callbacks; a failure reports an HTTP status code and a
 * message string.
 */
using System;
using System.Net;
using System.Collections.Generic;
using fitness_core.Datacontracts;

namespace fitness_core
{
	public interface IGoalsService
	{
		void GetLogEntries (Action<List<UserHistoryObj>> successCallback, Action<HttpStatusCode, string> errorCallback);
		void SetLogEntry (UserHistoryObj logEntry, Action successCallback, Action<HttpStatusCode, string> errorCallback);
	}
}
