/*
 * Base activity that switches its window to fullscreen right after the standard creation step. Its
 * constructor, start and stop hooks add nothing to the base behaviour.
 */
using System.Net.Http;

using Android.App;
using Android.Net;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using OxyPlot.XamarinAndroid;

using fitness_core;

namespace fitness_android
{	
	[Activity(Label = "ActivityBase")]
	public class ActivityBase : Activity
	{
		public ActivityBase() {

		}

		protected override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			
			// Fullscreen
			this.Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
		}
		
		protected override void OnStart() {
			base.OnStart();
		}
		
		protected override void OnStop() {
			base.OnStop();
		}

	}
}
