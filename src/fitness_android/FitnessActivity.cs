/*
 * Launcher activity that hosts a tabbed pager and a side drawer, and drives them from the shared
 * MainViewModel. OnCreate builds the views first, then runs the service registrars, installs the
 * Android platform delegate and loads localization and sounds. Only after that does it call Lookup
 * or Resolve. View-model events open login, main hub or interview screens and show or hide a
 * loading overlay. Alerts are handled only between resume and pause. A static flag lets the first
 * resume in a process resolve the user unconditionally.
 */
using System;
using System.Runtime.CompilerServices;
using System.Linq;

using Java.Net;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support;
using Android.Support.V4;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using DK.Ostebaronen.Droid.ViewPagerIndicator;

using fitness_core;
using ModernHttpClient;
using OxyPlot.XamarinAndroid;

namespace fitness_android
{
	/// <summary>
	/// Reports that not all items are enabled, yet enables every position, so each row accepts
	/// clicks, including the blank ones.
	/// </summary>
	public class DrawerAdapter : ArrayAdapter<String> {

		public DrawerAdapter(Context context, int resId, String[] items) :
			base(context, resId, items) {
		}

		public override bool AreAllItemsEnabled() {
			return false;
		}

		public override bool IsEnabled(int position) {
			return true;
		}
		
	}
	
