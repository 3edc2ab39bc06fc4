/*
 * Holds a list of program template values as a single contract object.
 */
using System.Collections.Generic;

namespace fitness_core.Datacontracts
{
	public class ProgramList
	{
		public IList<ProgramTemplateEnum> Programs;

		public ProgramList ()
		{
		}
	}
}
