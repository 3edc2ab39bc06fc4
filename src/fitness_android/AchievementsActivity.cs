/*
 * Shows a list of achievements in an activity, taking the list from the HomeTabViewModel resolved
 * from the ServiceContainer when the activity is created. A nested adapter turns each achievement
 * into a row with its localized exercise name and a value: reps if any, else seconds, else the
 * word Complete. While the activity is in the foreground it listens to the MainViewModel's
 * ShowingAlert event and shows each alert over itself.
 */
namespace fitness_android
{
	using Android.App;
	using Android.OS;
	using Android.Views;
	using Android.Widget;
	using fitness_core;
	using fitness_core.Datacontracts;
    using System.Collections.Generic;

    [Activity(Label = "Achievements")]
    public class AchievementsActivity : Activity
    {
        private MainViewModel mMainViewModel;
		
		public AchievementsActivity()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Held so OnPause unsubscribes from the same instance that OnResume subscribed to.
            this.mMainViewModel = ServiceContainer.Resolve<MainViewModel>();

            SetContentView(Resource.Layout.homeachievements_fragment);

            HomeTabViewModel homeTabVM = ServiceContainer.Resolve<HomeTabViewModel>();

            // Runs after SetContentView because SetAchievements looks up the list view in that
            // layout.
            this.SetAchievements(homeTabVM.Achievements);
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Paired with the subscription in OnResume, so alerts reach this activity only while
            // it is resumed and the handler is not added twice.
            this.mMainViewModel.ShowingAlert -= OnShowAlert;
        }

        protected override void OnResume()
        {
            base.OnResume();

            this.mMainViewModel.ShowingAlert += OnShowAlert;
        }

        private void OnShowAlert(object sender, AlertEventArgs e)
        {
            ActivityFactory.ShowAlert(this, e);
        }

        public void SetAchievements(List<AchievementObj> items)
        {
            ListView achievementsList = (ListView)this.FindViewById(Resource.Id.achievements_list);
            AchievementsAdapter adapter = new AchievementsAdapter(items, this);
            achievementsList.Adapter = adapter;
        }

        /// <summary>
        /// Keeps a reference to the given list, not a copy; each row's position also serves as its
        /// item id.
        /// </summary>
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

                // convertView is a recycled row when not null, so only new rows are inflated;
                // every field is rewritten below, so no old text remains.
                if (view == null)
                {
                    view = this.mContext.LayoutInflater.Inflate(Resource.Layout.homeachievements_listitem, null);
                }
                view.FindViewById<TextView>(Resource.Id.achievement_title).Text = this.mAchievements[position].exerciseNameLocalized;

                // Reps take precedence over time; e.g. reps 0 and timeInCentiseconds 1200 shows
                // "12 Sec.", and both at 0 shows "Complete".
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
