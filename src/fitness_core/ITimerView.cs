/*
 * A view that is handed an already formatted time string to show.
 */
namespace fitness_core
{
	public interface ITimerView
	{
		void SetFormattedTime(string formattedTime);
	}
}
