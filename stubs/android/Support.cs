// Stand-in for the Android support library v4 (FragmentActivity and its fragments, ViewPager with
// FragmentStatePagerAdapter, DrawerLayout and its toggle, LocalBroadcastManager) and for the
// ViewPagerIndicator library's TabPageIndicator.
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
	public class FragmentActivity : Android.App.Activity
	{
		private readonly FragmentManager mSupportFragmentManager;

		public FragmentActivity()
		{
			mSupportFragmentManager = new FragmentManager(AddEngine());
		}

		public FragmentManager SupportFragmentManager { get { return mSupportFragmentManager; } }

		public override void OnBackPressed()
		{
			if (!mSupportFragmentManager.mEngine.PopBackStackImmediate())
			{
				base.OnBackPressed();
			}
		}
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal readonly FragmentEngine mEngine;

		internal FragmentManager(FragmentEngine engine)
		{
			mEngine = engine;
			engine.mManager = this;
		}
	}

	public class Fragment : FragmentBase
	{
		public FragmentActivity Activity { get { return (FragmentActivity)mHost; } }

		public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
		}

		internal override void DeliverResult(int requestCode, Android.App.Result resultCode, Intent data)
		{
			OnActivityResult(requestCode, (int)resultCode, data);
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

		public ListView ListView { get { return mList; } }
	}

	/// Pages are fragments from GetItem, added to the pager's fragment manager when the pager
	/// builds them and destroyed when they go out of its reach.
	public abstract class FragmentStatePagerAdapter : PagerAdapter
	{
		private readonly FragmentEngine mEngine;

		protected FragmentStatePagerAdapter(FragmentManager fm)
		{
			mEngine = fm.mEngine;
		}

		public abstract Fragment GetItem(int position);

		internal override object InstantiateItem(ViewPager container, int position)
		{
			Fragment fragment = GetItem(position);
			fragment.mMenuVisible = false;
			mEngine.Add(fragment, container.Id, container);
			return fragment;
		}

		internal override void DestroyItem(ViewPager container, int position, object item)
		{
			// The fragment is dropped along with its state; Android's FragmentStatePagerAdapter
			// saves that state here and restores it into the fragment GetItem returns when the
			// page comes back.
			mEngine.Remove((Fragment)item, false);
		}

		internal override Android.Views.View ViewOf(object item)
		{
			return ((Fragment)item).View;
		}

		internal override void SetPrimaryItem(object item, bool primary)
		{
			((Fragment)item).mMenuVisible = primary;
		}
	}

	public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
	{
		private readonly DrawerLayout mDrawerLayout;

		public ActionBarDrawerToggle(Android.App.Activity activity, DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
		{
			mDrawerLayout = drawerLayout;
		}

		/// <summary>
		/// Starts false, so the home item toggles nothing until the app sets it; Android's
		/// ActionBarDrawerToggle starts with the indicator enabled.
		/// </summary>
		public bool DrawerIndicatorEnabled { get; set; }

		public void SyncState()
		{
		}

		public void OnConfigurationChanged(Configuration newConfig)
		{
		}

		/// The action bar's home item opens or closes the drawer.
		public bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item != null && item.ItemId == Android.Resource.Id.Home && DrawerIndicatorEnabled)
			{
				mDrawerLayout.Toggle();
				return true;
			}
			return false;
		}

		public virtual void OnDrawerClosed(Android.Views.View drawerView) { }
		public virtual void OnDrawerOpened(Android.Views.View drawerView) { }
		public virtual void OnDrawerSlide(Android.Views.View drawerView, float slideOffset) { }
		public virtual void OnDrawerStateChanged(int newState) { }
	}
}

namespace Android.Support.V4.Content
{
	/// Delivers each broadcast to the receivers registered for its action, on the main looper.
	public class LocalBroadcastManager : Java.Lang.Object
	{
		private static readonly LocalBroadcastManager sInstance = new LocalBroadcastManager();
		private readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> mReceivers = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();

