/*
 * Home tab screen. It resolves three shared view models on create, listens to their change events
 * between start and stop, and rebuilds its panels from those events and on each resume.
 * RefreshHomeView loads a web page into the embedded WebView and then picks a panel: instructions
 * while a user who finished the interview still waits for a plan, or the next-workout panel once a
 * next day number has been reported. Button taps and sub-URIs on the main view model ask the home
 * view model for achievements or past workouts, and the resulting property change opens the
 * matching activity. Busy events either swap in a progress bar or cover the view with a loading
 * overlay.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.App;
using Android.Webkit;
using Android.Support.V4.App;
using Android.Net;

using fitness_core;

namespace fitness_android
{
	public class HomeFragment : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// Resolved once in OnCreate from the service container; every handler below assumes all
		/// three are set.
		/// </summary>
		HomeTabViewModel mHomeViewModel;
		WorkoutTabViewModel mWorkoutViewModel;
		MainViewModel mMainViewModel;
		/// <summary>
		/// Root view inflated in OnCreateView; the streak and intro panels are cached from it, and
		/// every show/hide helper reads through it, so none of them may run before the view exists.
		/// </summary>
		Android.Views.View mMainView;
		Android.Views.View mStreakView;
		Android.Views.View mIntroView;

		/// <summary>
		/// Day number of the next workout, copied from the workout view model on its NextDay
		/// change; 0, the default before any change, keeps the streak panel from being chosen.
		/// </summary>
		int mNextDay;
		/// <summary>
		/// Copied on a NextWorkout change; until then it holds the default DateTime, which
		/// GetNextWorkoutText treats as a date far in the past.
		/// </summary>
		DateTime mNextWorkout;

		static string sUrlBase = "http://news-site.example/";
		/// <summary>
		/// Only these values of the main view model's SubURI are acted on and cleared; any other
		/// value is left as it is.
		/// </summary>
		static List<string> sSupportedURIs = new List<string>
		{
			"achievements", "workouts", "subscribe"
		};

		public HomeFragment () : base()
		{
		}

		public override void OnCreate (Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			mHomeViewModel = fitness_core.ServiceContainer.Resolve<HomeTabViewModel> ();
			mMainViewModel = fitness_core.ServiceContainer.Resolve<MainViewModel> ();
			mWorkoutViewModel = fitness_core.ServiceContainer.Resolve<WorkoutTabViewModel> ();
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
		}

		public override void OnStart ()
		{
			base.OnStart ();

			// Subscribing here and unsubscribing in OnStop means the view models cannot call into
			// a stopped fragment; the home and workout view models share one handler, which
			// filters by property name.
			mHomeViewModel.PropertyChanged += OnPropertyChanged;
			mHomeViewModel.IsBusyChanged += OnIsBusyChanged;

			mWorkoutViewModel.PropertyChanged += OnPropertyChanged;

			mMainViewModel.PropertyChanged += OnMainPropertyChanged;
		}

		public override void OnStop ()
		{
			base.OnStop ();
			mHomeViewModel.PropertyChanged -= OnPropertyChanged;
			mHomeViewModel.IsBusyChanged -= OnIsBusyChanged;

			mWorkoutViewModel.PropertyChanged -= OnPropertyChanged;

			mMainViewModel.PropertyChanged -= OnMainPropertyChanged;
		}

		public override void OnResume ()
		{
			base.OnResume ();

			// A SubURI set while the fragment was stopped raised no event here, so it is checked
			// again on every resume.
			HandleSubURI (mMainViewModel.SubURI);
			RefreshHomeView ();
		}

		public override Android.Views.View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			// attachToRoot is false because the fragment manager adds the returned view to the
			// container itself.
			mMainView = inflater.Inflate(Resource.Layout.HomeFragment, container, false);

			mMainView.FindViewById<TextView>(Resource.Id.trainer_text).Text = Localization.Lookup("home_trainer_text");
			mMainView.FindViewById<TextView>(Resource.Id.intro_text).Text = Localization.Lookup("home_workout_info_section");

			mMainView.FindViewById<LinearLayout>(Resource.Id.achievements_button).FindViewById<TextView>(Resource.Id.label).Text = Localization.Lookup("home_achievements_button");
			// The tap only requests data; the screen opens later in OnPropertyChanged once
			// Achievements is non-null.
			mMainView.FindViewById<LinearLayout>(Resource.Id.achievements_button).Click += (object sender, EventArgs e) => {
				mHomeViewModel.GetAchievements();
			};

			mMainView.FindViewById<LinearLayout>(Resource.Id.workouts_button).FindViewById<TextView>(Resource.Id.label).Text = Localization.Lookup("home_workout_button");
			mMainView.FindViewById<LinearLayout>(Resource.Id.workouts_button).Click += (object sender, EventArgs e) => {
				mHomeViewModel.GetWorkouts();
			};

			mStreakView = mMainView.FindViewById<LinearLayout>(Resource.Id.streak_content);
			mIntroView = mMainView.FindViewById<LinearLayout> (Resource.Id.intro_content);

			return mMainView;
		}

		private void RefreshHomeView()
		{
			string pageString = "index_";
			pageString += "android_small";
			string url = sUrlBase + pageString + ".html";

			// The page is reloaded on every refresh, which runs on resume and after most view
			// model changes.
			var homeWebView = mMainView.FindViewById<WebView>(global::fitness_android.Resource.Id.webView1);
			homeWebView.Visibility = ViewStates.Visible;
			mMainView.FindViewById<TextView> (Resource.Id.updated_info_text).Visibility = ViewStates.Visible;

			homeWebView.Settings.JavaScriptEnabled = true;
			homeWebView.LoadUrl(url);

			// A ProgramId of zero or less counts as no plan. Example: ProgramId 0 with
			// CompletedInterview true shows instructions even if mNextDay is set; ProgramId 5, no
			// update needed and mNextDay 3 shows the streak panel with the localized day word
			// followed by 3.
			bool needsPlan = fitness_core.User.SharedUser.ProgramId <= 0 || fitness_core.User.SharedUser.NeedsProgramUpdate;
			if (needsPlan && fitness_core.User.SharedUser.CompletedInterview ) {
				// Not logged in, or no plan yet, but completed
				// interview---user is waiting for their plan
				ShowInstructionalText ();
				mMainView.FindViewById<TextView> (Resource.Id.intro_title).Text = Localization.Lookup ("home_intro_title");
				mMainView.FindViewById<TextView> (Resource.Id.intro_instruction_text).Text = GetInstructionText();
			} else if (mNextDay != 0) {
				ShowStreak ();
				mMainView.FindViewById<TextView> (Resource.Id.workout_title).Text = Localization.Lookup ("next_workout_title");
				mMainView.FindViewById<TextView> (Resource.Id.day_text).Text = Localization.Lookup ("day") + " " + mNextDay;
				mMainView.FindViewById<TextView> (Resource.Id.next_workout_text).Text = GetNextWorkoutText ();
			} else {
				// Neither panel's visibility is changed here, so whatever the last call left stays
				// on screen.
				System.Console.WriteLine ("Nothing on home tab..................................");
			}
		}

		void OnMainPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "SubURI") {
				HandleSubURI(mMainViewModel.SubURI);
			}
		}

		void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The null checks keep a change that clears a list from opening a screen. This block
			// and the one below are checked independently, and a property name can match at most
			// one branch of each.
			if (e.PropertyName == "Achievements" && mHomeViewModel.Achievements != null) {
				var intent = new Intent(Activity, typeof(AchievementsActivity));
				StartActivity (intent);
			} else if (e.PropertyName == "Workouts" && mHomeViewModel.Workouts != null) {
				var intent = new Intent(Activity, typeof(PrevWorkoutsActivity));
				StartActivity (intent);
			}

			// Each branch copies the value it names into a field before refreshing, because
			// RefreshHomeView reads only the fields.
			if (e.PropertyName == "NextDay") {
				mNextDay = mWorkoutViewModel.NextDay;
				RefreshHomeView ();
			} else if (e.PropertyName == "NextWorkout") {
				mNextWorkout = mWorkoutViewModel.NextWorkout;
				RefreshHomeView ();
			} else if (e.PropertyName == "Workout") {
				RefreshHomeView ();
			}
		}

		void OnIsBusyChanged (object sender, BusyChangedEventArgs e)
		{
			// The program fetch uses the in-layout progress bar; any other task uses the overlay,
			// and only when the view exists.
			if (e.TaskName == "busy_getting_program") {
				if (mHomeViewModel.IsBusy) {
					// SetLoading(false) also refreshes the panels, so both outcomes leave the
					// layout consistent.
					SetLoading (true);
				} else {
					SetLoading (false);
				}
			} else if (this.View != null) {
				if (mHomeViewModel.IsBusy) {
					// The panels are hidden before the overlay is shown and come back when it
					// clears, as the busy state is shared with the other tabs' tasks.
					HideAll ();
					ActivityFactory.ShowLoadingOverlayOnView (this.View, e.TaskName, true);
				} else {
					ActivityFactory.HideLoadingOverlayOnView (this.View);
					RefreshHomeView ();
				}
			}
		}

		void HandleSubURI (string uri)
		{
			// A null or empty uri is not in the list, so it is ignored.
			if (sSupportedURIs.Contains (uri)) {
				// Both callers pass the current SubURI, so switching on the property matches the
				// argument. "subscribe" is accepted and cleared with no action here.
				switch (mMainViewModel.SubURI) {
				case "achievements":
					mHomeViewModel.GetAchievements ();
					break;
				case "workouts":
					mHomeViewModel.GetWorkouts ();
					break;
				case "subscribe":
					break;
				}
				// Handled once: the next resume (back from the screen it opened) must not ask again.
				mMainViewModel.SubURI = string.Empty;
			}
		}

		/// <summary>
		/// Loading hides both panels and makes the buttons Invisible, keeping their layout space
		/// rather than collapsing it; finishing hides the bar and lets RefreshHomeView choose what
		/// to show again.
		/// </summary>
		void SetLoading (bool isLoading)
		{
			if (isLoading) {
				mIntroView.Visibility = Android.Views.ViewStates.Gone;
				mStreakView.Visibility = Android.Views.ViewStates.Gone;
				mMainView.FindViewById<LinearLayout>(Resource.Id.achievements_button).Visibility = ViewStates.Invisible;
				mMainView.FindViewById<LinearLayout>(Resource.Id.workouts_button).Visibility = ViewStates.Invisible;
				mMainView.FindViewById<ProgressBar> (Resource.Id.loadingProgress).Visibility = ViewStates.Visible;
			} else {
				mMainView.FindViewById<ProgressBar> (Resource.Id.loadingProgress).Visibility = ViewStates.Gone;
				RefreshHomeView ();
			}
		}

		/// <summary>
		/// Same as the loading state except the progress bar is hidden too, as the overlay supplies
		/// the busy indicator.
		/// </summary>
		void HideAll()
		{
			mIntroView.Visibility = ViewStates.Gone;
			mStreakView.Visibility = ViewStates.Gone;
			mMainView.FindViewById<LinearLayout>(Resource.Id.achievements_button).Visibility = ViewStates.Invisible;
			mMainView.FindViewById<LinearLayout>(Resource.Id.workouts_button).Visibility = ViewStates.Invisible;
			mMainView.FindViewById<ProgressBar> (Resource.Id.loadingProgress).Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Streak panel with both buttons; the intro panel and the progress bar are hidden.
		/// </summary>
		void ShowStreak()
		{
			mIntroView.Visibility = ViewStates.Gone;
			mStreakView.Visibility = ViewStates.Visible;
			mMainView.FindViewById<LinearLayout>(Resource.Id.achievements_button).Visibility = ViewStates.Visible;
			mMainView.FindViewById<LinearLayout> (Resource.Id.workouts_button).Visibility = ViewStates.Visible;
			mMainView.FindViewById<ProgressBar> (Resource.Id.loadingProgress).Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Intro panel only; the buttons stay Invisible because there is no plan to show
		/// achievements or workouts for.
		/// </summary>
		void ShowInstructionalText()
		{
			mStreakView.Visibility = ViewStates.Gone;
			mIntroView.Visibility = ViewStates.Visible;
			mMainView.FindViewById<LinearLayout>(Resource.Id.achievements_button).Visibility = ViewStates.Invisible;
			mMainView.FindViewById<LinearLayout> (Resource.Id.workouts_button).Visibility = ViewStates.Invisible;
			mMainView.FindViewById<ProgressBar> (Resource.Id.loadingProgress).Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Examples: a workout tomorrow at 08:00 viewed today at 23:00 gives days 1 and the date
		/// text; one two days ago gives pastDays 2 and the plural word; one yesterday gives 1 and
		/// the singular.
		/// </summary>
		private string GetNextWorkoutText()
		{
			DateTime now = DateTime.Now;
			// Calendar days: tomorrow is 1 ("later") at any hour, today 0, yesterday -1.
			int days = (mNextWorkout.Date - now.Date).Days;

			// Workout is later in the coming week
			if (days > 0) {
				return string.Format (Localization.Lookup("home_next_workout_text"), mNextWorkout.ToShortDateString());
			}

			// Workout is today
			if (days == 0) {
				return Localization.Lookup ("home_workout_today");
			}

			// Workout is in the past
			int pastDays = Math.Abs (days);
			// pastDays is at least 1 here, so the singular form applies to exactly one day.
			string dayString = pastDays <= 1 ? "day" : "day_pl";
			return string.Format (Localization.Lookup("home_past_workout_text"), pastDays, Localization.Lookup(dayString));
		}

		/// <summary>
		/// Checks run in order, so an outdated plan shows the analyzing text even when the fit test
		/// is not done.
		/// </summary>
		private string GetInstructionText()
		{
			// User has a plan but it is not up to date
			if (User.SharedUser.NeedsProgramUpdate) {
				return Localization.Lookup ("home_intro_analyzing");
			}

			// User has not done fit test
			if (!User.SharedUser.CompletedFitTest) {
				return Localization.Lookup ("home_intro_fittest");
			}

			// User hasn't generated a plan yet, or is not logged in
			return Localization.Lookup ("home_intro_generate");
		}
	}
}
