// Stand-in for the dialogs of Android.App (Dialog, AlertDialog and its Builder, DatePickerDialog):
// a shown dialog sits over its activity as a small view tree; the device taps its items and buttons.
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	/// <summary>
	/// Show and Dismiss only add this dialog to, or remove it from, ActivityStack.sDialogs,
	/// together with the activity it belongs to. Builder.Create puts the title, message, list,
	/// custom view and buttons in one LinearLayout root, in that order. Tapping a list row, or a
	/// button that keeps its default click, runs the handler and then dismisses the dialog.
	/// </summary>
	public class Dialog : Java.Lang.Object
	{
		internal readonly Context mContext;
		internal readonly LinearLayout mRoot = new LinearLayout();
		internal Activity mOwner;
		internal bool mCancelable = true;

		public Dialog(Context context)
		{
			mContext = context;
			mRoot.mContext = context;
		}

		public void Show()
		{
			if (!ActivityStack.sDialogs.Contains(this))
			{
				// A context that is not an activity borrows the top activity here, whereas Android
				// refuses to show a dialog whose context has no window token.
				mOwner = mContext as Activity ?? ActivityStack.Top;
				ActivityStack.sDialogs.Add(this);
			}
		}

		public void Dismiss()
		{
			ActivityStack.sDialogs.Remove(this);
		}

		public View FindViewById(int id)
		{
			return mRoot.Find(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)mRoot.Find(id);
		}

		internal TextView AddText(string text)
		{
			var view = new TextView(mContext) { Text = text };
			mRoot.AddView(view);
			return view;
		}
	}

	public class AlertDialog : Dialog
	{
		private readonly Dictionary<int, Button> mButtons = new Dictionary<int, Button>();
		internal ListView mItems;

		internal AlertDialog(Context context) : base(context)
		{
		}

		/// -1 positive, -2 negative.
		public Button GetButton(int whichButton)
		{
			return mButtons.TryGetValue(whichButton, out Button button) ? button : null;
		}

		/// Unless the app sets its own Click handler, a tap calls the listener and dismisses.
		internal void AddButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
		{
			var button = new Button { Text = text };
			button.mDefaultClick = () =>
			{
				handler?.Invoke(this, new DialogClickEventArgs(which));
				Dismiss();
			};
			mButtons[which] = button;
			mRoot.AddView(button);
		}

		public class Builder : Java.Lang.Object
		{
			private readonly Context mContext;
			private readonly List<Tuple<int, string, EventHandler<DialogClickEventArgs>>> mButtons = new List<Tuple<int, string, EventHandler<DialogClickEventArgs>>>();
			private string mTitle;
			private string mMessage;
			private View mView;
			private string[] mItems;
			private EventHandler<DialogClickEventArgs> mItemsHandler;
			private bool mCancelable = true;

			public Builder(Context context)
			{
				mContext = context;
			}

			public Builder SetTitle(string title) { mTitle = title; return this; }
			public Builder SetMessage(string message) { mMessage = message; return this; }
			public Builder SetCancelable(bool cancelable) { mCancelable = cancelable; return this; }
			public Builder SetView(View view) { mView = view; return this; }

			public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
			{
				mItems = items;
				mItemsHandler = handler;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				mButtons.Add(Tuple.Create(-1, text, handler));
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				mButtons.Add(Tuple.Create(-2, text, handler));
				return this;
			}

			public AlertDialog Create()
			{
				var dialog = new AlertDialog(mContext) { mCancelable = mCancelable };
				foreach (string text in new[] { mTitle, mMessage })
				{
					if (!string.IsNullOrEmpty(text))
					{
						dialog.AddText(text);
					}
				}
				if (mItems != null)
				{
					dialog.mItems = new ListView { Adapter = new ArrayAdapter<string>(mContext, Android.Resource.Layout.SimpleListItem1, mItems) };
					dialog.mItems.ItemClick += (sender, e) =>
					{
						mItemsHandler?.Invoke(dialog, new DialogClickEventArgs(e.Position));
						dialog.Dismiss();
					};
					dialog.mRoot.AddView(dialog.mItems);
				}
				if (mView != null)
				{
					dialog.mRoot.AddView(mView);
				}
				mButtons.ForEach(b => dialog.AddButton(b.Item1, b.Item2, b.Item3));
				return dialog;
			}
		}
	}

	/// Shows its date; the device sets another and taps OK (-1) or Cancel (-2).
	public class DatePickerDialog : AlertDialog
	{
		private readonly TextView mDateView;
		internal DateTime mDate;

		public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
		{
			mDateView = AddText("");
			SetDate(new DateTime(year, monthOfYear + 1, dayOfMonth));
			AddButton(-1, "OK", (sender, e) => callBack?.Invoke(this, new DateSetEventArgs(mDate)));
			AddButton(-2, "Cancel", null);
		}

		internal void SetDate(DateTime date)
		{
			mDate = date;
			mDateView.Text = date.ToString("yyyy-MM-dd");
		}

		public class DateSetEventArgs : EventArgs
		{
			internal DateSetEventArgs(DateTime date)
			{
				Date = date;
			}

			public DateTime Date { get; }
		}
	}
}
