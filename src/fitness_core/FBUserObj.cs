/*
 * Holds a user's email, name, birthday and gender as four settable properties.
 */
using System;

namespace fitness_core
{
	public class FBUserObj
	{
		public string Email { get; set; }
		public string UserName { get; set; }
		public DateTime Birthday { get; set; }
		public GenderType Gender { get; set; }
	}
}
