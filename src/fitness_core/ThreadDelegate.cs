/*
 * Abstract hook that platform code implements to run an action on the main thread.
 */
using System;

namespace fitness_core
{
	public abstract class ThreadDelegate
	{
		protected ThreadDelegate ()
		{
		}

		public abstract void RunOnMainThread (Action action);
	}
}
