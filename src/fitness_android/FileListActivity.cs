/*
 * Abstract base for the nutrition file-list screens. It resolves the shared NutritionTabViewModel,
 * and while started it listens for the model's OpenFile action and opens the chosen file in a
 * video or document viewer. Subclasses fill mFiles and build their rows in RefreshUI.
 */
using System;
using System.Collections.Generic;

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
	[Activity (Label = "FileList")]
	public abstract class FileListActivity : Activity
	{		
		protected NutritionTabViewModel mViewModel;
		
		protected List<string> mFiles;
		
		protected abstract void RefreshUI ();
	
		protected FileListActivity()
		{
			
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
	
			Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);	
			
			mViewModel = ServiceContainer.Resolve<NutritionTabViewModel>();
			
			
		}	
		
		protected override void OnStart ()
		{
			base.OnStart ();
			// Subscribed only between OnStart and OnStop, so a stopped list screen does not launch
			// viewers.
			mViewModel.PerformedAction += OnPerformedAction;
		}
		
		protected override void OnStop ()
		{
			base.OnStop ();
			mViewModel.PerformedAction -= OnPerformedAction;
		}
		
		/// <summary>
		/// Ignores other action names and any object that is not a FitnessFileInfo. Video files go
		/// to FoodVideoActivity with only the URL; every other type goes to FoodDocActivity, which
		/// also gets a display name for the file key.
		/// </summary>
		void OnPerformedAction (object sender, PerformedActionEventArgs e)
		{
			if (e.ActionName == "OpenFile")
			{
				
				var file = e.ActionObject as FitnessFileInfo;
				
				if (file != null)
				{
					if (file.FileType == FitnessFileType.Video)
					{
						System.Console.WriteLine("VIDEO FILE TYPE -------------------------------------");
						var newIntent = new Intent(this, typeof(FoodVideoActivity));
						newIntent.PutExtra("URL", file.Url);
						StartActivity(newIntent);
					}
					else
					{
						System.Console.WriteLine("OTHER FILE TYPE -------------------------------------");
						var newIntent = new Intent(this, typeof(FoodDocActivity));
						newIntent.PutExtra("URL", file.Url);
						newIntent.PutExtra("Name", mViewModel.GetDisplayStringForKey(file.Key, false));
						StartActivity(newIntent);
					}
				} 
			}
		}
	}	
}
