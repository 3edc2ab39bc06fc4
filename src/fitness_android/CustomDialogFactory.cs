using System;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using fitness_core;

namespace fitness_android
{
	/// <summary>
	/// Builds the settings dialogs; the caller shows them. A text dialog's OK handler gets the
	/// dialog as sender, with its text field under Text1ID.
	/// </summary>
	public static class CustomDialogFactory
	{
		public static readonly int Text1ID = Resource.Id.dialogText1;

		public static Dialog CreateListDialog(string title, string[] items, EventHandler<DialogClickEventArgs> onClick, Context context)
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(context);
			builder.SetTitle(title);
			builder.SetItems(items, onClick);
			return builder.Create();
		}

		public static Dialog CreateTextDialog(string title, string message, string initialText, EventHandler<DialogClickEventArgs> onOk, Context context)
		{
			View view = LayoutInflater.From(context).Inflate(Resource.Layout.DoubleEntryDialog, null);
			view.FindViewById<EditText>(Text1ID).Text = initialText;

			AlertDialog.Builder builder = new AlertDialog.Builder(context);
			builder.SetTitle(title);
			builder.SetMessage(message);
			builder.SetView(view);
			builder.SetPositiveButton(Localization.Lookup("ok"), onOk);
			builder.SetNegativeButton(Localization.Lookup("cancel"), (EventHandler<DialogClickEventArgs>)null);
			return builder.Create();
		}
	}
}
