using System;

namespace fitness_core
{
	/// <summary>
	/// Conversions between English and metric units; loads round to the plates and dumbbells a
	/// gym has.
	/// </summary>
	public static class Units
	{
		private const float cKGPerPound = 0.453592f;
		private const float cCMPerInch = 2.54f;

		public static float PoundsToKG(float lb) { return lb * cKGPerPound; }

		public static float KGToPounds(float kg) { return kg / cKGPerPound; }

		public static float InchesToCM(float inches) { return inches * cCMPerInch; }

		public static float CMToInches(float cm) { return cm / cCMPerInch; }

		public static int RoundKgs(int kg) { return (int)Math.Round (kg / 2.0) * 2; }

		public static int RoundLbs(int lb) { return (int)Math.Round (lb / 5.0) * 5; }
	}
}
