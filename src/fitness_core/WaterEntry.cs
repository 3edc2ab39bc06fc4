using System;

namespace fitness_core
{
	/// <summary>
	/// Water drunk at one meal or snack of the day; Name is its localization key.
	/// </summary>
	public class WaterEntry
	{
		public WaterEntry()
		{
		}

		public WaterEntry(string name)
		{
			Name = name;
		}

		public string Name { get; set; }

		public int Amount { get; set; }
	}
}
