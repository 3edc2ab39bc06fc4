/*
 * A workout data-entry screen that asks how the user feels after a movement, offering three
 * choices mapped to difficulty 0, 1 and 2. The movement index comes from the fragment's arguments,
 * and the movement and WorkoutController come from static lookups on WorkoutActivity. The matching
 * UserMovementObj is found by the movement's position in the workout. A choice or a skip fills
 * that user movement with the displayed exercise name, the active interval time and a beat total
 * derived from the difficulty, then hands it to the controller. The displayed exercise is the
 * user's regression if one exists, else the planned exercise.
 */
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using fitness_core;
using fitness_core.Datacontracts;

namespace fitness_android
{
    public class PulseEntryFragment : WorkoutFragment
    {
        private MovementObj mMovement = null;

        private WorkoutController mController;
        private UserMovementObj mUserMovement = null;

        public PulseEntryFragment()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The arguments must hold a MOVEMENT int; GetInt yields 0 if the key is absent.
            int moveIdx = Arguments.GetInt("MOVEMENT");

            this.mMovement = WorkoutActivity.GetMovement(moveIdx);

            this.mController = WorkoutActivity.GetController();

            User user = User.SharedUser;
            // Looked up by positionInWorkout, so the record written here is the user's entry for
            // this slot of the workout.
            this.mUserMovement = user.GetUserMovementByPosition(this.mMovement.positionInWorkout);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fitnesspulse_fragment, container, false);

           
                ExerciseObj regressedExercise = fitness_core.User.SharedUser.GetExerciseRegression(this.mMovement.exercise.exerciseName);

                ExerciseObj displayedExercise = (regressedExercise == null) ? this.mMovement.exercise : regressedExercise;

                TextView prompt = view.FindViewById(Resource.Id.tv_improvements_header) as TextView;
                prompt.Text = "How do you feel?";

            Button gaspBtn = view.FindViewById(Resource.Id.btn_workoutpulse_choice_1) as Button;
            gaspBtn.Text = Localization.Lookup("btn_gasping");
            gaspBtn.Focusable = true;
            // Button order sets the value: the first choice gives 0, the second 1, the third 2.
            gaspBtn.Click += (sender, e) =>
            {
                OnDifficultyButtonPressed(0, gaspBtn);
            };

                Button breathingHardBtn = view.FindViewById(Resource.Id.btn_workoutpulse_choice_2) as Button;
            breathingHardBtn.Text = Localization.Lookup("btn_breathing_hard");
            breathingHardBtn.Focusable = true;
            breathingHardBtn.Click += (sender, e) =>
            {
                OnDifficultyButtonPressed(1, breathingHardBtn);
            };

                Button littleWindedBtn = view.FindViewById(Resource.Id.btn_workoutpulse_choice_3) as Button;
			littleWindedBtn.Text = Localization.Lookup("btn_winded");
                littleWindedBtn.Focusable = true;
			littleWindedBtn.Click += (sender, e) =>
			{
				OnDifficultyButtonPressed(2, littleWindedBtn);
			};

            return view;
        }

        private void OnDifficultyButtonPressed(int difficulty, Button button)
        {
            // Stored first because the beat total below is derived from it.
            this.mUserMovement.difficulty = difficulty;

            ExerciseObj regressedExercise = fitness_core.User.SharedUser.GetExerciseRegression(this.mMovement.exercise.exerciseName);

            ExerciseObj displayedExercise = (regressedExercise == null) ? this.mMovement.exercise : regressedExercise;

            // Overwrites the recorded exercise name, so a user who has a regression is recorded
            // with the regressed exercise instead of the planned one.
            this.mUserMovement.exercise.exerciseName = displayedExercise.exerciseName;
            this.mUserMovement.intervalTimeInCentiseconds = this.mMovement.intervalActiveTimeInCentiseconds;
            this.mUserMovement.totalBeats = fitness_core.User.SharedUser.GetTotalBeatsFromDifficulty(this.mUserMovement.difficulty);

            this.mController.MovementDataEntered(this.mUserMovement);
        }

        public override WorkoutViewType GetViewType()
        {
            return WorkoutViewType.DataEntry;
        }

        public override void OnSkipped()
        {
            // A difficulty below 1 is filled in as if the third choice had been pressed, e.g. a
            // stored 0 becomes 2 with its beats recomputed, while 1 or 2 is passed on unchanged.
            if (this.mUserMovement.difficulty < 1)
            {
                ExerciseObj regressedExercise = fitness_core.User.SharedUser.GetExerciseRegression(this.mMovement.exercise.exerciseName);

                ExerciseObj displayedExercise = (regressedExercise == null) ? this.mMovement.exercise : regressedExercise;

                this.mUserMovement.exercise.exerciseName = displayedExercise.exerciseName;
                this.mUserMovement.intervalTimeInCentiseconds = this.mMovement.intervalActiveTimeInCentiseconds;
                this.mUserMovement.difficulty = 2;
                this.mUserMovement.totalBeats = fitness_core.User.SharedUser.GetTotalBeatsFromDifficulty(this.mUserMovement.difficulty);
            }

            // Called on every skip, so the controller receives the movement whether or not it was
            // changed above.
            this.mController.MovementDataEntered(this.mUserMovement);
        }
    }
}
