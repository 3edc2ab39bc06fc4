using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Views;
using Android.Widget;

namespace fitness_android
{
	/// <summary>
	/// A list of sections, each a header row followed by the rows of its own adapter.
	/// </summary>
	public class SeparatedListAdapter : BaseAdapter
	{
		private Context mContext;
		private List<string> mHeaders = new List<string>();
		private List<IAdapter> mSections = new List<IAdapter>();

		public SeparatedListAdapter(Context context)
		{
			mContext = context;
		}

		public void AddSection(string header, IAdapter adapter)
		{
			mHeaders.Add(header);
			mSections.Add(adapter);
		}

		public override int Count
		{
			get { return mSections.Sum(s => 1 + s.Count); }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		/// <summary>
		/// Views are not reused across sections, so each row is built by its own adapter.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			for (int i = 0; i < mSections.Count; i++)
			{
				if (position == 0)
				{
					View header = LayoutInflater.From(mContext).Inflate(Resource.Layout.ListHeader, null);
					header.FindViewById<TextView>(Resource.Id.titleText).Text = mHeaders[i];
					return header;
				}
				if (position <= mSections[i].Count)
				{
					return mSections[i].GetView(position - 1, null, parent);
				}
				position -= 1 + mSections[i].Count;
			}
			return null;
		}
	}
}
