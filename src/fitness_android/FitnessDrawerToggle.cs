/*
 * Extends the support library's drawer toggle so that its drawer callbacks are also raised as C#
 * events, each carrying its details in ActionBarDrawerEventArgs. Every override raises its event
 * only when a handler is attached and then calls the base method, so the toggle's own indicator
 * and state handling still run after the handlers.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Support.V4.App;
using Android.Runtime;
using fitness_core;

namespace fitness_android
{
	/// <summary>
	/// Only the fields that fit the callback are filled: open and close set DrawerView, slide adds
	/// SlideOffset, and a state change sets only NewState, while the rest keep their default
	/// values.
	/// </summary>
	public class ActionBarDrawerEventArgs : EventArgs
	{
		public View DrawerView { get; set; }
		public float SlideOffset { get; set; }
		public int NewState { get; set; }
	}

	public class FitnessDrawerToggle : Android.Support.V4.App.ActionBarDrawerToggle
	{
		public FitnessDrawerToggle (Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
			: base (activity,drawerLayout,drawerImageRes,openDrawerContentDescRes,closeDrawerContentDescRes)
		{
		}

		public event ActionBarDrawerChangedEventHandler DrawerClosed;
		public event ActionBarDrawerChangedEventHandler DrawerOpened;
		public event ActionBarDrawerChangedEventHandler DrawerSlide;
		public event ActionBarDrawerChangedEventHandler DrawerStateChanged;

		public override void OnDrawerClosed (View drawerView)
		{
			if (this.DrawerClosed != null)
			{
				DrawerClosed(this, new ActionBarDrawerEventArgs
					{
						DrawerView = drawerView
					});
			}
			base.OnDrawerClosed (drawerView);
		}

		public override void OnDrawerOpened (View drawerView)
		{
			if (this.DrawerOpened != null)
			{
				DrawerOpened(this, new ActionBarDrawerEventArgs
					{
						DrawerView = drawerView
					});
			}
			base.OnDrawerOpened (drawerView);
		}

		public override void OnDrawerSlide (View drawerView, float slideOffset)
		{
			if (this.DrawerSlide != null)
			{
				DrawerSlide(this, new ActionBarDrawerEventArgs
					{
						DrawerView = drawerView,
						SlideOffset = slideOffset
					});
			}
			base.OnDrawerSlide (drawerView, slideOffset);
		}

		public override void OnDrawerStateChanged (int newState)
		{
			if (this.DrawerStateChanged != null)
			{
				DrawerStateChanged(this, new ActionBarDrawerEventArgs
					{
						NewState = newState
					});
			}
			base.OnDrawerStateChanged (newState);
		}
	}
}
