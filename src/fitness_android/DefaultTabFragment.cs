using Android.OS;
using Android.Views;

namespace fitness_android
{
	/// <summary>
	/// Empty page for pager positions past the four tabs.
	/// </summary>
	public class DefaultTabFragment : Android.Support.V4.App.Fragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.DefaultTab, container, false);
		}
	}
}