		public static LocalBroadcastManager GetInstance(Context context)
		{
			return sInstance;
		}

		public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (mReceivers)
			{
				mReceivers.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter));
			}
		}

		public void UnregisterReceiver(BroadcastReceiver receiver)
		{
			lock (mReceivers)
			{
				mReceivers.RemoveAll(r => r.Key == receiver);
			}
		}

		public bool SendBroadcast(Intent intent)
		{
			List<BroadcastReceiver> matched;
			lock (mReceivers)
			{
				// Matches on the action alone; Android's IntentFilter matching also checks data,
				// type and categories.
				matched = mReceivers.Where(r => r.Value.mAction == intent.mAction).Select(r => r.Key).ToList();
			}
			Context context = (Context)Android.App.Device.Application ?? Android.App.ActivityStack.Top;
			matched.ForEach(r => Android.App.Device.Post(() => r.OnReceive(context, intent)));
			return matched.Count > 0;
		}
	}
}

namespace Android.Support.V4.View
{
	public abstract class PagerAdapter : Java.Lang.Object
	{
		internal ViewPager mPager;

		public abstract int Count { get; }

		public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
		{
			return null;
		}

		public void NotifyDataSetChanged()
		{
			mPager?.PostPopulate();
		}

		internal abstract object InstantiateItem(ViewPager container, int position);
		internal abstract void DestroyItem(ViewPager container, int position, object item);
		internal abstract Android.Views.View ViewOf(object item);
		internal abstract void SetPrimaryItem(object item, bool primary);
	}

	/// Builds the current page and its neighbours (on the looper's next turn, as a layout pass
	/// would); only the current page is on screen.
	public class ViewPager : ViewGroup
	{
		private readonly Dictionary<int, object> mItems = new Dictionary<int, object>();
		private PagerAdapter mAdapter;
		internal int mCurrent;
		internal IOnPageChangeListener mListener;

		public PagerAdapter Adapter
		{
			get { return mAdapter; }
			set
			{
				if (mAdapter != null)
				{
					mItems.ToList().ForEach(e => mAdapter.DestroyItem(this, e.Key, e.Value));
					mItems.Clear();
					mAdapter.mPager = null;
				}
				mAdapter = value;
				mCurrent = 0;
				if (value != null)
				{
					value.mPager = this;
					PostPopulate();
				}
			}
		}

		internal void PostPopulate()
		{
			Android.App.Device.Post(Populate);
		}

		internal void Populate()
		{
			int count = mAdapter?.Count ?? 0;
			if (count == 0 || ((mContext as Android.App.Activity)?.mDestroyed ?? false))
			{
				return;
			}
			mCurrent = System.Math.Min(mCurrent, count - 1);
			foreach (KeyValuePair<int, object> e in mItems.Where(e => System.Math.Abs(e.Key - mCurrent) > 1 || e.Key >= count).ToList())
			{
				mAdapter.DestroyItem(this, e.Key, e.Value);
				mItems.Remove(e.Key);
			}
			for (int page = System.Math.Max(0, mCurrent - 1); page <= System.Math.Min(count - 1, mCurrent + 1); page++)
			{
				if (!mItems.ContainsKey(page))
				{
					mItems[page] = mAdapter.InstantiateItem(this, page);
				}
			}
			mItems.ToList().ForEach(e => mAdapter.SetPrimaryItem(e.Value, e.Key == mCurrent));
			(mContext as Android.App.Activity)?.InvalidateOptionsMenu();
		}

		public int CurrentItem
		{
			get { return mCurrent; }
			set { SetCurrentItem(value); }
		}

		/// As on Android, choosing the page already shown changes nothing.
		internal void SetCurrentItem(int item)
		{
			// item is taken as given: only Populate caps mCurrent at Count - 1, and OnPageSelected
			// gets item unchanged; Android's ViewPager first clamps it to 0..Count - 1 and reports
			// the clamped page.
			if (item == mCurrent && mItems.Count > 0)
			{
				return;
			}
			mCurrent = item;
			Populate();
			mListener?.OnPageSelected(item);
		}

