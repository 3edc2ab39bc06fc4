using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace fitness_core
{
	public class PerformedActionEventArgs : EventArgs
	{
		public string ActionName { get; set; }
		public object ActionObject { get; set; }
	}

	public class BusyChangedEventArgs : EventArgs
	{
		public bool IsBusy { get; set; }
		public string TaskName { get; set; }
	}

	/// <summary>
	/// Base of every view model: property changes, busy state, actions for the platform and
	/// validation. Validate consumes the rules reported through ValidateProperty since the last
	/// call.
	/// </summary>
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		public event EventHandler<BusyChangedEventArgs> IsBusyChanged;
		public event EventHandler<PerformedActionEventArgs> PerformedAction;
		public event EventHandler IsValidChanged;

		private List<string> mErrors = new List<string> ();
		private bool mIsValid = true;
		private bool mIsBusy;
		private string mBusyMessage = string.Empty;

		public virtual bool IsBusy { get { return mIsBusy; } protected set { mIsBusy = value; } }

		public virtual string BusyMessage { get { return mBusyMessage; } protected set { mBusyMessage = value; } }

		public bool IsValid { get { return mIsValid; } }

		/// <summary>
		/// An empty key keeps the current task: clearing then reports the task that just ended,
		/// and a busy call only re-raises the current state for a redraw.
		/// </summary>
		public virtual void SetBusy(bool isBusy, string taskKey)
		{
			if (string.IsNullOrEmpty (taskKey))
			{
				taskKey = BusyMessage;
				if (isBusy && !IsBusy) { isBusy = false; }
			}
			IsBusy = isBusy;
			BusyMessage = isBusy ? taskKey : string.Empty;
			OnBusyChanged (new BusyChangedEventArgs () { IsBusy = isBusy, TaskName = taskKey });
		}

		protected virtual void OnBusyChanged(BusyChangedEventArgs e)
		{
			RaiseBusyChanged (e);
		}

		protected void RaiseBusyChanged(BusyChangedEventArgs e)
		{
			if (IsBusyChanged != null) { IsBusyChanged (this, e); }
		}

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) { PropertyChanged (this, new PropertyChangedEventArgs (propertyName)); }
		}

		protected void OnPerformedAction(string actionName, object actionObject)
		{
			if (PerformedAction != null) { PerformedAction (this, new PerformedActionEventArgs () { ActionName = actionName, ActionObject = actionObject }); }
		}

		protected void ValidateProperty(Func<bool> isInvalid, string errorMessage)
		{
			if (isInvalid ()) { mErrors.Add (errorMessage); }
		}

		protected virtual void Validate()
		{
			bool isValid = mErrors.Count == 0;
			mErrors.Clear ();
			if (isValid != mIsValid)
			{
				mIsValid = isValid;
				if (IsValidChanged != null) { IsValidChanged (this, EventArgs.Empty); }
			}
		}
	}
}
