/*
 * Program templates, numbered from 0 in the order listed.
 */
namespace fitness_core.Datacontracts
{
	public enum ProgramTemplateEnum{
		FatToFit_Basic,
		FatToFit_Advanced,
		MartialArtist,
		ExecutiveAthlete_Advanced
	}
}
