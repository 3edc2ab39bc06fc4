/*
 * Hosts the login flow in one container, swapping in the sign-in, email login, forgotten password
 * and email registration fragments, each pushed on the back stack. It uses two view models from
 * the ServiceContainer. Alerts from MainViewModel are shown while the activity is resumed and kept
 * so they can be dismissed when it is destroyed. A LogOut action seen while the activity is
 * started sends the user back to the login screen and clears both busy flags. Back presses are
 * ignored while the login model is busy or while only the first fragment is on the stack.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using fitness_core;

namespace fitness_android
{
    [Activity(Label = "FitnessLoginActivity")]
    public class FitnessLoginActivity : Activity
    {
        private LoginViewModel mViewModel;
        private MainViewModel mMainViewModel;
        /// <summary>
        /// Grows by one per alert and is only emptied in OnDestroy.
        /// </summary>
        private List<AlertDialog> mAlerts = new List<AlertDialog>();

        public FitnessLoginActivity()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.mViewModel = ServiceContainer.Resolve<LoginViewModel>();
            this.mMainViewModel = ServiceContainer.Resolve<MainViewModel>();

            this.SetContentView(Resource.Layout.fitness_login_activity);

            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.fitness_login_container, new LoginFragment());

            transaction.SetTransition(FragmentTransit.FragmentOpen);
            // The first fragment also goes on the back stack, which is why OnBackPressed needs
            // more than one entry before it pops.
            transaction.AddToBackStack(null);

            transaction.Commit();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            foreach (var alert in this.mAlerts)
            {
                alert.Dismiss();
            }
            this.mAlerts.Clear();
        }

        protected override void OnPause()
        {
            base.OnPause();

            this.mMainViewModel.ShowingAlert -= OnShowAlert;
        }

        protected override void OnResume()
        {
            base.OnResume();

            this.mMainViewModel.ShowingAlert += OnShowAlert;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Subscribed in OnStart and removed in OnStop, so these events are handled whenever
            // the activity is visible, even while paused.
            this.mViewModel.IsBusyChanged += OnIsBusyChanged;
            this.mMainViewModel.PerformedAction += this.OnPerformedAction;
        }

        protected override void OnStop()
        {
            base.OnStop();

            this.mViewModel.IsBusyChanged -= OnIsBusyChanged;
            this.mMainViewModel.PerformedAction -= this.OnPerformedAction;
        }

        private void OnPerformedAction(object sender, PerformedActionEventArgs e)
        {
            // Any other action name is ignored. Both busy flags are cleared after the login screen
            // is shown, so neither model stays marked busy.
            if (e.ActionName == "LogOut")
            {
                ActivityFactory.ShowLogin(this);
                this.mMainViewModel.SetBusy(false, string.Empty);
                this.mViewModel.SetBusy(false, string.Empty);
            }
        }

        private void OnIsBusyChanged(object sender, BusyChangedEventArgs e)
        {
        }

        private void OnShowAlert(object sender, AlertEventArgs e)
        {
            // Every alert is kept, so OnDestroy dismisses any that is still open.
            this.mAlerts.Add(ActivityFactory.ShowAlert(this, e));
        }

        /// <summary>
        /// Each of these three public methods replaces the current fragment and pushes the change,
        /// so Back returns to the previous screen.
        /// </summary>
        public void LoginWithEmail()
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.fitness_login_container, new LoginEmailFragment());

            transaction.SetTransition(FragmentTransit.FragmentOpen);
            transaction.AddToBackStack(null);

            transaction.Commit();
        }

        public void ForgotPassword()
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.fitness_login_container, new ForgotPasswordFragment());

            transaction.SetTransition(FragmentTransit.FragmentOpen);
            transaction.AddToBackStack(null);

            transaction.Commit();
        }

        public void RegisterWithEmail()
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.fitness_login_container, new RegisterEmailFragment());

            transaction.SetTransition(FragmentTransit.FragmentOpen);
            transaction.AddToBackStack(null);

            transaction.Commit();
        }

        public override void OnBackPressed()
        {
            // E.g. with only the first login fragment on the stack (count 1), Back does nothing
            // and the activity stays open; with two entries, the top one is popped.
            if (this.mViewModel.IsBusy == false && this.FragmentManager.BackStackEntryCount > 1)
            {
                base.OnBackPressed();
            }
        }
    }
}
