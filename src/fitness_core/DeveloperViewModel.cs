/*
 * Stores developer settings and drives test actions. The write-only setters persist a custom URL,
 * the active server URL or a minimum rest, then revalidate and raise a change notice. GetExercises
 * loads exercises into the sorting Exercises setter. PassWorkout records every movement of a
 * workout as done to plan and posts it through SubmitWorkout, which offers a retry on failure.
 */
using System;
using System.Collections.Generic;
using fitness_core;
using fitness_core.Datacontracts;
using System.IO;
using System.Net.Http;

namespace fitness_core
{
    public class DeveloperViewModel : ViewModelBase
	{
        /// <summary>
        /// Resolved once in the constructor and used by every GetExercises call.
        /// </summary>
        IDeveloperService mDevService;

        public DeveloperViewModel()
        {
            mDevService = ServiceContainer.Resolve<IDeveloperService>();
        }

        #region properties
        public string CustomURL {
            // The value is saved to the global settings before Validate runs, so validation sees
            // the stored URL.
            set {
                GlobalSettings.SharedSettings.CustomURL = value;
                GlobalSettings.Save();
                Validate();
                OnPropertyChanged("CustomURL");
            }
        }
        public string ActiveServerURL {
            set {
                FitnessRestClient.ActiveServerURL = value;
                Validate();
                OnPropertyChanged("ActiveServerURL");
            }
        }
        public string MinimumRest {
            set {
                try {
                    // Text that Convert.ToInt32 rejects, such as "abc" or "", throws here, so
                    // nothing is saved or raised and only the message reaches the console; null
                    // converts to 0 and is saved.
                    int minRest = Convert.ToInt32(value);
                    User.SharedUser.MinimumRest = minRest;
                    User.Save();
                    Validate();
                    OnPropertyChanged("MinimumRest");
                }
                catch (Exception ex) {
                    Console.WriteLine(ex.Message);
                }
            }
        }
        private List<ExerciseObj> mExercises;
        public List<ExerciseObj> Exercises {
            get {
                return mExercises;
            }
            set {
                mExercises = value;
                // Sorts the assigned list in place, so the caller's list is reordered too.
                // Exercises with no video file come first and those with one come last, each group
                // ordered by name: A (video), C (none), B (none) becomes B, C, A.
                mExercises.Sort((ex1, ex2) => {
                    bool exHasVideo1 = File.Exists("videos/exercises/" + Util.GetAdjustedVideoFilename(ex1.exerciseName) + ".mp4");
                    bool exHasVideo2 = File.Exists("videos/exercises/" + Util.GetAdjustedVideoFilename(ex2.exerciseName) + ".mp4");
                    if(exHasVideo1 == exHasVideo2)
                    {
                        return ex1.exerciseName.CompareTo(ex2.exerciseName);
                    }
                    return (exHasVideo1) ? 1 : -1;
                });
                Validate();
                OnPropertyChanged("Exercises");
            }
        }
        #endregion

        #region public functions
        public void GetExercises()
        {
            SetBusy(true, "busy_getting_exercises");
            mDevService.GetAllExercises((exercises) => {
                // The busy state is cleared first in both callbacks, so a failure never leaves it
                // set.
                SetBusy(false,string.Empty);
                Exercises = exercises;
            }, (statusCode, errorMsg) => {
                SetBusy(false,string.Empty);
                MainViewModel mvm = ServiceContainer.Resolve<MainViewModel>();
                mvm.ShowNoticePopup("Error: " + errorMsg, "Failed to get videos.  Please try again later.", "OK :-(", () => {});
            });
        }

        public void PassWorkout(WorkoutObj workout)
        {
            SetBusy(true, "busy_submitting_workout");

            User user = User.SharedUser;

            // start the workout
            user.StartWorkout(workout);

            // submit basic data
            int i = 0;
            foreach(MovementObj movement in workout.movements)
            {
                // Each movement is logged as done to plan: target reps, load and interval,
                // difficulty 2, set 1, 180 beats and no distance; i passes 0, 1, 2 in list order.
                UserMovementObj userMovement = new UserMovementObj {
                    difficulty = 2,
                    distance = 0,
                    exercise = new UserExerciseObj {
                        exerciseName = movement.exercise.exerciseName
                    },
                    intervalTimeInCentiseconds = movement.intervalActiveTimeInCentiseconds,
                    load = movement.targetLoad,
                    positionInWorkout = movement.positionInWorkout,
                    reps = movement.targetReps,
                    setNumber = 1,
                    totalBeats = 180
                };
                user.WorkoutMovementCompleted(userMovement, i++);
            }

            // complete the workout
            user.CompleteWorkout();

            // submit the workout
            SubmitWorkout(user.CurrentWorkout);
        }
        #endregion

        private void SubmitWorkout(UserWorkoutObj workout)
        {
            IUserService svc = ServiceContainer.Resolve<IUserService>();
            MainViewModel mvm = ServiceContainer.Resolve<MainViewModel>();
            SetBusy(true,"busy_submitting_workout");
            svc.PostUserWorkout(workout,() => {
                SetBusy(false,string.Empty);
                User user = User.SharedUser;
                // A workout whose name matches the fit test marks the fit test done; any other
                // flags a program update. User.Save then stores the flag before navigating.
                if(user.FitTest != null && user.CurrentWorkout.workoutName == user.FitTest.workoutName)
                {
                    user.CompletedFitTest = true;
                }
                else
                {
                    User.SharedUser.NeedsProgramUpdate = true;
                }
                User.Save();
                mvm.ShowMainHub("home/achievements");
            },
            (statusCode,errorMsg) => {
                SetBusy(false,string.Empty);
                // Retry resubmits the same workout object and can repeat until the post succeeds.
                mvm.ShowCancellableAlertPopup("Error: " + errorMsg, "Failed to submit workout to server.  Please try again later.", "Retry", () => {
                    SubmitWorkout(workout);
                });
            });
        }
    }
}
