/*
 * Homework list. It inherits file opening from FileListActivity and adds one tappable row for each
 * key in the model's HomeworkList to a single container.
 */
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
	[Activity (Label = "Homework")]
	public class NutritionHomeworkListActivity : FileListActivity
	{		
		
		
		public NutritionHomeworkListActivity()
		{
			
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
	
			mFiles = mViewModel.HomeworkList;
			
			SetContentView(Resource.Layout.FoodHomeworkView);
		
			
			this.FindViewById<TextView>(Resource.Id.textIntro).Text = Localization.Lookup("trainer_nutrition_homework");
			

			RefreshUI();
		}	
		
		/// <summary>
		/// Appends rows without clearing the container, so it is run once from OnCreate, and a null
		/// or empty list shows no rows. Each row's click handler captures that row's own key and
		/// passes it to OpenFile.
		/// </summary>
		protected override void RefreshUI ()
		{
			
			if(mViewModel.HomeworkList != null && mViewModel.HomeworkList.Count > 0)
			{
				int counter = 0;
				LayoutInflater inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
				
				foreach (string key in mViewModel.HomeworkList)
				{
					View v = inflater.Inflate (Resource.Layout.FoodHomeTextCell, null);
				
					
						
					var displayName = mViewModel.GetDisplayStringForKey(key, false);	
					
					v.FindViewById<TextView> (Resource.Id.foodCellText).Text = displayName;
			       
					v.Click += delegate {
						mViewModel.OpenFile(key);
					};
					
					FindViewById<LinearLayout> (Resource.Id.linearLayoutFoodCategoryHomework).AddView (v);
			
					counter++;
				}
			}
		}
	}	
}
