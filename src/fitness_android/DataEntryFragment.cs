/*
 * Shows a form for recording how one workout movement went: it suggests a weight and a rep count
 * or a duration, lets the user edit them, and reports the result with a difficulty rating.
 * OnCreate must run first, since it resolves the movement, the controller and the user's matching
 * movement record that every later step reads. UpdateLoad and UpdateReps copy the typed values
 * into that record, and then a difficulty button or OnSkipped hands the record to the workout
 * controller. Weight is shown in the user's units but stored in pounds, and durations are shown in
 * seconds but stored in centiseconds.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using fitness_core;
using fitness_core.Datacontracts;

namespace fitness_android
{
	public class DataEntryFragment : WorkoutFragment
	{
		/// <summary>
		/// The planned movement for this page, chosen by the MOVEMENT argument.
		/// </summary>
		MovementObj mMovement;
		WorkoutController mController;
		/// <summary>
		/// The user's record for the same workout position; entered values and the difficulty are
		/// written here and then passed to the controller.
		/// </summary>
		UserMovementObj mUserMovement;

		EditText mWeightEntry;
		EditText mRepsEntry;

		public DataEntryFragment ()
        {
        }

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			// The fragment must be created with a MOVEMENT int in its arguments, and the user
			// record is matched by the movement's position in the workout, not by exercise.
			int movementIndex = this.Arguments.GetInt ("MOVEMENT");
			mMovement = WorkoutActivity.GetMovement (movementIndex);
			mController = WorkoutActivity.GetController ();

			mUserMovement = User.SharedUser.GetUserMovementByPosition (mMovement.positionInWorkout);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)

        {
            // Use this to return your custom view for this Fragment
			View v = inflater.Inflate(Resource.Layout.fragment_data_entry, container, false);

			// If the user has a regression for this exercise, it replaces the planned exercise for
			// the title and for the rep and time suggestions.
			ExerciseObj regression = User.SharedUser.GetExerciseRegression (mMovement.exercise.exerciseName);
			ExerciseObj ex = regression == null ? mMovement.exercise : regression;

			Android.Widget.TextView title = v.FindViewById (Resource.Id.movementName) as Android.Widget.TextView;
			title.Text = "Enter data for " + ex.exerciseNameLocalized;

			Button easyBtn = v.FindViewById (Resource.Id.easyButton) as Button;
			easyBtn.Click += delegate(object sender, EventArgs e) {
				OnDifficultyButtonPressed ((int)UserMovementObj.DifficultyRating.EASY, easyBtn);
			};

			Button doneBtn = v.FindViewById (Resource.Id.doneButton) as Button;
			doneBtn.Focusable = true;
			// The done button records a MAYBE rating rather than easy or hard.
			doneBtn.Click += delegate(object sender, EventArgs e) {
				OnDifficultyButtonPressed ((int)UserMovementObj.DifficultyRating.MAYBE, doneBtn);
			};

			Button hardBtn = v.FindViewById (Resource.Id.hardButton) as Button;
			hardBtn.Click += delegate(object sender, EventArgs e) {
				OnDifficultyButtonPressed ((int)UserMovementObj.DifficultyRating.HARD, hardBtn);
			};

			int weightRecommendation = 0;
			// The stored load is in pounds, so in metric mode it is converted to kilograms before
			// a suggested weight is asked for.
			if (User.SharedUser.UseMetric) {
				weightRecommendation = User.SharedUser.GetExerciseWeight (mUserMovement.exercise.exerciseName, Units.PoundsToKG (mUserMovement.load));
			} else {
				weightRecommendation = User.SharedUser.GetExerciseWeight (mUserMovement.exercise.exerciseName, mUserMovement.load);
			}

			// A difficulty of zero or below means the movement has not been rated yet, and only
			// then is the suggestion rounded to a weight step in the chosen units.
			if (mUserMovement.difficulty <= 0) {
				if (User.SharedUser.UseMetric) {
					weightRecommendation = Units.RoundKgs (weightRecommendation);
				} else {
					weightRecommendation = Units.RoundLbs (weightRecommendation);
				}
			}
			int repsRecommendation = User.SharedUser.GetExerciseRepsForMovement (mMovement, ex.exerciseName, mUserMovement.reps);
			// The time comes in centiseconds, and integer division gives whole seconds, so 4550
			// becomes 45.
			int timeRecommendation = User.SharedUser.GetExerciseTimeForMovement (mMovement, ex.exerciseName, mUserMovement.intervalTimeInCentiseconds) / 100;

            v.FindViewById<TextView>(Resource.Id.lbsLabel).Text = User.SharedUser.UseMetric?Localization.Lookup("units_kg") : Localization.Lookup("units_pounds");

			v.FindViewById<TextView> (Resource.Id.weightLabel).Text = Localization.Lookup ("dumbbell");

			mWeightEntry = v.FindViewById<EditText> (Resource.Id.weightEntry);
			// A suggestion of zero or below shows the no-weight text instead of a number; left
			// unedited, that text fails to parse in UpdateLoad and the stored load is used
			// instead.
			mWeightEntry.Text = weightRecommendation <= 0 ? Localization.Lookup("no_weight") : weightRecommendation.ToString ();
			// Focusing a field clears it for fresh input; if it is left empty, UpdateLoad or
			// UpdateReps refills it from the stored value.
			mWeightEntry.FocusChange += delegate(object sender, View.FocusChangeEventArgs e) {
				if (e.HasFocus)
				{
					mWeightEntry.Text = string.Empty;
				}
			};
			mWeightEntry.EditorAction += delegate(object sender, TextView.EditorActionEventArgs e) {
				System.Console.WriteLine("Weight event: " + e.ActionId.ToString());
				if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
				{
					UpdateLoad();
					// The action is left unhandled, so the keyboard's normal Done behaviour still
					// runs after the load is read.
					e.Handled = false;
				}
			};

			TextView repsSecondsLabel = v.FindViewById<TextView> (Resource.Id.repsSecondsLabel);

			mRepsEntry = v.FindViewById<EditText> (Resource.Id.repsEntry);
			// The field asks for reps when either the user's record or the plan has a rep count,
			// and otherwise asks for seconds.
			if (mUserMovement.reps > 0 || mMovement.targetReps > 0) {
				repsSecondsLabel.Text = Localization.Lookup("rep_pl");
				mRepsEntry.Text = repsRecommendation.ToString ();
			} else {
				repsSecondsLabel.Text = Localization.Lookup("seconds");
				mRepsEntry.Text = timeRecommendation.ToString ();
			}
			mRepsEntry.FocusChange += delegate(object sender, View.FocusChangeEventArgs e) {
				if (e.HasFocus)
				{
					mRepsEntry.Text = string.Empty;
				}
			};
			mRepsEntry.EditorAction += delegate(object sender, TextView.EditorActionEventArgs e) {
				if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
				{
					UpdateReps();
					e.Handled = false;
				}
			};

			return v;
        }

		void OnDifficultyButtonPressed (int difficulty, Button button)
		{
			// Both fields are read into the record before the rating is set, so the controller
			// gets the values on screen even if Done was never pressed.
			this.UpdateReps ();
			this.UpdateLoad ();
			mUserMovement.difficulty = difficulty;
			mController.MovementDataEntered (mUserMovement);
		}

		void UpdateLoad ()
		{
			// An empty field is refilled with the stored load in display units before parsing.
			if (mWeightEntry.Text == string.Empty) {
				mWeightEntry.Text = (User.SharedUser.UseMetric ? Units.PoundsToKG (mUserMovement.load) : mUserMovement.load).ToString ();
			}
			float load = 0;
			try {
				load = (float)System.Convert.ToDouble (mWeightEntry.Text);
				// A metric entry is in kilograms; the load is stored in pounds.
				if (User.SharedUser.UseMetric) {
					load = Units.KGToPounds (load);
				}
			} catch (Exception ex) {
				// Text that does not parse falls back to the stored load, which is also put back
				// in the field.
				System.Console.WriteLine(ex.Message);
				load = mUserMovement.load;
				mWeightEntry.Text = load.ToString();
			}
			mUserMovement.load = load;
		}

		void UpdateReps ()
		{
			if (mRepsEntry.Text == string.Empty) {
				mRepsEntry.Text = mUserMovement.reps.ToString ();
			}
			int reps = 0;
			try {
				reps = System.Convert.ToInt32 (mRepsEntry.Text);
			} catch (Exception ex) {
				System.Console.WriteLine(ex.Message);
				reps = mUserMovement.reps;
				mRepsEntry.Text = reps.ToString();
			}

			// Seconds are stored in centiseconds; with neither target set the value is dropped.
			if (mMovement.targetReps > 0) {
				// When a movement has both a rep target and an interval time, only reps are
				// stored, so typing 12 gives reps 12.
				mUserMovement.reps = reps;
			} else if (mMovement.intervalActiveTimeInCentiseconds > 0) {
				// For example, 45 typed seconds are stored as 4500.
				mUserMovement.intervalTimeInCentiseconds = reps * 100;
			}
		}

		public override WorkoutViewType GetViewType ()
		{
			return WorkoutViewType.DataEntry;
		}

		public override void OnSkipped ()
		{
			// A movement skipped before any rating is recorded as HARD, with zero reps and zero
			// time, under the exercise shown (the regression if there is one); an already rated
			// movement is passed on unchanged.
			if (mUserMovement.difficulty < 1) {
				mRepsEntry.Text = "0";
				ExerciseObj regression = User.SharedUser.GetExerciseRegression(mMovement.exercise.exerciseName);
				ExerciseObj ex = regression == null ? mMovement.exercise : regression;
				mUserMovement.exercise.exerciseName = ex.exerciseName;
				mUserMovement.difficulty = (int)UserMovementObj.DifficultyRating.HARD;
				mUserMovement.reps = 0;
				mUserMovement.intervalTimeInCentiseconds = 0;
			}
			mController.MovementDataEntered (mUserMovement);
		}
	}
}
