using Android.Widget;
using fitness_core;

namespace fitness_android
{
	/// Displays formatted timer values in a text view
	public class ADTimer : ITimerView
	{
		public ADTimer(TextView timerView)
		{
			TimerView = timerView;
		}

		public TextView TimerView { get; set; }

		public void SetFormattedTime(string formattedTime)
		{
			TimerView.Text = formattedTime;
		}
	}
}
