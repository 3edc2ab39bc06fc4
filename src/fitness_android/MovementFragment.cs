using Android.OS;
using Android.Views;

using fitness_core;

namespace fitness_android
{
	/// <summary>
	/// The exercise itself: WorkoutActivity plays its video and timers and hides this fragment's
	/// frame, so the fragment only marks the movement view.
	/// </summary>
	public class MovementFragment : WorkoutFragment
	{
		public bool ShouldStartVideo { get; set; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.WorkoutMovement, container, false);
		}

		public override WorkoutViewType GetViewType()
		{
			return WorkoutViewType.Movement;
		}
	}
}
