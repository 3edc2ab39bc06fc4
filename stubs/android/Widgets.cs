// Stand-in for Android.Widget: text views, buttons, layouts, progress/seek bars and lists built from
// adapters, without drawing. The screen dump of stubs/android/Device.cs shows what they hold.
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
	public class TextView : View
	{
		private string mText = "";

		internal TextView()
		{
		}

		public TextView(Context context) : base(context)
		{
		}

		public event EventHandler<EditorActionEventArgs> EditorAction;

		public string Text
		{
			get { return mText; }
			set { mText = value ?? ""; }
		}

		public GravityFlags Gravity { get; set; }
		public InputTypes InputType { get; set; }
		public float TextSize { get; set; }

		public int GetOffsetForPosition(float x, float y)
		{
			// Always 0; Android returns the character offset under the point, or -1 before layout.
			return 0;
		}

		public void SetHeight(int pixels)
		{
			mFixedHeight = pixels;
		}

		public void SetWidth(int pixels)
		{
			mFixedWidth = pixels;
		}

		public void SetTextColor(Color color)
		{
		}

		public void SetTextSize(ComplexUnitType unit, float size)
		{
			// The unit is ignored; Android converts the size to pixels, so a Dip size of 14 reads
			// back as TextSize 42 at density 3, but here it stays 14.
			TextSize = size;
		}

		internal void RaiseEditorAction(ImeAction action)
		{
			EditorAction?.Invoke(this, new EditorActionEventArgs(action));
		}

		internal override string Describe()
		{
			bool password = (InputType & InputTypes.TextVariationPassword) != 0;
			return mText.Length == 0 ? "" : " \"" + (password ? new string('*', mText.Length) : mText) + "\"";
		}

		public class EditorActionEventArgs : EventArgs
		{
			internal EditorActionEventArgs(ImeAction actionId)
			{
				ActionId = actionId;
			}

			public ImeAction ActionId { get; }
			public bool Handled { get; set; }
		}
	}

	public class EditText : TextView
	{
		internal EditText()
		{
		}

		public EditText(Context context) : base(context)
		{
		}
	}

	public class Button : TextView
	{
	}

	public abstract class CompoundButton : Button
	{
		public bool Checked { get; set; }

		internal override string Describe()
		{
			return (Checked ? " [x]" : " [ ]") + base.Describe();
		}
	}

	public class CheckBox : CompoundButton
	{
	}

	public class RadioButton : CompoundButton
	{
	}

	public class ImageView : View
	{
		private Android.Net.Uri mImage;

		public void SetImageURI(Android.Net.Uri uri)
		{
			mImage = uri;
		}

		internal override string Describe()
		{
			return mImage == null ? "" : " image=" + mImage;
		}
	}

	public class ImageButton : ImageView
	{
	}

	public class LinearLayout : ViewGroup
	{
	}

	// Used by the app's layouts only; a tap on a radio button unchecks its siblings.
	public class RadioGroup : LinearLayout
	{
	}

	// Used by the app's layouts only.
	public class ScrollView : FrameLayout
	{
	}

	public class FrameLayout : ViewGroup
	{
		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}

			public GravityFlags Gravity { get; set; }
		}
	}

	public class ProgressBar : View
	{
		internal int mProgress;

		public int Progress
		{
			get { return mProgress; }
			set { SetProgress(value, false); }
		}

		internal virtual void SetProgress(int progress, bool fromUser)
		{
			// No clamp and no same-value check; Android's ProgressBar keeps progress within 0..Max
			// and ignores an unchanged value, so its SeekBar raises ProgressChanged only on a real
			// change.
			mProgress = progress;
		}
	}

	public class SeekBar : ProgressBar
	{
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		internal override void SetProgress(int progress, bool fromUser)
		{
			base.SetProgress(progress, fromUser);
			ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(progress, fromUser));
		}

		internal override string Describe()
		{
			return " " + mProgress + "/100";
		}

		public class ProgressChangedEventArgs : EventArgs
		{
			internal ProgressChangedEventArgs(int progress, bool fromUser)
			{
				Progress = progress;
				FromUser = fromUser;
			}

			public bool FromUser { get; }
			public int Progress { get; }
		}
	}

	public interface IAdapter
	{
		int Count { get; }
		View GetView(int position, View convertView, ViewGroup parent);
	}

	public interface IListAdapter : IAdapter
	{
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		internal event Action Changed;

		public abstract int Count { get; }
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public virtual Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public virtual bool AreAllItemsEnabled()
		{
			return true;
		}

		public virtual bool IsEnabled(int position)
		{
			return true;
		}

		public void NotifyDataSetChanged()
		{
			Changed?.Invoke();
		}
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
	}

	/// Rows are the given layout (a TextView) showing each item's ToString().
	public class ArrayAdapter<T> : BaseAdapter<T>
	{
		private readonly Context mContext;
		private readonly int mResource;
		private readonly T[] mObjects;

		public ArrayAdapter(Context context, int textViewResourceId, T[] objects)
		{
			mContext = context;
			mResource = textViewResourceId;
			mObjects = objects;
		}

		public override T this[int position] { get { return mObjects[position]; } }
		public override int Count { get { return mObjects.Length; } }

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = (TextView)(convertView ?? new LayoutInflater(mContext).Inflate(mResource, parent, false));
			view.Text = mObjects[position]?.ToString();
			return view;
		}
	}

	public abstract class AdapterView : ViewGroup
	{
		public event EventHandler<ItemClickEventArgs> ItemClick;

		internal void RaiseItemClick(int position)
		{
			ItemClick?.Invoke(this, new ItemClickEventArgs(position));
		}

		public class ItemClickEventArgs : EventArgs
		{
			internal ItemClickEventArgs(int position)
			{
				Position = position;
			}

			public int Position { get; }
		}
	}

	/// Its children are the header views, then one row per adapter position from GetView; the rows
	/// are built again when the adapter is set or changes and whenever the device looks at the screen.
	public class ListView : AdapterView
	{
		private readonly List<View> mHeaders = new List<View>();
		private IListAdapter mAdapter;

		public IListAdapter Adapter
		{
			get { return mAdapter; }
			set
			{
				if (mAdapter is BaseAdapter old)
				{
					old.Changed -= Refresh;
				}
				mAdapter = value;
				if (value is BaseAdapter adapter)
				{
					adapter.Changed += Refresh;
				}
				Refresh();
			}
		}

		public void AddHeaderView(View v)
		{
			mHeaders.Add(v);
			Refresh();
		}

		internal void Refresh()
		{
			RemoveAllViews();
			mHeaders.ForEach(AddView);
			for (int i = 0; mAdapter != null && i < mAdapter.Count; i++)
			{
				// Every position is built, always with a null convertView; Android's ListView
				// builds only the rows on screen and passes scrolled-off rows back for reuse.
				AddView(mAdapter.GetView(i, null, this));
			}
		}

		internal override IEnumerable<View> Shown
		{
			get
			{
				Refresh();
				return mChildren.ToList();
			}
		}
	}
}