		internal override IEnumerable<Android.Views.View> Shown
		{
			get
			{
				Android.Views.View page = mItems.TryGetValue(mCurrent, out object item) ? mAdapter.ViewOf(item) : null;
				return page != null ? new[] { page } : new Android.Views.View[0];
			}
		}

		internal override string Describe()
		{
			return mAdapter == null ? "" : " page " + mCurrent + " of " + mAdapter.Count;
		}

		public interface IOnPageChangeListener
		{
			void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
			void OnPageScrollStateChanged(int state);
			void OnPageSelected(int position);
		}
	}
}

namespace Android.Support.V4.Widget
{
	/// The first child is the content; the others are drawers, on screen only while open.
	public class DrawerLayout : ViewGroup
	{
		private IDrawerListener mListener;
		private bool mOpen;

		public void SetDrawerShadow(int shadowDrawableResId, int gravity)
		{
		}

		public void SetDrawerListener(IDrawerListener listener)
		{
			mListener = listener;
		}

		public void CloseDrawer(Android.Views.View drawerView)
		{
			// Closes at once, whatever view is passed, and calls OnDrawerClosed synchronously;
			// Android's DrawerLayout closes the given drawer with an animation and reports the
			// close when the slide ends.
			if (mOpen)
			{
				Toggle();
			}
		}

		internal void Toggle()
		{
			mOpen = !mOpen;
			Android.Views.View drawer = mChildren.Skip(1).FirstOrDefault();
			if (mOpen)
			{
				mListener?.OnDrawerOpened(drawer);
			}
			else
			{
				mListener?.OnDrawerClosed(drawer);
			}
		}

		internal override IEnumerable<Android.Views.View> Shown { get { return mChildren.Take(mOpen ? mChildren.Count : 1); } }

		public interface IDrawerListener
		{
			void OnDrawerClosed(Android.Views.View drawerView);
			void OnDrawerOpened(Android.Views.View drawerView);
			void OnDrawerSlide(Android.Views.View drawerView, float slideOffset);
			void OnDrawerStateChanged(int newState);
		}
	}
}

namespace DK.Ostebaronen.Droid.ViewPagerIndicator
{
	public interface IPageIndicator : ViewPager.IOnPageChangeListener
	{
		void SetViewPager(ViewPager view);
		void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener);
	}

	/// Shows the pager's page titles; it passes the pager's page changes on to its listener.
	public class TabPageIndicator : Android.Views.View, IPageIndicator
	{
		private ViewPager mPager;
		private ViewPager.IOnPageChangeListener mListener;

		public void SetViewPager(ViewPager view)
		{
			// No check for a missing adapter; the library's TabPageIndicator throws an
			// IllegalStateException when the pager has none.
			mPager = view;
			view.mListener = this;
		}

		public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
		{
			mListener = listener;
		}

		public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
		{
			mListener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);
		}

		public void OnPageScrollStateChanged(int state)
		{
			mListener?.OnPageScrollStateChanged(state);
		}

		public void OnPageSelected(int position)
		{
			mListener?.OnPageSelected(position);
		}

		internal override string Describe()
		{
			PagerAdapter adapter = mPager?.Adapter;
			return adapter == null ? "" : " tabs:" + string.Concat(Enumerable.Range(0, adapter.Count).Select(i =>
				i == mPager.mCurrent ? " [" + adapter.GetPageTitleFormatted(i) + "]" : " " + adapter.GetPageTitleFormatted(i)));
		}
	}
}

namespace DK.Ostebaronen.Droid.ViewPagerIndicator.Interfaces
{
	public interface IIconPageAdapter
	{
		int GetIconResId(int index);
		int Count { get; }
	}
}
