/*
 * Shows the rest screen that comes before a movement: the rest length, the next exercise with its
 * reps, time and load, and that exercise's tips, and it queues the exercise's audio cue when one
 * is stored on the device. OnCreate reads the movement index and rest seconds from the fragment
 * arguments. OnCreateView keeps the inflated view in mView. Each OnResume then refills that view
 * through UpdateMovement, so the screen is rebuilt whenever the fragment comes back to the
 * foreground.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using fitness_core;
using fitness_core.Datacontracts;

namespace fitness_android
{
    public class InformationalRestFragment : WorkoutFragment
	{
        private MovementObj mMovement;
        private int mSeconds;

        public InformationalRestFragment() : base()
		{
        }

        public override void OnCreate(Bundle savedInstanceState)
		{
            base.OnCreate(savedInstanceState);
			
            // Both argument keys must be set by whoever creates the fragment; a missing key reads
            // as 0, which selects the first movement or a zero-second rest.
            int movementIndex = this.Arguments.GetInt("NEXT_MOVEMENT");
            mMovement = WorkoutActivity.GetMovement(movementIndex);
            mSeconds = this.Arguments.GetInt("REST_SECONDS");
        }

		private View mView;
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			mView = inflater.Inflate(Resource.Layout.workout_info_rest, container, false);
            return mView;
        }

		public override void OnResume()
		{
			base.OnResume ();
			UpdateMovement ();
		}

		public override WorkoutViewType GetViewType()
		{
			return WorkoutViewType.Rest;
		}

        private void UpdateMovement()
		{
            // Fetch the exercise that is truly in play - could be regression of specific exercise
            ExerciseObj useExercise = User.SharedUser.GetExerciseRegression(mMovement.exercise.exerciseName);
            // A stored regression for this exercise replaces the planned one, so the name, tips
            // and audio below all describe the exercise the user will actually do.
            ExerciseObj exercise = useExercise == null ? mMovement.exercise : useExercise;

            TextView restTitle = mView.FindViewById<TextView>(Resource.Id.workout_rest_title);
            restTitle.Text = "Rest for " + mSeconds + " Seconds";            

            TextView restExerciseTitle = mView.FindViewById<TextView>(Resource.Id.workout_rest_exercise_title);
            restExerciseTitle.Text = exercise.exerciseNameLocalized;

			if (mMovement.targetReps > 0)
			{
				int reps = User.SharedUser.GetExerciseRepsForMovement (mMovement, exercise.exerciseName, mMovement.targetReps);
				// Any count of 1 or less takes the singular word, so 0 reps also reads as "rep".
				restExerciseTitle.Text += ", " + reps + " " + (reps <= 1 ? Localization.Lookup ("rep") : Localization.Lookup ("rep_pl"));
			}

			if (mMovement.intervalActiveTimeInCentiseconds > 0)
			{
				// The time is kept in centiseconds and integer division drops the remainder; for
				// example, 4550 becomes 45 seconds.
				int seconds = User.SharedUser.GetExerciseTimeForMovement (mMovement, exercise.exerciseName, mMovement.intervalActiveTimeInCentiseconds) / 100;
				restExerciseTitle.Text += ", " + seconds + " " + Localization.Lookup ("seconds_short");
			}
				
			if (mMovement.targetLoad > 0)
			{
				if (User.SharedUser.UseMetric)
				{
					// targetLoad is converted from pounds here, so it is held in pounds; the cast
					// drops the fraction before the kilogram value is rounded.
					restExerciseTitle.Text += " with " + Units.RoundKgs((int)Units.PoundsToKG(mMovement.targetLoad)) + " " + Localization.Lookup("units_kg");
				}
				else
				{
					restExerciseTitle.Text += " with " + Units.RoundLbs((int)mMovement.targetLoad) + " " + Localization.Lookup("units_pounds");
				}
			}

            // Resolve the medium text appearance attribute.
            Android.Util.TypedValue typedValue = new Android.Util.TypedValue();
            base.Activity.Theme.ResolveAttribute(Android.Resource.Attribute.TextAppearanceMedium, typedValue, true);

			LinearLayout tipTable = mView.FindViewById<LinearLayout> (Resource.Id.workout_rest_tip_table);
			// Clearing the table first stops a repeated OnResume from adding a second copy of
			// every tip.
			tipTable.RemoveAllViews ();
			foreach (var tip in exercise.exerciseTips)
			{
				View row = base.Activity.LayoutInflater.Inflate(Resource.Layout.info_power_cell, null);

				TextView body = row.FindViewById<TextView> (Resource.Id.info_power_body);
				body.Gravity = Android.Views.GravityFlags.Center;
				body.SetTextColor (Android.Graphics.Color.White);
				// Currently only a tip, not followed by motivation
				body.Text = tip;

				tipTable.AddView (row);
			}
            
            {
				string exerciseFile = Util.GetAdjustedVideoFilename(exercise.exerciseName);
				// The audio file is named after the exercise with its evaluation suffix removed,
				// so "Squat_Eval" and "Squat" share "Squat.ogg" in the storage directory.
				string expectedAudioFilepath = Util.GetStorageDir() + "/" + exerciseFile + ".ogg";
				if (System.IO.File.Exists(expectedAudioFilepath))
				{
					fitness_core.AudioPlayer.SharedPlayer.QueueSound(expectedAudioFilepath);
				}
            }
        }
    }
}
