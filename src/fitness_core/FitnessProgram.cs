namespace fitness_core
{
	/// <summary>
	/// None is -1.
	/// </summary>
	public enum FitnessProgram
	{
		None = -1,
	    // 0 and 1 are deprecated, but these should never be used
	    // again to ensure backwards compatibility with old user objects
        FatToFit = 2
	};
}
