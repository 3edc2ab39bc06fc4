/*
 * Displays a titled list of achievements given as a list. It stores that list as JSON in the
 * arguments bundle, so an instance rebuilt through the parameterless constructor can restore it in
 * OnCreate. OnCreateView sets a localized section title and binds the adapter. The adapter's rows
 * show the exercise's localized name and its reps, seconds or Complete.
 */
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using fitness_core.Datacontracts;

namespace fitness_android
{
    /// <summary>
    /// Shows the achievements passed to the constructor, which keeps them in the arguments for a
    /// fragment the system recreates. Unlike AchievementsFragment, it fills its own list while the
    /// view is created.
    /// </summary>
    public class HomeAchievementsFragment : ListFragment
    {
        /// <summary>
        /// Set directly by the list constructor; after the system recreates the fragment it stays
        /// null until OnCreate restores it from the arguments.
        /// </summary>
        private List<AchievementObj> mAchievements;

        /// <summary>
        /// Used when the framework recreates the fragment; the data then comes only from Arguments.
        /// </summary>
        public HomeAchievementsFragment()
        {
        }

        public HomeAchievementsFragment(List<AchievementObj> achievements)
        {
            this.mAchievements = achievements;
            this.Arguments = new Bundle();
            // Stored under the ACHIEVEMENTS key; OnCreate reads the same key back.
            this.Arguments.PutString("ACHIEVEMENTS", Newtonsoft.Json.JsonConvert.SerializeObject(achievements));
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A list from the constructor takes precedence; deserializing only runs for an
            // instance without one that still has its arguments.
            if (this.mAchievements == null && this.Arguments != null)
            {
                this.mAchievements = Newtonsoft.Json.JsonConvert.DeserializeObject<List<AchievementObj>>(this.Arguments.GetString("ACHIEVEMENTS"));
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.homeachievements_fragment, container, false);
            TextView titleTV = view.FindViewById<TextView>(Resource.Id.tv_fittestSectionTitle);
            titleTV.Text = fitness_core.Localization.Lookup("achivements_section");
            // Runs before the view is returned, while the fragment is attached, so the adapter
            // gets a non-null hosting Activity.
            this.SetAchievements();
            
            return view;
        }

        public void SetAchievements()
        {
            // mAchievements must be set by the constructor or restored in OnCreate before this
            // runs, because the adapter reads its Count directly.
            this.ListAdapter = new AchievementsAdapter(this.mAchievements, Activity);
        }

        private class AchievementsAdapter : BaseAdapter<AchievementObj>
        {
            private List<AchievementObj> mAchievements;
            private Activity mContext;

            public AchievementsAdapter(List<AchievementObj> items, Activity context)
            {
                this.mAchievements = items;
                this.mContext = context;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override AchievementObj this[int position]
            {
                get
                {
                    return this.mAchievements[position];
                }
            }

            public override int Count
            {
                get
                {
                    return this.mAchievements.Count;
                }
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {

                View view = convertView;

                if (view == null)
                {
                    view = this.mContext.LayoutInflater.Inflate(Resource.Layout.homeachievements_listitem, null);
                }
                // Row values: reps first, then seconds (e.g. 4500 centiseconds gives "45 Sec."),
                // else Complete.
                view.FindViewById<TextView>(Resource.Id.achievement_title).Text = this.mAchievements[position].exerciseNameLocalized;

                if (this.mAchievements[position].reps > 0)
                {
                    view.FindViewById<TextView>(Resource.Id.achievement_value).Text = mAchievements[position].reps.ToString() + " Reps";
                }
                else if (this.mAchievements[position].timeInCentiseconds > 0)
                {
                    view.FindViewById<TextView>(Resource.Id.achievement_value).Text = (mAchievements[position].timeInCentiseconds / 100).ToString() + " Sec.";
                }
                else
                {
                    view.FindViewById<TextView>(Resource.Id.achievement_value).Text = "Complete";
                }
                return view;
            }
        }
    }
}
