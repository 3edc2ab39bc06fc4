/*
 * A list fragment whose view shows a localized summary line and whose list is filled only when a
 * caller passes achievements to SetAchievements. The nested adapter builds each row from the
 * platform's two-line list item. The first line holds the exercise name looked up through
 * Localization; the second holds reps, seconds or Complete.
 */
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using fitness_core.Datacontracts;

namespace fitness_android
{
    public class AchievementsFragment : ListFragment
    {
        public AchievementsFragment()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment system adds the returned view to the
            // container itself.
            var view = inflater.Inflate(Resource.Layout.achievements_fragment, container, false);
            TextView summaryTV = view.FindViewById<TextView>(Resource.Id.tv_achievementSummary);
            summaryTV.Text = fitness_core.Localization.Lookup("trainer_fittest_summary");
            return view;
        }

        public void SetAchievements(List<AchievementObj> achievements)
        {
            // Uses the hosting Activity for row inflation, so this must be called while the
            // fragment is attached, when Activity is set.
            ListAdapter = new AchievementsAdapter(achievements, Activity);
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
                    // The built-in two-line layout supplies the Text1 and Text2 ids used below.
                    view = this.mContext.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem2, null);
                }
                // The name is translated here from exerciseName through Localization, rather than
                // read from exerciseNameLocalized as the other achievement adapters do.
                view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = fitness_core.Localization.Lookup(this.mAchievements[position].exerciseName);

                // Same order as elsewhere: reps first, then seconds (e.g. 3000 centiseconds shows
                // "30 Sec."), then Complete.
                if (this.mAchievements[position].reps > 0)
                {
                    view.FindViewById<TextView>(Android.Resource.Id.Text2).Text = mAchievements[position].reps.ToString() + " Reps";
                }
                else if (this.mAchievements[position].timeInCentiseconds > 0)
                {
                    view.FindViewById<TextView>(Android.Resource.Id.Text2).Text = (mAchievements[position].timeInCentiseconds / 100).ToString() + " Sec.";
                }
                else
                {
                    view.FindViewById<TextView>(Android.Resource.Id.Text2).Text = "Complete";
                }
                return view;
            }
        }
    }
}
