using System;
using System.IO;
using Android.App;
using Xunit;

namespace fitness_tests
{
	public class JobWorkoutTabTests
	{
		private static Phone SignUp(string email)
		{
			Phone phone = Phone.Boot ();
			phone.Tap ("registerBtn");
			phone.Type ("EditSectionData", email);
			phone.Type ("\"\"", "secret8");
			phone.Tap ("LoginEmailFragOKBtn");
			phone.Until ("I'm Ready!");
			phone.Tap ("\"I'm Ready!\"");
			File.WriteAllText ("/tmp/i8/s1", phone.Do ("menu nextMenuItem"));
			for (int i = 0; i < 4; i++)
			{
				phone.Tap ("forwardButton");
			}
			phone.Do ("item settingsListView 0");
			phone.Tap ("forwardButton");
			phone.Until ("WorkoutTabWorkoutNumber");
			return phone;
		}

		[Fact]
		public void Explore()
		{
			using (Phone phone = SignUp ("x8@example.com"))
			{
				phone.Until ("WorkoutTabStartWorkoutOverviewButton");
				string log = phone.Tap ("WorkoutTabStartWorkoutOverviewButton");
				for (int i = 0; i < 60 && Device.TopActivity is fitness_android.WorkoutActivity; i++)
				{
					string s = phone.Screen ();
					if (s.Contains ("btn_workoutpulse_choice_3")) { s = phone.Tap ("btn_workoutpulse_choice_3"); }
					else if (s.Contains ("#ForwardButton")) { s = phone.Tap ("ForwardButton"); }
					else { Device.TouchScreen (); s = phone.Screen (); }
					log += "\n------ " + i + "\n" + s;
					File.WriteAllText ("/tmp/i8/explore", log);
				}
				log += "\n------ end\n" + phone.Wait (3);
				log += "\n------ back\n" + phone.Do ("back");
				log += "\n------ page\n" + phone.Do ("page 1");
				log += "\n------ wait\n" + phone.Wait (3);
				File.WriteAllText ("/tmp/i8/explore", log);
			}
		}
	}
}
