using System;
using System.Net.Http;
using System.Runtime.CompilerServices;

namespace fitness_core
{
	public class TimerController
	{
		public delegate void TimerTickDelegate(int seconds);
		public delegate void TimerCompleteDelegate();

		private int mTotalSeconds;
		private System.Timers.Timer mTimer;

		/// <summary>
		/// Clamped to at least 2 seconds because a value of 0 would re-enter the callback
		/// endlessly.
		/// </summary>
		public TimerController(int seconds = 0)
		{
			// setting to 0 will cause crash, as 0 will reenter callback infintely
			mTotalSeconds = Math.Max (seconds, 2);
			OnTimerFinished = null;
			OnTimerTicked = null; 
		}

		public TimerCompleteDelegate OnTimerFinished { get; set; }
		public TimerTickDelegate OnTimerTicked			 { get; set; }

		public int Seconds 
		{
			get { return mTotalSeconds; }
			// The setter clamps to 5, which is a different minimum from the constructor's 2.
			set { mTotalSeconds = Math.Max(value,5); }
		}

		/// <summary>
		/// Stops any earlier timer first so that only one Elapsed handler is ever active.
		/// </summary>
		public void Start()
		{
			Stop();

			mTimer = new System.Timers.Timer ();
	 
			// Hook up the Elapsed event for the timer. 
			mTimer.Elapsed += OnTimedEvent;

			// Set the Interval to 1 second (1000 milliseconds)
			mTimer.Interval = 1000;
	        mTimer.Enabled = true;
		}

		public void Stop()
		{
			if (mTimer != null)
			{
				mTimer.Enabled = false;
				mTimer.Elapsed -= OnTimedEvent;
				mTimer.Dispose();
				mTimer = null;
			}
		}

		/// <summary>
		/// Runs on the main thread. Ticks count from mTotalSeconds down to 0 inclusive, so a 2
		/// second timer ticks 2, 1, 0 and then finishes.
		/// </summary>
		private void OnTimedEvent(System.Object source, System.Timers.ElapsedEventArgs e)
		{
			Util.GetThreadDelegate().RunOnMainThread(() => {
				if (mTotalSeconds >= 0 && OnTimerTicked != null)
				{
					OnTimerTicked(mTotalSeconds);
				}

				if (mTotalSeconds == 0)
				{
					// Do this so the ticked listener doesn't get fired again - it wastes memory and crashes Android somehow
					mTotalSeconds = -1;

					System.Timers.Timer timer = source as System.Timers.Timer;
					if (timer != null)
					{
						timer.Enabled = false;
					}

					Stop();

					if(OnTimerFinished != null) {
						OnTimerFinished();
					}
						
				}
				else
				{
					mTotalSeconds -= 1;
				}
			});
		}
	}
}
