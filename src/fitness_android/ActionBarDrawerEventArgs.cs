using System;
using Android.Views;
using Android.Support.V4.Widget;

namespace fitness_android
{
	/// <summary>
	/// Handles FitnessDrawerToggle's drawer events.
	/// </summary>
	public delegate void ActionBarDrawerChangedEventHandler (object s, ActionBarDrawerEventArgs e);
}
