/*
 * Plays a video full screen in landscape from the "URL" extra of the launching Intent. OnCreate
 * fixes the orientation and window flags before it sets the content view. It then parses the URL,
 * gives it to the layout's VideoView and starts playback at once.
 */
using System;

using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Hardware;
using Android.Media;
using Android.Content.PM;

namespace fitness_android
{
	[Activity(Label = "Food Vids")]
	public class FoodVideoActivity : Activity
	{
		// =========================================================================================================
		//  CONSTRUCTOR
		// =========================================================================================================

		public FoodVideoActivity ()
			: base()
		{
		}

		// =========================================================================================================
		//  OVERRIDEN METHODS
		// =========================================================================================================

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			RequestedOrientation=ScreenOrientation.Landscape;
			// RequestWindowFeature has to run before SetContentView; Android throws if it is
			// called after content has been added.
			RequestWindowFeature(WindowFeatures.NoTitle);
			Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);

			// Create your application here
			SetContentView (Resource.Layout.workoutView);

			VideoView workoutVideoView = this.FindViewById<VideoView> (Resource.Id.workoutVideoView);

			// A missing "URL" extra leaves url null, and the parse below fails.
			string url= this.Intent.Extras.GetString("URL");

			var uri = Android.Net.Uri.Parse (url);
			workoutVideoView.SetVideoURI (uri);
			// VideoView starts once the media is prepared, so Start can be called straight after
			// the URI is set.
			workoutVideoView.Start ();
		}
	}
}
