/*
 * Water tab: shows a daily intake suggestion computed from the shared user's weight.
 */
using System;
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
	public class WaterFragment : Fragment
	{
		
		private View mMainView = null;
		

		
		public WaterFragment()
		{
			
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);		
		}
		
		public override void OnResume ()
		{
			base.OnResume ();
		}
		
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			
			mMainView = inflater.Inflate(Resource.Layout.WaterView, container, false);
			
			// Half the weight in pounds, rounded to a whole number. If KGToPounds gives 176.4,
			// half is 88.2 and the text says 88. Math.Round rounds halves to even by default, so
			// 88.5 also gives 88.
			double recommendedPerDay = Math.Round(Units.KGToPounds(User.SharedUser.WeightInKG) / 2,0);
			mMainView.FindViewById<TextView>(Resource.Id.textIntro).Text = "Based on your weight, you should drink " + recommendedPerDay.ToString() + " oz. of water per day.";
			
		    return mMainView;
		}
	}
}
