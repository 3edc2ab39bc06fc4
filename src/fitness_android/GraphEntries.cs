using System;
using System.Collections.Generic;
using System.Linq;

using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

using fitness_core;

namespace fitness_android
{
	/// <summary>
	/// The goals graph's one line series; AddEntries refills the same series object each time.
	/// </summary>
	public class GraphEntries
	{
		public LineSeries mSeries = new LineSeries();

		public void AddEntries(List<UserHistoryObj> entries, DateTime start, DateTime end, GoalDataType type)
		{
			mSeries.Points.Clear();
			foreach (var entry in entries.Where(e => e.EffectiveDate.Date >= start.Date && e.EffectiveDate.Date <= end.Date).OrderBy(e => e.EffectiveDate))
			{
				double value = type == GoalDataType.Waist ? entry.WaistAtBellyButton : entry.Weight;
				mSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(entry.EffectiveDate), value));
			}
		}
	}
}
