/*
 * Nutrition guidelines list. It inherits file opening from FileListActivity and builds one
 * tappable row for each key in the model's GuideList, split between a weekly section and an
 * "other" section.
 */
using System;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Graphics;
using Android.Widget;

using fitness_core;

using System.Diagnostics;

namespace fitness_android
{	
	[Activity (Label = "Nutrition Guidelines")]
	public class NutritionGuidelinesActivity : FileListActivity
	{		
		
		
		public NutritionGuidelinesActivity()
		{
			
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
	
			mFiles = mViewModel.GuideList;
			
			SetContentView(Resource.Layout.FoodGuidelinesView);
		
			
			this.FindViewById<TextView>(Resource.Id.textIntro).Text = Localization.Lookup("trainer_nutrition_documents");
			
			RefreshUI();
		}	
		
		/// <summary>
		/// Appends rows without clearing either container, so it is run once from OnCreate, and a
		/// null or empty list leaves both sections empty. A key containing "_week_", for example
		/// "meal_week_2", goes to the workout container, while "grocery_basics" goes to the other
		/// one. Tapping a row passes its key to OpenFile.
		/// </summary>
		protected override void RefreshUI ()
		{
			
			if(mViewModel.GuideList != null && mViewModel.GuideList.Count > 0)
			{
				int counter = 0;
				LayoutInflater inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
				
				foreach (string key in mViewModel.GuideList)
				{
					View v = inflater.Inflate (Resource.Layout.FoodHomeTextCell, null);
				
					
						
					var displayName = mViewModel.GetDisplayStringForKey(key, false);	
					
					v.FindViewById<TextView> (Resource.Id.foodCellText).Text = displayName;
			       
					v.Click += delegate {
						mViewModel.OpenFile(key);
					};
					
					if (key.Contains("_week_"))
					{
						FindViewById<LinearLayout> (Resource.Id.linearLayoutFoodCategoryWorkout).AddView (v);
						counter++;
					}
					else 
					{
						FindViewById<LinearLayout> (Resource.Id.linearLayoutFoodCategoryOther).AddView (v);
					}
					
					
				}
			}
		}
	}	
}
