using System;

namespace fitness_core
{
	/// <summary>
	/// A file of the nutrition bucket as the platform opens it.
	/// </summary>
	public class FitnessFileInfo
	{
		public string Key { get; set; }
		public string Url { get; set; }
		public FitnessFileType FileType { get; set; }
	}
}
