/*
 * Backs a settings list with an array of SettingsItem structs and turns a click on a row into the
 * editor that its Type calls for. GetView inflates each row showing Title and Value, with a
 * checkbox only for Boolean and Radio rows. OnItemClick has the signature of
 * AdapterView.ItemClick; it looks up the clicked item by position and either hands the item's
 * handlers to a dialog or calls BoolSetHandler directly. Storing the result is left to those
 * handlers; the adapter's own code never writes Items after construction.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace fitness_android
{
	enum SettingsType
	{
		Text,
		DoubleText,
		Date,
		MultipleChoice,
		Boolean,
		Radio,
	}

	/// <summary>
	/// A struct, so `item` in the methods below is a copy. The fields used depend on Type:
	/// DefaultValue2 only for DoubleText, Items for MultipleChoice, DateSetHandler for Date,
	/// BoolSetHandler for Boolean and Radio.
	/// </summary>
	struct SettingsItem {
		public string Section;
		public string Title;
		public string Value;
		public bool BoolValue;
		public string Description;
		public string DefaultValue;
		public string DefaultValue2;
		public int ID;
		public SettingsType Type;
		public int ResourceId;
		public string[] Items;
		public EventHandler<Android.Content.DialogClickEventArgs> ClickHandler;
		public EventHandler<Android.App.DatePickerDialog.DateSetEventArgs> DateSetHandler;
		public EventHandler<bool> BoolSetHandler;
	}

	/// <summary>
	/// The rows of an interview page. A click opens the row's editor: a text, two-text, date or
	/// list dialog, or it sets a Boolean (toggled) or Radio (chosen) row through BoolSetHandler.
	/// </summary>
	class SettingsAdapter : BaseAdapter
	{
		private Android.App.Activity mContext;

		/// <summary>
		/// Read by position; Count follows its length.
		/// </summary>
		public SettingsItem[] Items;

		public SettingsAdapter(Android.App.Activity context, SettingsItem[] items)
		{
			mContext = context;
			Items = items;
		}

		public override int Count
		{
			get { return Items.Length; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			// Row data is read from Items by position instead.
			return null;
		}

		public override long GetItemId(int position)
		{
			// The row id is simply its position.
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			SettingsItem item = Items[position];
			View row = mContext.LayoutInflater.Inflate(Resource.Layout.SettingsListItem, null);
			row.FindViewById<TextView>(Resource.Id.settingsCellText).Text = item.Title;
			row.FindViewById<TextView>(Resource.Id.valueText).Text = item.Value;
			if (item.Type == SettingsType.Boolean || item.Type == SettingsType.Radio)
			{
				CheckBox check = row.FindViewById<CheckBox>(Resource.Id.checkBox1);
				check.Visibility = ViewStates.Visible;
				check.Checked = item.BoolValue;
			}
			return row;
		}

		public void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			SettingsItem item = Items[e.Position];
			switch (item.Type)
			{
			case SettingsType.Text:
			case SettingsType.DoubleText:
				var dialog = CustomDialogFactory.CreateTextDialog(item.Title, item.Description, item.DefaultValue, item.ClickHandler, mContext);
				// Show comes before the lookup of the second field, because a dialog's content
				// view exists only once it has been created.
				dialog.Show();
				if (item.Type == SettingsType.DoubleText)
				{
					EditText text2 = (EditText)dialog.FindViewById(Resource.Id.dialogText2);
					text2.Visibility = ViewStates.Visible;
					text2.Text = item.DefaultValue2;
				}
				break;
			case SettingsType.Date:
				// DefaultValue must be a date string that DateTime.Parse accepts, or this throws.
				DateTime date = DateTime.Parse(item.DefaultValue);
				// DatePickerDialog counts months from 0, so March (Month 3) is passed as 2.
				new Android.App.DatePickerDialog(mContext, item.DateSetHandler, date.Year, date.Month - 1, date.Day).Show();
				break;
			case SettingsType.MultipleChoice:
				CustomDialogFactory.CreateListDialog(item.Title, item.Items, item.ClickHandler, mContext).Show();
				break;
			case SettingsType.Boolean:
				// Passes the inverse of the current value: a checked row sends false. The checkbox
				// changes only if the handler updates Items and the list is redrawn.
				item.BoolSetHandler(this, !item.BoolValue);
				break;
			case SettingsType.Radio:
				// Always sends true, even for a row that is already checked; clearing the other
				// choices is left to the handler.
				item.BoolSetHandler(this, true);
				break;
			}
		}
	}
}
