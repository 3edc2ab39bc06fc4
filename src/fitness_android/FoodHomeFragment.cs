/*
 * Nutrition home tab. Three tappable cells ask the shared NutritionTabViewModel to resolve video,
 * guide or homework files, and when the model then raises PropertyChanged for the matching list,
 * the fragment opens that list's activity. The model's busy state drives the loading overlay in
 * the fragment's view. The model is resolved and events are attached in OnStart and detached in
 * OnStop, so the click handlers depend on OnStart having run before a tap.
 */
using System.Diagnostics;
using System.Linq;
using Android.OS;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Runtime;
using Android.Util;

using fitness_core;
using fitness_core.Datacontracts;

using Android.Support.V4.App;

namespace fitness_android
{
	public class FoodHomeFragment : Fragment
	{
		
		private NutritionTabViewModel mViewModel;
				
		private View mMainView = null; 
		
		public FoodHomeFragment()
		{
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);		
		}
		
		public override void OnStart ()
		{
			base.OnStart ();
			
			mViewModel = ServiceContainer.Resolve<NutritionTabViewModel>();
			
			mViewModel.PropertyChanged += OnPropertyChanged;
			mViewModel.IsBusyChanged += OnIsBusyChanged;
			mViewModel.PerformedAction += OnPerformedAction;
		}
		
		public override void OnStop ()
		{
			base.OnStop ();
			
			mViewModel.PropertyChanged -= OnPropertyChanged;
			mViewModel.IsBusyChanged -= OnIsBusyChanged;
			mViewModel.PerformedAction -= OnPerformedAction;
		}
		
		public override void OnResume ()
		{
			base.OnResume ();
			
		}
		
		/// <summary>
		/// The intro text is localized, but the three cell labels are fixed English strings. Each
		/// cell looks up its own foodCellText child, so that id must exist inside each of the three
		/// containers.
		/// </summary>
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			
			mMainView = inflater.Inflate(Resource.Layout.FoodHomeView, container, false);
			
			mMainView.FindViewById<TextView>(Resource.Id.textIntro).Text = Localization.Lookup("trainer_nutrition_intro");
			
			LinearLayout vids = mMainView.FindViewById<LinearLayout>(Resource.Id.foodHomeVideos);
			vids.FindViewById<TextView>(Resource.Id.foodCellText).Text = "Video Lessons";
			vids.Click += delegate {
				mViewModel.ResolveVideoFiles();
			};
			
			LinearLayout shopList = mMainView.FindViewById<LinearLayout>(Resource.Id.foodHomeGuidelines);
			shopList.FindViewById<TextView>(Resource.Id.foodCellText).Text = "Recipes and Shopping Lists";
			shopList.Click += delegate {
				mViewModel.ResolveGuideFiles();
			};
			
			LinearLayout more = mMainView.FindViewById<LinearLayout>(Resource.Id.foodHomeHomework);
			more.FindViewById<TextView>(Resource.Id.foodCellText).Text = "Homework";
			more.Click += delegate {
				mViewModel.ResolveHomeworkFiles();
			};
			
	
			return mMainView;
				
		}
		
		/// <summary>
		/// Reads IsBusy from the model rather than from the event args; the task name is passed on
		/// as a localization key.
		/// </summary>
		void OnIsBusyChanged (object sender, BusyChangedEventArgs e)
		{
			if (mViewModel.IsBusy)
			{
				ActivityFactory.ShowLoadingOverlayOnView(this.View, e.TaskName);
			}
			else
			{
				ActivityFactory.HideLoadingOverlayOnView(this.View);
			}
		}
		
		/// <summary>
		/// A list screen opens only after the model reports that its list has changed, so the new
		/// activity's OnCreate reads the list that was just set. Any other property name is
		/// ignored.
		/// </summary>
		void OnPropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "GuideList")
			{
				var intent = new Intent(this.Activity, typeof(NutritionGuidelinesActivity));
				StartActivity(intent);	
			}
			else if (e.PropertyName == "VideoList")
			{			
				var intent = new Intent(this.Activity, typeof(VideoFileListActivity));
				StartActivity(intent);	
			}
			else if (e.PropertyName == "HomeworkList")
			{
				var intent = new Intent(this.Activity, typeof(NutritionHomeworkListActivity));
				StartActivity(intent);	
			}
		}
		
		void OnPerformedAction (object sender, PerformedActionEventArgs e)
		{
		}
	}
}
