using System;
using System.Collections.Generic;

namespace fitness_core
{
	/// <summary>
	/// The tabs share one busy state: a task started by one tab is seen, and reported, by all of
	/// them, so the home tab knows when the workout tab is getting the program.
	/// </summary>
	public abstract class TabViewModelBase : ViewModelBase
	{
		private static List<TabViewModelBase> sTabs = new List<TabViewModelBase> ();
		private static bool sIsBusy;
		private static string sBusyMessage = string.Empty;

		protected TabViewModelBase()
		{
			lock (sTabs) { sTabs.Add (this); }
		}

		public override bool IsBusy { get { return sIsBusy; } protected set { sIsBusy = value; } }

		public override string BusyMessage { get { return sBusyMessage; } protected set { sBusyMessage = value; } }

		protected override void OnBusyChanged(BusyChangedEventArgs e)
		{
			TabViewModelBase[] tabs;
			lock (sTabs) { tabs = sTabs.ToArray (); }
			foreach (var tab in tabs)
			{
				tab.RaiseBusyChanged (e);
			}
		}
	}
}
