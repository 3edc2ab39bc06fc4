/*
 * Video list. It inherits file opening from FileListActivity and adds one row for each key in the
 * model's VideoList.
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
	[Activity (Label = "Videos")]
	public class VideoFileListActivity : FileListActivity
	{		
		
		
		public VideoFileListActivity()
		{
			
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
	
			mFiles = mViewModel.VideoList;
			
			SetContentView(Resource.Layout.FoodCategoryView);
		
			
			this.FindViewById<TextView>(Resource.Id.textIntro).Text = Localization.Lookup("trainer_nutrition_videos");
			
			RefreshUI();
		}	
		
		/// <summary>
		/// Builds rows the same way as the other file lists, except that display names are looked
		/// up with true as the second argument where the other lists pass false. Rows are appended
		/// without clearing, so this is run once from OnCreate, and a null or empty list shows
		/// nothing.
		/// </summary>
		protected override void RefreshUI ()
		{
			
			if(mViewModel.VideoList != null && mViewModel.VideoList.Count > 0)
			{
				int counter = 0;
				LayoutInflater inflater = (LayoutInflater)GetSystemService (Context.LayoutInflaterService);
				
				foreach (string key in mViewModel.VideoList)
				{
					View v = inflater.Inflate (Resource.Layout.FoodHomeTextCell, null);
				
					
						
					var displayName = mViewModel.GetDisplayStringForKey(key, true);	
					
					v.FindViewById<TextView> (Resource.Id.foodCellText).Text = displayName;
			       
					v.Click += delegate {
						mViewModel.OpenFile(key);
					};
					
					FindViewById<LinearLayout> (Resource.Id.linearLayoutFoodCategory).AddView (v);
			
					counter++;
				}
			}
		}
	}	
}
