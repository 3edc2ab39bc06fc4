using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace fitness_android
{
	/// <summary>
	/// Selects how a settings row is displayed and edited.
	/// </summary>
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
	/// One settings row. Which handler and fields apply depends on Type. Items lists the choices
	/// for choice-based types.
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
}
