/*
 * Fetches all exercises asynchronously; an error arrives as an integer code and a message.
 */
using System;
using fitness_core.Datacontracts;
using System.Collections.Generic;

namespace fitness_core
{
	public interface IDeveloperService
	{
		void GetAllExercises (Action<List<ExerciseObj>> successCallback, Action<int, string> errorCallback);
	}
}