	[Activity(Label = "@string/main_title", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/FitnessTheme")]
	public class FitnessActivity : FragmentActivity, ViewPager.IOnPageChangeListener
	{
		// Launch
		private static bool sFirstLaunch = true;
		
		// Fragments
		protected FitnessFragmentAdapter mFragmentAdapter;
		protected ViewPager mPager;
		protected global::Android.App.ActionBar.ITabListener mTabListener;
		protected IPageIndicator mIndicator;
		
		// Navigation
		private Android.Support.V4.Widget.DrawerLayout mDrawerLayout;
		private Android.Widget.ListView mDrawerList;
		private FitnessDrawerToggle mDrawerToggle;

		/// <summary>
		/// Eight rows whose indexes are the positions SelectDrawerItem switches on: 4 to 6 stay
		/// blank, and OnCreate overwrites 7.
		/// </summary>
		private string[] mDrawerItems = { "Home", "Logout", "Developer", "Settings", string.Empty, string.Empty, string.Empty, string.Empty };
		
		private MainViewModel mMainViewModel;
		
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			
			// Set visibility and content view
			Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
			SetContentView(Resource.Layout.Main);
			
			// Look up the UI Components
			mPager = FindViewById<ViewPager>(Resource.Id.pager);
			mFragmentAdapter = new FitnessFragmentAdapter(SupportFragmentManager);
			mPager.Adapter = mFragmentAdapter;
			mIndicator = FindViewById<TabPageIndicator>(Resource.Id.indicator);
			mIndicator.SetViewPager(mPager);
			// Page changes reach OnPageSelected through this indicator, which is attached to the
			// pager above.
			mIndicator.SetOnPageChangeListener(this);
			
			// DrawerLayout
			mDrawerLayout = FindViewById<Android.Support.V4.Widget.DrawerLayout>(Resource.Id.drawer_layout);
			mDrawerList = (ListView)FindViewById(Resource.Id.left_drawer);

			// The shadow goes on the start edge, the side the drawer list opens from.
			mDrawerLayout.SetDrawerShadow(Resource.Drawable.drawer_shadow, (int)GravityFlags.Start); 
			
			ActionBar.SetDisplayHomeAsUpEnabled(true);
			ActionBar.SetHomeButtonEnabled(true);
			ActionBar.SetDisplayShowTitleEnabled(true);
			
			// The version code is appended to the label, so code 42 gives a label ending in "Build
			// 42".
			mDrawerItems[7] = "D.E.A.N.A. Fit Build " + PackageManager.GetPackageInfo(PackageName, 0).VersionCode.ToString();
			
			mDrawerList.Adapter = new DrawerAdapter(this, Android.Resource.Layout.SimpleListItem1, mDrawerItems);
			
			// The tapped row index goes straight to SelectDrawerItem.
			mDrawerList.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e) {
					SelectDrawerItem(e.Position);
				};
			
			mDrawerToggle = new FitnessDrawerToggle(this, 
			                                        mDrawerLayout,
			                                        Resource.Drawable.ic_drawer,
			                                        Resource.String.drawer_open,
			                                        Resource.String.drawer_closed
			                                       );
			
			mDrawerToggle.DrawerIndicatorEnabled = true;
			// Invalidating makes the options menu rebuild after the drawer opens or closes.
			mDrawerToggle.DrawerClosed += delegate(object sender, ActionBarDrawerEventArgs e) {
				this.InvalidateOptionsMenu();
			};

			mDrawerToggle.DrawerOpened += delegate(object sender, ActionBarDrawerEventArgs e) {
				this.InvalidateOptionsMenu();
			};
			
			mDrawerLayout.SetDrawerListener(mDrawerToggle);
			
			// Register services
			ServiceRegistrar.Startup();
			// Core services register before the Android-specific ones.
			ADServiceRegistrar.Startup();
			
			// Setup platform specific delegation
			ADPlatformUtilDelegate platformUtil = new ADPlatformUtilDelegate();
			Util.SetPlatformUtilDelegate(platformUtil);
			
			// Load localization information
			Localization.LoadLocalization("localization/text_en.xml");
			AudioPlayer.SharedPlayer.LoadSounds("stats/workout_sounds.xml");

			// This Lookup needs the localization file loaded two lines above.
			ActionBar.Title = Localization.Lookup("home_tab_title");
			
			// Resolved after the registrars and kept in a field, so OnDestroy can unsubscribe from
			// the same instance.
			mMainViewModel = ServiceContainer.Resolve<MainViewModel>();
			mMainViewModel.PerformedAction += OnPerformedAction;
			mMainViewModel.IsBusyChanged += OnIsBusyChanged;
			
			// Set visibility
			View floatingMenu = FindViewById(Resource.Id.bt_workout_selector);
			
			if (floatingMenu != null) {
				floatingMenu.Visibility = ViewStates.Visible;
			}
		}

		#region ViewPager.IOnPageChangeListener
		// Page Selected
		public void OnPageSelected(int position)
		{
			// Refresh the fragments
			mFragmentAdapter.NotifyDataSetChanged ();
			
			// Positions 0 to 3 each set a title and a background. Any other position only resets
			// the title to home and keeps the previous background.
			switch (position)
			{
				case 0:
					ActionBar.Title = Localization.Lookup("home_tab_title");
					Window.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.shadow_purple));
					break;
				case 1:
					ActionBar.Title = Localization.Lookup("workout_tab_title");
					Window.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.shadow_blue));
					break;
				case 2:
					ActionBar.Title = Localization.Lookup("food_tab_title");
					Window.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.shadow_orange));
					break;
				case 3:
					ActionBar.Title = Localization.Lookup("goals_tab_title");
					Window.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.shadow_purple));
					break;
				default:
					ActionBar.Title = Localization.Lookup("home_tab_title");
					break;
			}
		}

		// Scrolling
		public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
		{
		}

		public void OnPageScrollStateChanged(int state)
		{
		}
		
		#endregion

		protected override void OnPostCreate(Bundle savedInstanceState) {
			base.OnPostCreate(savedInstanceState);
			// Synced after instance state is restored, so the drawer indicator matches whether the
			// drawer is open.
			mDrawerToggle.SyncState();
		}

		public override void OnConfigurationChanged(Configuration newConfig) {
			base.OnConfigurationChanged(newConfig);
			// Forwarded so the toggle can adjust to the new configuration.
			mDrawerToggle.OnConfigurationChanged(newConfig);
		}

		protected override void OnResume() {
			base.OnResume();

			// Added here and removed in OnPause, so alerts appear only while this activity is in
			// the foreground.
			mMainViewModel.ShowingAlert += OnShowAlert;
			MainViewModel mainViewModel = ServiceContainer.Resolve<MainViewModel>();
			
			// The flag is static, so it survives activity recreation. Later resumes re-apply the
			// current busy flag with an empty task name and resolve the user only when logged out.
			if (sFirstLaunch) {
				mainViewModel.ResolveUser();
				sFirstLaunch = false;
			} else {
				mMainViewModel.SetBusy(mMainViewModel.IsBusy, string.Empty);

				if (!User.SharedUser.IsLoggedIn) {
					mMainViewModel.ResolveUser();
				}
			}
			// After the user is resolved: a log-in screen it opens is up before the answer comes.
			mainViewModel.CheckVersion(null);
		}

		protected override void OnPause() {
			base.OnPause();
			mMainViewModel.ShowingAlert -= OnShowAlert;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// Removing these keeps the view model from calling handlers of a destroyed activity.
			mMainViewModel.PerformedAction -= OnPerformedAction;
			mMainViewModel.IsBusyChanged -= OnIsBusyChanged;
		}

		private void OnPerformedAction(object sender, PerformedActionEventArgs e) {
			if (e.ActionName == "LogOut") {
				ActivityFactory.ShowLogin(this);
			}
			
			if (e.ActionName == "ShowMainHub") {
				// ActionObject is cast directly, so here it must be a string or null.
				ActivityFactory.ShowMainHub(this, (string)e.ActionObject);
				// The pager opens the tab that ShowMainHub set: home, workout, food or goals.
				int tab = Array.IndexOf(new[] { "home", "workout", "food", "goals" }, mMainViewModel.Tab);
				// IndexOf gives -1 for any other name, including null, which leaves the pager
				// where it is.
				if (tab >= 0) {
					mPager.CurrentItem = tab;
				}
			}
			else if (e.ActionName == "ShowInterview") {
				bool showDisclaimer = false;
				
				// A missing or non-bool value counts as no disclaimer.
				if (e.ActionObject != null && e.ActionObject is bool) {
					showDisclaimer = (bool)e.ActionObject;
				}
				
				ActivityFactory.ShowInterview(this, showDisclaimer);
			}
		}

		private void OnIsBusyChanged(object sender, BusyChangedEventArgs e) {
			// The overlay attaches to the activity's content root.
			View rootView = FindViewById(Android.Resource.Id.Content);

			// The busy state comes from the view model; the event supplies only the task name
			// shown in the overlay.
			if (mMainViewModel.IsBusy) {
				ActivityFactory.ShowLoadingOverlayOnView(rootView, e.TaskName, true);
			}
			else {
				ActivityFactory.HideLoadingOverlayOnView(rootView);
			}
		}

		private void OnShowAlert(object sender, AlertEventArgs e) {
			ActivityFactory.ShowAlert(this, e);
		}
		
		#region Menu Methods

		public override bool OnCreateOptionsMenu(IMenu menu) {
			MenuInflater.Inflate(Resource.Menu.main, menu);
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnMenuItemSelected(int featureId, IMenuItem item) {
			// Pass the event to ActionBarDrawerToggle, if it returns
			// true, then it has handled the app icon touch event
			if (mDrawerToggle.OnOptionsItemSelected(item)) {
				return true;
			}

			// Handle your other action bar items...
			return base.OnMenuItemSelected(featureId, item);
		}

		/// <summary>
		/// Cases 2 (developer) and 4 to 6 do nothing; 7, the build label, counts taps toward the
		/// developer passcode. The drawer still closes.
		/// </summary>
		private void SelectDrawerItem(int position) {
			MainViewModel mainViewModel = ServiceContainer.Resolve<MainViewModel>();
			
			switch (position) {
				case 0:
					mainViewModel.ShowMainHub("home");
					break;
				case 1:
					mainViewModel.LogOut();
					break;
				case 2:
				break;
				case 3:
					ActivityFactory.ShowSettings(this);
					break;
				case 7:
					ServiceContainer.Resolve<SettingsViewModel>().TappedVersion();
					break;
			}

			// Reached for every position, handled or not.
			mDrawerLayout.CloseDrawer(mDrawerList);
		}

		#endregion

		public override void OnBackPressed() {
			// If we're on the home page, close the app if the back button is pressed
			if (FragmentManager.BackStackEntryCount == 1) {
				Finish();
			}
			// Otherwise just go back up in the app
			else {
				base.OnBackPressed();
			}
		}

		#region On Activity Result

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) {
			base.OnActivityResult(requestCode, resultCode, data);
		}
		#endregion

		#region UnitConversions
		
		public static int DPtoPX(int dp) {
			// Multiplies by the system density and truncates: 10 dp at density 2.625 is 26.25,
			// giving 26.
			return (int)(dp * Resources.System.DisplayMetrics.Density);
		}

		public static int PXtoDP(int px) {
			// Divides and truncates: 27 px at density 2.625 is 10.29, giving 10, so a round trip
			// through DPtoPX can lose a unit.
			return (int)(px / Resources.System.DisplayMetrics.Density);
		}

		#endregion
	}
}
