/*
 * Shows the movements of the workout chosen in PrevWorkoutsActivity, read from
 * HomeTabViewModel.SelectedWorkout. The adapter filters the movements once when it is built. Each
 * row shows the exercise name with a count of reps, an interval in seconds or a completed label.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using fitness_core;
using fitness_core.Datacontracts;

namespace fitness_android
{
	[Activity (Label = "Workout Summary")]
	public class WorkoutSummaryActivity : Activity
	{
		public WorkoutSummaryActivity()
		{
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			SetContentView(Resource.Layout.WorkoutSummaryView);
			
			var homeTabVM = ServiceContainer.Resolve<HomeTabViewModel>();
			
			// SelectedWorkout must be set before this activity starts; the row click in
			// PrevWorkoutsActivity assigns it.
			SetWorkoutsTable (homeTabVM.SelectedWorkout);
		}
		
		void SetWorkoutsTable (UserWorkoutObj workout)
		{
			ListView listView = FindViewById<ListView>(Resource.Id.workoutSummaryList);
			WorkoutSummaryAdapter adapter = new WorkoutSummaryAdapter(workout.movements, this);
			listView.Adapter = adapter;		
		}
		
		private class WorkoutSummaryAdapter : BaseAdapter<UserMovementObj>
		{
			        private IList<UserMovementObj> mMovements;
			        private Activity mContext;
				
					/// <summary>
					/// Copies the movements into a new list and skips any that have no exercise or
					/// an exercise named "Rest"; a null or empty input gives an empty list.
					/// Positions and Count refer to this filtered list, so index 0 is the first
					/// movement that is not a rest.
					/// </summary>
					public WorkoutSummaryAdapter(IList<UserMovementObj> items, Activity context) 
					{
						mMovements = new List<UserMovementObj>();
						
						if(items != null && items.Count > 0)
						{
							foreach(UserMovementObj movement in items)
							{
								//Dont add the rest ones
								if(movement.exercise != null && movement.exercise.exerciseName != "Rest")
								{
									mMovements.Add(movement);	
								}
							}
						}
						
						mContext = context;
					}
				
				    public override long GetItemId (int position)
				    {
				    	return position;
				    }
			
				    public override UserMovementObj this [int position]
				    {
				    	get { return mMovements[position]; }
						
				    }
			
				    public override int Count
				    {
				    	get { return mMovements.Count; }
				    }
					
					public override View GetView (int position, View convertView, ViewGroup parent)
					{
						var movement = mMovements[position];
						
						var view = convertView; // re-use an existing view, if one is available
			            if (view == null) // otherwise create a new one
			            	view = mContext.LayoutInflater.Inflate(Resource.Layout.TextCellView, null);
						
						view.FindViewById<TextView>(Resource.Id.cellHeaderText).Text = movement.exercise.exerciseNameLocalized;
						
						// Reps take priority over time. A count of 1 uses the singular "rep" key
						// and 3 uses the plural; with no reps, 3000 centiseconds shows as 30
						// seconds; with neither, the row shows the completed label.
						var reps = movement.reps;
						if(reps > 0)
						{
							view.FindViewById<TextView>(Resource.Id.cellText).Text = reps 
								+ " " + (reps <= 1 ? Localization.Lookup("rep") : Localization.Lookup("rep_pl"));
						}
						else if(movement.intervalTimeInCentiseconds > 0)
						{
							view.FindViewById<TextView>(Resource.Id.cellText).Text = movement.intervalTimeInCentiseconds / 100 
								+ " " + Localization.Lookup("seconds_short");
						}
						else
						{
							view.FindViewById<TextView>(Resource.Id.cellText).Text = Localization.Lookup("complete");
						}
						
						return view;
					}
				
		}
	}
}
