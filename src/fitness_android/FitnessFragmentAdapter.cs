using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using DK.Ostebaronen.Droid.ViewPagerIndicator.Interfaces;
using Java.Lang;

namespace fitness_android
{
    // The normal case here would be to use FragmentPagerAdapter. FragmentStatePagerAdapter is useful because
    // it's clever by destroying the instances whenever it can. This is definitely an overkill for this normal case
    // with 4 tabs, and for the sake of this demonstration the only reason I elected to override FragmentStatePagerAdapter
    // was because I could.
    public class FitnessFragmentAdapter : FragmentStatePagerAdapter, IIconPageAdapter
    {
        static readonly string[] Content = new string[] { "Home", "Workout", "Food", "Goals" };
        static readonly int[] Icons = {
			Resource.Drawable.activity,
			Resource.Drawable.play,
			Resource.Drawable.food,
			Resource.Drawable.trophy
		};

        /// <summary>
        /// Starts at four, one page per title.
        /// </summary>
        private int mCount = FitnessFragmentAdapter.Content.Length;

        public FitnessFragmentAdapter(Android.Support.V4.App.FragmentManager fm)
            : base(fm)
        {
        }

        public override int Count
        {
            get
            {
                return this.mCount;
            }
        }

        /// <summary>
        /// Positions 0 to 3 are the four fixed tabs. Any higher position gets a DefaultTabFragment,
        /// which can only happen after SetCount raises the count above four.
        /// </summary>
        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0:
                    return new HomeFragment();
                case 1:
                    return new WorkoutOverviewFragment();
                case 2:
                    return new FoodHomeFragment();
                case 3:
                    return new GoalsFragment();
                default:
                    return new DefaultTabFragment();
            }
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            // The modulo reuses titles for positions past the four names, so position 5 shows
            // "Workout".
            return new Java.Lang.String(Content[position % Content.Length]);
        }

        /// <summary>
        /// Counts outside 1 to 10 are ignored without notice. A valid count tells the pager to
        /// rebuild its pages.
        /// </summary>
        public void SetCount(int count)
        {
            if (count > 0 && count <= 10)
            {
                this.mCount = count;
                this.NotifyDataSetChanged();
            }
        }

        // interface IIconPageAdapter of ViewPagerIndicator

        public int getCount()
        {
            return this.mCount;
        }

        public int GetIconResId(int index)
        {
            // This wraps the same way as the titles, so index 4 gets the first icon again.
            return Icons[index % Icons.Length];
        }
    }
}
