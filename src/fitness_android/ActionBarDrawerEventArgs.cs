using System;
using Android.Views;
using Android.Support.V4.Widget;

namespace fitness_android
{
	/// <summary>
	/// Carries the drawer view and whether it opened or closed.
	/// </summary>
	public delegate void ActionBarDrawerChangedEventHandler (object s, ActionBarDrawerEventArgs e);

	public class ActionBarDrawerEventArgs : EventArgs
	{
		public View DrawerView;
		public bool Open;

		public ActionBarDrawerEventArgs (View view, bool open)
		{
			DrawerView = view;
			Open = open;
		}
	}
}
