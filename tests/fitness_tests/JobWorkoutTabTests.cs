using System;
using System.IO;
using System.Linq;
using Android.App;
using fitness_core;
using Xunit;

namespace fitness_tests
{
	public class JobWorkoutTabTests
	{
		private static Phone SignUp(string email, int level = 0)
		{
			Phone phone = Phone.Boot ();
			phone.Tap ("registerBtn");
			phone.Type ("EditSectionData", email);
			phone.Type ("\"\"", "secret8");
			phone.Tap ("LoginEmailFragOKBtn");
			phone.Until ("I'm Ready!");
			phone.Tap ("\"I'm Ready!\"");
			phone.Do ("menu nextMenuItem");
			for (int i = 0; i < 4; i++)
			{
				phone.Tap ("forwardButton");
			}
			phone.Do ("item settingsListView " + level);
			phone.Tap ("forwardButton");
			phone.Until ("WorkoutTabWorkoutNumber");
			return phone;
		}

		[Fact]
		public void Explore()
		{
			string log = "";
			using (Phone phone = SignUp ("y8@example.com", 2))
			{
				log += phone.Wait (3);
				log += "\nFILES " + string.Join (",", Directory.GetFiles (Util.GetStorageDir ()).Select (Path.GetFileName));
				log += "\n------ start\n" + phone.Tap ("WorkoutTabStartWorkoutOverviewButton");
				for (int i = 0; i < 6; i++)
				{
					string s = phone.Screen ();
					if (s.Contains ("btn_workoutpulse_choice_3")) { s = phone.Tap ("btn_workoutpulse_choice_3"); }
					else if (s.Contains ("#ForwardButton")) { s = phone.Tap ("ForwardButton"); }
					else { Device.TouchScreen (); s = phone.Screen (); }
					log += "\n------ " + i + "\n" + s;
				}
				Device.TouchScreen ();
				log += "\n------ IDX " + User.SharedUser.IndexInCurrentWorkout + "\n" + phone.Tap ("CloseButton");
				log += "\n------ wait\n" + phone.Wait (2);
				File.WriteAllText ("/tmp/i8/explore", log);
			}
			using (Phone phone = Phone.Boot ())
			{
				log += "\n------ login\n" + phone.Tap ("emailLoginBtn");
				File.WriteAllText ("/tmp/i8/explore", log);
			}
		}
	}
}
