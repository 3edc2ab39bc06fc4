/*
 * Base for fragments shown during a workout: each reports its WorkoutViewType, and OnSkipped is an
 * optional hook that does nothing by default.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Graphics;

using fitness_core;
using fitness_core.Datacontracts;

namespace fitness_android
{
	public abstract class WorkoutFragment: Android.App.Fragment
	{
		public abstract WorkoutViewType GetViewType();
		
		public virtual void OnSkipped ()
		{
		}
	}
}
