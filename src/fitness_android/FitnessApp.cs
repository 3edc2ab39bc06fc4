using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

using fitness_core;

namespace fitness_android
{
	/// <summary>
	/// The application: holds the application context and the resumed activity, and tells the
	/// user when the app comes back to the front.
	/// </summary>
	[Application]
	public class FitnessApp : Application, Application.IActivityLifecycleCallbacks
	{
		public static Context AppContext;
		public static Activity CurrentActivity;

		private int mStartedActivities;

		public FitnessApp(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		public override void OnCreate()
		{
			base.OnCreate();
			AppContext = ApplicationContext;
			RegisterActivityLifecycleCallbacks(this);
		}

		public void OnActivityStarted(Activity activity)
		{
			// The first started activity means the app came to the front.
			if (mStartedActivities++ == 0)
			{
				User.SharedUser.OnAppResumed();
			}
		}

		public void OnActivityStopped(Activity activity)
		{
			mStartedActivities--;
		}

		public void OnActivityResumed(Activity activity)
		{
			CurrentActivity = activity;
		}

		public void OnActivityPaused(Activity activity)
		{
			if (CurrentActivity == activity)
			{
				CurrentActivity = null;
			}
		}

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
		}

		public void OnActivityDestroyed(Activity activity)
		{
		}

		public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{
		}
	}
}
