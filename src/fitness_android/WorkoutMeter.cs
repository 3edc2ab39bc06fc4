/*
 * Maps each workout section type to the color used for it; MaxStrength and Strength share orange.
 * The dictionary is public, static and mutable, so any change made to it is seen by every caller.
 */
using System.Collections.Generic;

using Android.Graphics;

using fitness_core.Datacontracts;

namespace fitness_android
{
	public static class WorkoutMeter 
	{
		public static Dictionary<WorkoutSectionType, Color> sSectionColors = new Dictionary<WorkoutSectionType, Color>
		{
		    { WorkoutSectionType.Conditioning, Color.Yellow },
		    { WorkoutSectionType.CoolDown, Color.Purple },
		    { WorkoutSectionType.EnduranceStrength, Color.Red },
		    { WorkoutSectionType.FatLoss, Color.Cyan },
		    { WorkoutSectionType.GPP, Color.Green },
			{ WorkoutSectionType.MaxStrength,  Color.Orange },
		    { WorkoutSectionType.Warmup, Color.Blue },
		    { WorkoutSectionType.Mobility, Color.Brown },
		    { WorkoutSectionType.Strength, Color.Orange }
		};
	}
}
