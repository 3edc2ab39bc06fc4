// Stand-in for Android.App: the application, activities and their stack (intents, flags, results,
// options menus), the action bar and window, and fragments (Android.App's kind here; the support
// kind in Support.cs shares FragmentBase and FragmentEngine) with transactions and a back stack.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : System.Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public string Theme { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : System.Attribute
	{
	}

	public enum Result
	{
		Canceled = 0,
		Ok = -1,
	}

	public class Application : ContextWrapper
	{
		internal readonly List<IActivityLifecycleCallbacks> mCallbacks = new List<IActivityLifecycleCallbacks>();

		public Application()
		{
		}

		public Application(IntPtr javaReference, JniHandleOwnership transfer)
		{
		}

		public virtual void OnCreate()
		{
		}

		public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
		{
			mCallbacks.Add(callback);
		}

		internal static void Dispatch(Action<IActivityLifecycleCallbacks> call)
		{
			Device.Application?.mCallbacks.ToList().ForEach(call);
		}

		public interface IActivityLifecycleCallbacks
		{
			void OnActivityCreated(Activity activity, Bundle savedInstanceState);
			void OnActivityDestroyed(Activity activity);
			void OnActivityPaused(Activity activity);
			void OnActivityResumed(Activity activity);
			void OnActivityStarted(Activity activity);
			void OnActivityStopped(Activity activity);
		}
	}

	public class ActionBar : Java.Lang.Object
	{
		private readonly Activity mActivity;
		internal View mCustomView;
		internal bool mShowCustom;
		internal bool mShowTitle = true;

		internal ActionBar(Activity activity)
		{
			mActivity = activity;
		}

		public View CustomView { get { return mCustomView; } }
		public bool IsShowing { get; private set; } = true;
		public string Title { get; set; }

		public void Hide() { IsShowing = false; }
		public void Show() { IsShowing = true; }
		/// <summary>
		/// Does nothing in this stub; on Android the bar's background is replaced.
		/// </summary>
		public void SetBackgroundDrawable(Drawable d) { }
		/// <summary>
		/// Ignored in this stub; on Android it shows or hides the up affordance.
		/// </summary>
		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
		public void SetDisplayShowCustomEnabled(bool showCustom) { mShowCustom = showCustom; }
		public void SetDisplayShowHomeEnabled(bool showHome) { }
		public void SetDisplayShowTitleEnabled(bool showTitle) { mShowTitle = showTitle; }
		public void SetHomeButtonEnabled(bool enabled) { }

		public void SetCustomView(int resId)
		{
			mCustomView = mActivity.LayoutInflater.Inflate(resId, null);
		}

		public interface ITabListener
		{
		}
	}

	public class Activity : ContextWrapper
	{
		internal readonly FrameLayout mContent = new FrameLayout { Id = Android.Resource.Id.Content };
		internal readonly List<FragmentEngine> mEngines = new List<FragmentEngine>();
		private readonly FragmentManager mFragmentManager;
		internal Intent mIntent;
		internal Activity mCaller;
		internal FragmentBase mCallerFragment;
		internal int mRequestCode = -1;
		internal Result mResultCode = Result.Canceled;
		internal Intent mResultData;
		internal bool mStarted;
		internal bool mResumed;
		internal bool mFinishing;
		internal bool mDestroyed;
		internal Menu mMenu;
		private bool mMenuPending;

		public Activity()
		{
			mContent.mContext = this;
			mFragmentManager = new FragmentManager(AddEngine());
			ActionBar = new ActionBar(this);
		}

		public ActionBar ActionBar { get; }
		public FragmentManager FragmentManager { get { return mFragmentManager; } }
		public Intent Intent { get { return mIntent; } }
		public LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }
		public MenuInflater MenuInflater { get { return new MenuInflater(); } }
		public ScreenOrientation RequestedOrientation { get; set; }
		public Window Window { get; } = new Window();

		public View FindViewById(int id)
		{
			return mContent.Find(id) ?? ActionBar.mCustomView?.Find(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public void SetContentView(int layoutResID)
		{
			mContent.RemoveAllViews();
			LayoutInflater.Inflate(layoutResID, mContent, true);
		}

		public bool RequestWindowFeature(WindowFeatures featureId)
		{
			// Always returns true and changes nothing here. On Android the feature is applied to
			// the window, and requesting it after content is added throws.
			return true;
		}

		public void Finish()
		{
			if (!mFinishing)
			{
				mFinishing = true;
				Device.Post(() => ActivityStack.Remove(this));
			}
		}

		public void InvalidateOptionsMenu()
		{
			if (!mMenuPending)
			{
				mMenuPending = true;
				Device.Post(BuildMenu);
			}
		}

		public void SetResult(Result resultCode)
		{
			SetResult(resultCode, null);
		}

		public void SetResult(Result resultCode, Intent data)
		{
			mResultCode = resultCode;
			mResultData = data;
		}

		public override void StartActivity(Intent intent)
		{
			ActivityStack.Start(intent, this, null, -1);
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			ActivityStack.Start(intent, this, null, requestCode);
		}

		// The base lifecycle methods tell the application's lifecycle callbacks, as on Android.
		protected virtual void OnCreate(Bundle savedInstanceState) { Application.Dispatch(c => c.OnActivityCreated(this, savedInstanceState)); }
		protected virtual void OnPostCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { Application.Dispatch(c => c.OnActivityStarted(this)); }
		protected virtual void OnResume() { Application.Dispatch(c => c.OnActivityResumed(this)); }
		protected virtual void OnPause() { Application.Dispatch(c => c.OnActivityPaused(this)); }
		protected virtual void OnStop() { Application.Dispatch(c => c.OnActivityStopped(this)); }
		protected virtual void OnDestroy() { Application.Dispatch(c => c.OnActivityDestroyed(this)); }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnConfigurationChanged(Configuration newConfig) { }
		public virtual bool OnCreateOptionsMenu(IMenu menu) { return true; }
		public virtual bool OnPrepareOptionsMenu(IMenu menu) { return true; }
		public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
		public virtual bool OnTouchEvent(MotionEvent e) { return false; }

		public virtual void OnBackPressed()
		{
			if (!mFragmentManager.PopBackStackImmediate())
			{
				Finish();
			}
		}

		public virtual bool OnMenuItemSelected(int featureId, IMenuItem item)
		{
			return OnOptionsItemSelected(item) || mEngines.Any(e => e.OptionsItemSelected(item));
		}

		internal FragmentEngine AddEngine()
		{
			var engine = new FragmentEngine(this);
			mEngines.Add(engine);
			return engine;
		}

		// The lifecycle steps, in the order Android runs them for the activity and its fragments.
		internal void PerformCreate()
		{
			// The saved state is always null in this stub, unlike Android, which passes the saved
			// bundle when an activity is recreated.
			OnCreate(null);
			MoveFragments(FragmentBase.cViewCreated);
		}

		internal void PerformStart()
		{
			mEngines.ForEach(e => e.ExecPending());
			OnStart();
			MoveFragments(FragmentBase.cStarted);
			mStarted = true;
		}

		internal void PerformPostCreate()
		{
			OnPostCreate(null);
		}

		internal void PerformResume()
		{
			OnResume();
			MoveFragments(FragmentBase.cResumed);
			mEngines.ForEach(e => e.ExecPending());
			mResumed = true;
			if (mMenu == null)
			{
				InvalidateOptionsMenu();
			}
		}

		internal void PerformPause()
		{
			MoveFragments(FragmentBase.cStarted);
			OnPause();
			mResumed = false;
		}

		internal void PerformStop()
		{
			MoveFragments(FragmentBase.cViewCreated);
			OnStop();
			mStarted = false;
		}

		internal void PerformDestroy()
		{
			MoveFragments(0);
			OnDestroy();
			mDestroyed = true;
		}

		internal void PerformActivityResult(int requestCode, Result resultCode, Intent data)
		{
			OnActivityResult(requestCode, resultCode, data);
		}

		private void MoveFragments(int state)
		{
			mEngines.ForEach(e => e.MoveTo(state));
		}

		private void BuildMenu()
		{
			mMenuPending = false;
			if (!mDestroyed)
			{
				var menu = new Menu();
				bool show = OnCreateOptionsMenu(menu);
				mEngines.ForEach(e => e.CreateOptionsMenu(menu, MenuInflater));
				mMenu = show && OnPrepareOptionsMenu(menu) ? menu : new Menu();
			}
		}
	}

	/// The device's activity stack and shown dialogs; every change runs on the main looper.
	internal static class ActivityStack
	{
		internal static readonly List<Activity> sStack = new List<Activity>();
		internal static readonly List<Dialog> sDialogs = new List<Dialog>();

		internal static Activity Top { get { return sStack.LastOrDefault(); } }

		internal static void Start(Intent intent, Activity caller, FragmentBase fragment, int requestCode)
		{
			Device.Post(() => Launch(intent, caller, fragment, requestCode));
		}

		private static void Launch(Intent intent, Activity caller, FragmentBase fragment, int requestCode)
		{
			Type type = intent.mComponent;
			if (type == null)
			{
				// Browsers, mail and pickers are other apps: the device only says what was asked.
				Console.WriteLine("[DEVICE] opens " + intent);
				if (requestCode >= 0)
				{
					Deliver(caller, fragment, requestCode, Result.Canceled, null);
				}
				return;
			}
			if (!type.IsDefined(typeof(ActivityAttribute), false))
			{
				throw new InvalidOperationException("Unable to find explicit activity class " + type.FullName + "; have you declared this activity?");
			}
			Activity top = Top;
			if ((intent.mFlags & ActivityFlags.ClearTop) != 0 && sStack.Any(a => a.GetType() == type && !a.mFinishing))
			{
				Activity existing = sStack.Last(a => a.GetType() == type && !a.mFinishing);
				if (top.mResumed)
				{
					top.PerformPause();
				}
				sStack.Skip(sStack.IndexOf(existing) + 1).ToList().ForEach(Destroy);
				if ((intent.mFlags & ActivityFlags.SingleTop) != 0)
				{
					Bring(existing);
					return;
				}
				Destroy(existing);
				top = Top;
			}
			else if ((intent.mFlags & ActivityFlags.SingleTop) != 0 && top != null && top.GetType() == type && !top.mFinishing)
			{
				top.PerformPause();
				Bring(top);
				return;
			}
			var activity = (Activity)Activator.CreateInstance(type);
			activity.mIntent = intent;
			activity.mCaller = caller;
			activity.mCallerFragment = fragment;
			activity.mRequestCode = requestCode;
			activity.ActionBar.Title = ResourceTable.Text(type.GetCustomAttribute<ActivityAttribute>().Label);
			if (top != null && top.mResumed)
			{
				top.PerformPause();
			}
			sStack.Add(activity);
			activity.PerformCreate();
			if (activity.mFinishing)
			{
				// Finished in OnCreate: it is destroyed without being started.
				return;
			}
			activity.PerformStart();
			activity.PerformPostCreate();
			activity.PerformResume();
			foreach (Activity below in sStack.Where(a => a != activity && a.mStarted).ToList())
			{
				if (below.mResumed)
				{
					below.PerformPause();
				}
				below.PerformStop();
			}
		}

		/// An activity already in the stack comes to the front again.
		private static void Bring(Activity activity)
		{
			if (!activity.mStarted)
			{
				activity.PerformStart();
			}
			activity.PerformResume();
		}

		/// Finishes an activity: the one below comes back (with the result, if it asked for one).
		internal static void Remove(Activity activity)
		{
			if (!sStack.Contains(activity))
			{
				return;
			}
			bool wasTop = activity == Top;
			if (activity.mResumed)
			{
				activity.PerformPause();
			}
			sStack.Remove(activity);
			if (activity.mRequestCode >= 0)
			{
				Deliver(activity.mCaller, activity.mCallerFragment, activity.mRequestCode, activity.mResultCode, activity.mResultData);
			}
			if (wasTop && Top != null)
			{
				Bring(Top);
			}
			Destroy(activity);
		}

		private static void Destroy(Activity activity)
		{
			sStack.Remove(activity);
			if (activity.mResumed)
			{
				activity.PerformPause();
			}
			if (activity.mStarted)
			{
				activity.PerformStop();
			}
			activity.PerformDestroy();
			sDialogs.RemoveAll(d => d.mOwner == activity);
		}

		private static void Deliver(Activity caller, FragmentBase fragment, int requestCode, Result resultCode, Intent data)
		{
			if (fragment != null)
			{
				if (fragment.mHost != null)
				{
					fragment.DeliverResult(requestCode, resultCode, data);
				}
			}
			else if (caller != null && !caller.mDestroyed)
			{
				caller.PerformActivityResult(requestCode, resultCode, data);
			}
		}
	}

	public enum FragmentTransit
	{
		None = 0,
		FragmentOpen = 4097,
	}

	public class Fragment : FragmentBase
	{
		public Activity Activity { get { return mHost; } }
		public FragmentManager FragmentManager { get { return mEngine?.mManager as FragmentManager; } }

		public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		internal override void DeliverResult(int requestCode, Result resultCode, Intent data)
		{
			OnActivityResult(requestCode, resultCode, data);
		}
	}

	public class ListFragment : Fragment
	{
		internal override bool IsList { get { return true; } }

		public IListAdapter ListAdapter
		{
			get { return mListAdapter; }
			set { SetListAdapter(value); }
		}
	}

	public class FragmentManager : Java.Lang.Object
	{
		private readonly FragmentEngine mEngine;

		internal FragmentManager(FragmentEngine engine)
		{
			mEngine = engine;
			engine.mManager = this;
		}

		public int BackStackEntryCount { get { return mEngine.mBackStack.Count; } }

		public FragmentTransaction BeginTransaction()
		{
			return new FragmentTransaction(mEngine);
		}

		public Fragment FindFragmentById(int id)
		{
			return mEngine.FindById(id) as Fragment;
		}

		public void PopBackStack()
		{
			Device.Post(() => mEngine.PopBackStackImmediate());
		}

		public bool PopBackStackImmediate()
		{
			return mEngine.PopBackStackImmediate();
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		private readonly FragmentEngine mEngine;
		private readonly List<FragmentEngine.Op> mOps = new List<FragmentEngine.Op>();
		private bool mAddToBackStack;
		private bool mCommitted;

		internal FragmentTransaction(FragmentEngine engine)
		{
			mEngine = engine;
		}

		public FragmentTransaction Replace(int containerViewId, Fragment fragment)
		{
			mOps.Add(new FragmentEngine.Op { mContainerId = containerViewId, mFragment = fragment });
			return this;
		}

		public FragmentTransaction SetTransition(FragmentTransit transit)
		{
			// The transition is ignored, so fragment changes here are never animated, unlike
			// Android.
			return this;
		}

		/// <summary>
		/// The name is ignored here; on Android it labels the back stack entry.
		/// </summary>
		public FragmentTransaction AddToBackStack(string name)
		{
			mAddToBackStack = true;
			return this;
		}

		public int Commit()
		{
			if (mCommitted)
			{
				throw new InvalidOperationException("commit already called");
			}
			mCommitted = true;
			mEngine.Enqueue(mOps, mAddToBackStack);
			// Always returns -1, unlike Android, which returns the back stack entry's identifier
			// when AddToBackStack was called.
			return -1;
		}
	}
}

namespace Android.Runtime
{
	/// Shared base of Android.App.Fragment and Android.Support.V4.App.Fragment (not an Android
	/// type): the fragment's state and lifecycle, driven by its FragmentEngine.
	public abstract class FragmentBase : Java.Lang.Object
	{
		internal const int cCreated = 1;
		internal const int cViewCreated = 2;
		internal const int cStarted = 3;
		internal const int cResumed = 4;
		internal int mState;
		internal Android.App.Activity mHost;
		internal FragmentEngine mEngine;
		internal int mContainerId;
		internal ViewGroup mContainer;
		internal bool mMenuVisible = true;
		internal IListAdapter mListAdapter;
		internal ListView mList;
		private bool mHasOptionsMenu;
		private View mView;

		public Bundle Arguments { get; set; }
		public View View { get { return mView; } }
		public Resources Resources { get { return mHost.Resources; } }

		public bool HasOptionsMenu
		{
			get { return mHasOptionsMenu; }
			set
			{
				mHasOptionsMenu = value;
				mHost?.InvalidateOptionsMenu();
			}
		}

		public void StartActivity(Intent intent)
		{
			mHost.StartActivity(intent);
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			Android.App.ActivityStack.Start(intent, mHost, this, requestCode);
		}

		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnSaveInstanceState(Bundle outState) { }
		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
		public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }

		internal abstract void DeliverResult(int requestCode, Android.App.Result resultCode, Intent data);
		internal virtual bool IsList { get { return false; } }

		internal void SetListAdapter(IListAdapter adapter)
		{
			mListAdapter = adapter;
			if (mList != null)
			{
				mList.Adapter = adapter;
			}
		}

		/// Steps the fragment up or down its lifecycle to the given state.
		internal void MoveTo(int target)
		{
			while (mState < target)
			{
				if (mState == 0)
				{
					OnCreate(null);
				}
				else if (mState == cCreated)
				{
					mContainer = mContainer ?? (mContainerId == 0 ? null : mHost.FindViewById(mContainerId) as ViewGroup
						?? throw new InvalidOperationException("No view found for id 0x" + mContainerId.ToString("x") + " for fragment " + GetType().Name));
					mView = OnCreateView(new LayoutInflater(mHost), mContainer, null);
					if (mView != null)
					{
						mContainer?.AddView(mView);
					}
					if (IsList)
					{
						mList = mView?.FindViewById(Android.Resource.Id.List) as ListView
							?? throw new InvalidOperationException("Your content must have a ListView whose id attribute is 'android.R.id.list'");
						mList.Adapter = mListAdapter;
					}
					OnActivityCreated(null);
				}
				else if (mState == cViewCreated)
				{
					OnStart();
				}
				else
				{
					OnResume();
				}
				mState++;
			}
			while (mState > target)
			{
				if (mState == cResumed)
				{
					OnPause();
				}
				else if (mState == cStarted)
				{
					OnStop();
				}
				else if (mState == cViewCreated)
				{
					OnDestroyView();
					mContainer?.RemoveView(mView);
					mView = null;
					mList = null;
				}
				else
				{
					OnDestroy();
					mHost = null;
					mEngine = null;
				}
				mState--;
			}
		}
	}

	/// One fragment manager's work (an activity has one per kind): added fragments, pending
	/// transactions run on the next turn of the main looper, and the back stack.
	internal sealed class FragmentEngine
	{
		internal sealed class Op
		{
			internal int mContainerId;
			internal FragmentBase mFragment;
			internal List<FragmentBase> mRemoved;
		}

		private readonly Android.App.Activity mHost;
		private readonly List<FragmentBase> mAdded = new List<FragmentBase>();
		private readonly List<FragmentBase> mActive = new List<FragmentBase>();
		private readonly List<KeyValuePair<List<Op>, bool>> mPending = new List<KeyValuePair<List<Op>, bool>>();
		internal readonly List<List<Op>> mBackStack = new List<List<Op>>();
		internal object mManager;
		private int mState;

		internal FragmentEngine(Android.App.Activity host)
		{
			mHost = host;
		}

		internal void Enqueue(List<Op> ops, bool addToBackStack)
		{
			mPending.Add(new KeyValuePair<List<Op>, bool>(ops, addToBackStack));
			Android.App.Device.Post(ExecPending);
		}

		internal void ExecPending()
		{
			while (mPending.Count > 0 && !mHost.mDestroyed)
			{
				KeyValuePair<List<Op>, bool> transaction = mPending[0];
				mPending.RemoveAt(0);
				foreach (Op op in transaction.Key)
				{
					op.mRemoved = mAdded.Where(f => f.mContainerId == op.mContainerId).ToList();
					op.mRemoved.ForEach(f => Remove(f, transaction.Value));
					Add(op.mFragment, op.mContainerId, null);
				}
				if (transaction.Value)
				{
					mBackStack.Add(transaction.Key);
				}
			}
		}

		internal void Add(FragmentBase fragment, int containerId, ViewGroup container)
		{
			fragment.mHost = mHost;
			fragment.mEngine = this;
			fragment.mContainerId = containerId;
			fragment.mContainer = container;
			mAdded.Add(fragment);
			if (!mActive.Contains(fragment))
			{
				mActive.Add(fragment);
			}
			fragment.MoveTo(mState);
			if (fragment.HasOptionsMenu)
			{
				mHost.InvalidateOptionsMenu();
			}
		}

		/// Takes a fragment out; one kept for the back stack only loses its view.
		internal void Remove(FragmentBase fragment, bool keep)
		{
			mAdded.Remove(fragment);
			fragment.MoveTo(keep ? Math.Min(fragment.mState, FragmentBase.cCreated) : 0);
			if (!keep)
			{
				mActive.Remove(fragment);
			}
		}

		internal bool PopBackStackImmediate()
		{
			ExecPending();
			if (mBackStack.Count == 0)
			{
				return false;
			}
			List<Op> ops = mBackStack[mBackStack.Count - 1];
			mBackStack.RemoveAt(mBackStack.Count - 1);
			for (int i = ops.Count - 1; i >= 0; i--)
			{
				Remove(ops[i].mFragment, false);
				ops[i].mRemoved.ForEach(f => Add(f, f.mContainerId, f.mContainer));
			}
			return true;
		}

		internal void MoveTo(int state)
		{
			mState = state;
			foreach (FragmentBase f in mActive.ToList())
			{
				f.MoveTo(mAdded.Contains(f) ? state : Math.Min(state, f.mState));
			}
			if (state == 0)
			{
				mAdded.Clear();
				mActive.Clear();
				mBackStack.Clear();
			}
		}

		internal FragmentBase FindById(int id)
		{
			return mAdded.LastOrDefault(f => f.mContainerId == id) ?? mAdded.FirstOrDefault(f => f.View?.Id == id);
		}

		internal void CreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			mAdded.Where(f => f.HasOptionsMenu && f.mMenuVisible).ToList().ForEach(f => f.OnCreateOptionsMenu(menu, inflater));
		}

		internal bool OptionsItemSelected(IMenuItem item)
		{
			return mAdded.Where(f => f.HasOptionsMenu && f.mMenuVisible).ToList().Any(f => f.OnOptionsItemSelected(item));
		}
	}
}
