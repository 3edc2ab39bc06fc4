using System;
using System.Net.Http;
using System.Threading;

namespace fitness_core
{
	/// <summary>
	/// Counts the REST requests in flight, for the network activity indicator.
	/// </summary>
	public class MessageDelegatingHandler : DelegatingHandler
	{
		private static MessageDelegatingHandler sActiveHandler = new MessageDelegatingHandler ();
		private int mActivityCount;

		public static MessageDelegatingHandler ActiveHandler { get { return sActiveHandler; } }

		public int ActivityCount { get { return mActivityCount; } }

		public void PushActivity()
		{
			Interlocked.Increment (ref mActivityCount);
		}

		public void PopActivity()
		{
			Interlocked.Decrement (ref mActivityCount);
		}
	}
}
