/*
 * Lists the user's past workouts from HomeTabViewModel as dated rows. Tapping a row stores that
 * workout in HomeTabViewModel.SelectedWorkout and opens WorkoutSummaryActivity, which reads the
 * same shared property, so the assignment has to come before the activity starts. MainViewModel
 * alerts are shown while this screen is resumed.
 */
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;

using fitness_core;
using fitness_core.Datacontracts;

using System.Diagnostics;

namespace fitness_android
{	
	[Activity (Label = "Previous Workouts")]
	public class PrevWorkoutsActivity : Activity
	{
		private MainViewModel mMainViewModel;
		
		public PrevWorkoutsActivity()
		{
			
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			mMainViewModel = ServiceContainer.Resolve<MainViewModel>();
			
			SetContentView(Resource.Layout.PrevWorkoutsView);
			
			var homeTabVM = ServiceContainer.Resolve<HomeTabViewModel>();
			
			SetWorkoutsTable(homeTabVM.Workouts);
		}
		
		protected override void OnPause ()
		{
			base.OnPause ();
			mMainViewModel.ShowingAlert -= OnShowAlert;
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			// Attached in OnResume and detached in OnPause so only the foreground screen shows
			// alerts.
			mMainViewModel.ShowingAlert += OnShowAlert;
		}
		
		void OnShowAlert (object sender, AlertEventArgs e)
		{
			ActivityFactory.ShowAlert(this, e);
		}
		
		void SetWorkoutsTable (List<UserWorkoutObj> items)
		{
			ListView workoutsList = FindViewById<ListView>(Resource.Id.prevWorkoutsList);
			WorkoutsListAdapter adapter = new WorkoutsListAdapter(items, this);
			workoutsList.Adapter = adapter;
			
			
			workoutsList.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e) {
				
		
				HomeTabViewModel homeTabVM = ServiceContainer.Resolve<HomeTabViewModel>();
				// e.Position indexes the adapter's list directly, since item ids are equal to
				// positions.
				homeTabVM.SelectedWorkout = adapter[e.Position];
				var intent = new Intent(this, typeof(WorkoutSummaryActivity));
			    StartActivity(intent);	
			};
		}
		
		 /// <summary>
		 /// Keeps the caller's list reference without copying it, so Count and the rows read that
		 /// list at call time; the list must be non-null.
		 /// </summary>
		 private class WorkoutsListAdapter : BaseAdapter<UserWorkoutObj>
		{
			        private List<UserWorkoutObj> mWorkouts;
			        private Activity mContext;
				
					public WorkoutsListAdapter(List<UserWorkoutObj> items, Activity context) 
					{
						mWorkouts = items;
						mContext = context;
					}
				
				    public override long GetItemId (int position)
				    {
				    	return position;
				    }
			
				    public override UserWorkoutObj this [int position]
				    {
				    	get { return mWorkouts[position]; }
						
				    }
			
				    public override int Count
				    {
				    	get { return mWorkouts.Count; }
				    }
					
					/// <summary>
					/// Reuses convertView when Android offers one and inflates TextCellView
					/// otherwise. Every row shows the same header and the workout's end date,
					/// formatted by ToShortDateString in the current culture.
					/// </summary>
					public override View GetView (int position, View convertView, ViewGroup parent)
					{
						var workout = mWorkouts[position];
						
						var view = convertView; // re-use an existing view, if one is available
			            if (view == null) // otherwise create a new one
			            	view = mContext.LayoutInflater.Inflate(Resource.Layout.TextCellView, null);
						
						view.FindViewById<TextView>(Resource.Id.cellHeaderText).Text = "Completed on";
						view.FindViewById<TextView>(Resource.Id.cellText).Text = workout.workoutEnd.ToShortDateString();
						
						return view;
					}
				
		}
	}
}
