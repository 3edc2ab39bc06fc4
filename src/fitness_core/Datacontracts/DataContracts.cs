/*
 * Defines the JSON data contracts for accounts, users, programs, workouts, movements, exercises
 * and logged results, along with the workout logic built on them. WorkoutObj.GetAdjustedWorkout
 * returns a copy with generated rest movements between exercises, and it fills zero-length rests
 * from User.SharedUser's minimums. GetOverview groups movements by workout section into
 * WorkoutCircuitObj entries inside a WorkoutOverviewObj, and each circuit derives its repetition
 * counts, descriptions and durations from its own movements. Exercises link to other exercises
 * through regression and progression chains, which GetExerciseQueue and Localization walk to their
 * ends.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace  fitness_core.Datacontracts
{
    public class EquipmentObj
    {
        public EquipmentObj(string name)
        {
            equipmentName = name;
        }

        public string equipmentName { get; set; }
    }

    public class AccountObj
    {
        public AccountObj()
        {
        }

        public string Email { get; set; }
        public string Password { get; set; }
        public string FacebookID { get; set; }
        public string AccessToken { get; set; }
    }

	public class VersionObj
	{
		public VersionObj(){}

		public int ServiceVersion{ get; set; }
		public int AndroidVersion{ get; set; }
		public string UpdateURL{ get; set; }
		public string AndroidURL{ get; set; }
	}

    public class UserObj
    {
        public UserObj()
        {}

        public int Id { get; set; }

        public string userName { get; set; }
		public string email { get; set; }
		public string facebookUserId { get; set; }

        public int ProgramId { get; set; }

        public DateTime BirthDate { get; set; }

        public float weight { get; set; }

        public string genderString { get; set; }

        public float height { get; set; }

        public float waistCircumferenceInCM { get; set; }

        public float bodyFat { get; set; }

        public int characterClass { get; set; }

        public int fitnessLevel { get; set; }

        public bool HasTakenFitTest { get; set; }

        public bool IsPaidSubscriber { get; set; }

        /// <summary>
        /// Newtonsoft.Json calls ShouldSerialize plus a property name before writing that property.
        /// Returning false keeps SubscriberStatus out of serialized output, while it can still be
        /// read in.
        /// </summary>
        public bool ShouldSerializeSubscriberStatus()
        {
            return false;
        }

        public SubscriptionStatus SubscriberStatus { get; set; }

        public DateTime SubscriptionStartDate { get; set; }

        public DateTime SubscriptionEndDate { get; set; }

        public IList<EquipmentObj> equipmentOwned { get; set; }

    }

    public class ProgramObj
    {
        public ProgramObj()
        {
        }

        public int ProgramTemplateId { get; set; }

        public string ProgramName { get; set; }

        public string characterClass { get; set; }

        public IList<WorkoutObj> templateWorkouts { get; set; }
    }

    public class WorkoutObj
    {
		/// <summary>
		/// Not part of the JSON, so it is set in code and copied by hand in GetAdjustedWorkout and
		/// GetOverview.
		/// </summary>
		[JsonIgnore]
		public bool IsFitTest;

        public WorkoutObj()
        {
        }

        public int workoutTemplateId { get; set; }

        public int workoutNumber { get; set; }

        public string workoutName { get; set; }

        public int workoutNumberDisplay { get; set; }

        public IList<MovementObj> movements { get; set; }

		/// <summary>
		/// The copy shares the same MovementObj instances as this workout, so the zero-rest fill
		/// below also changes this workout's movements. A rest is inserted before a non-rest
		/// movement unless the movement before it was already a rest. For [A, B, Rest(0), C] the
		/// result is [Rest, A, Rest, B, Rest(filled), C].
		/// </summary>
		public WorkoutObj GetAdjustedWorkout()
		{
			WorkoutObj workout = new WorkoutObj ();
			workout.IsFitTest = this.IsFitTest;
			workout.workoutTemplateId = this.workoutTemplateId;
			workout.workoutNumber = this.workoutNumber;
			workout.workoutName = this.workoutName;
			workout.workoutNumberDisplay = this.workoutNumberDisplay;
			workout.movements = new List<MovementObj> ();

			MovementObj lastMovement = null;
			for (int i = 0; i < movements.Count; i++) 
			{
				if (lastMovement == null || !lastMovement.IsRest) 
				{
					// TakePulse gets no rest in front of it, but the movement after it still does,
					// because TakePulse is not a rest.
					if (!movements[i].IsRest && movements[i].exercise.exerciseName != "TakePulse") {
						workout.movements.Add (GetRestMovement (movements[i].circuitName, movements[i].circuitNumber, movements[i].IsWarmup));
						}
				}
				// A rest with no time set gets the user's minimum in seconds, times 100 to give
				// centiseconds, using the warmup minimum for Warmup and Mobility sections.
				if (movements [i].IsRest && movements [i].intervalActiveTimeInCentiseconds == 0) 
				{
                    if (movements[i].IsWarmup)
                    {
                        movements[i].intervalActiveTimeInCentiseconds = User.SharedUser.MinimumWarmupRest * 100;
                    }
                    else
                    {
                        movements[i].intervalActiveTimeInCentiseconds = User.SharedUser.MinimumRest * 100;
                    }
				}
				workout.movements.Add (movements [i]);
				lastMovement = movements[i];
			}
			return workout;
		}

		/// <summary>
		/// The name "Rest" is what makes IsRest true for the generated movement. Its time follows
		/// the same seconds-times-100 rule as the fill in GetAdjustedWorkout.
		/// </summary>
		MovementObj GetRestMovement(string circuitName, int circuitNumber, bool isWarmup)
		{
			return new MovementObj
			{
				circuitName = circuitName,
				circuitNumber = circuitNumber,
				exercise = new ExerciseObj
				{
					bodyfatMustBeLessThanThis = 0.0f,
					equipmentRequired = new List<EquipmentObj>(),
					exerciseName = "Rest",
					exerciseNameLocalized = "Rest",
					exerciseTips = new List<string>(),
					exerciseType = 0,
					progression = null,
					regression = null
				},
				intervalActiveTimeInCentiseconds = isWarmup ? User.SharedUser.MinimumWarmupRest * 100 : User.SharedUser.MinimumRest * 100,
				loadPercentOfOneRepMax = 0,
				movementTemplateId = 0,
				movementType = 0,
				positionInWorkout = -1,
				targetDistance = 0,
				targetLoad = 0.0f,
				targetReps = 0,
				targetRestBetweenSets = 0,
				targetSets = 1
			};
		}

		/// <summary>
		/// A new circuit starts only when a non-rest movement's section differs from the current
		/// one. Rests, when included, join whichever circuit is open. For sections Warmup, Warmup,
		/// GPP you get two circuits, and the second has StartMovement 2.
		/// </summary>
		public WorkoutOverviewObj GetOverview(bool includeRest= false)
		{
			WorkoutOverviewObj overview = new WorkoutOverviewObj
			{
				WorkoutName = workoutName,

			};
			overview.IsFitTest = IsFitTest;

			// The first circuit takes the section of the first non-rest movement, or GPP when
			// there are none.
			WorkoutSectionType curSection = WorkoutSectionType.GPP;
			foreach (var movement in movements) 
			{
				if (!movement.IsRest) 
				{
					curSection = movement.workoutSection;
					break;
				}
			}

			WorkoutSectionType workoutSection = curSection;
			int startTime = 0;
			int startMovement = 0;
			WorkoutCircuitObj curCircuit = new WorkoutCircuitObj () 
			{
				StartTime = startTime,
				WorkoutSection = curSection
			};
			overview.Circuits.Add (curCircuit);

			foreach (var movement in movements) 
			{
				if (movement.IsRest && !includeRest) {
					continue;
				}

				if (movement.workoutSection != workoutSection && !movement.IsRest) 
				{
					workoutSection = movement.workoutSection;

					// This test always passes, because one circuit is added before the loop.
					// StartMovement and StartTime add up the previous circuit's movement count and
					// its GetDuration value.
					if (overview.Circuits.Count > 0) 
					{
						startMovement += overview.Circuits [overview.Circuits.Count - 1].Movements.Count;
						startTime += overview.Circuits [overview.Circuits.Count - 1].GetDuration ();
					}

					curCircuit = new WorkoutCircuitObj () 
					{
						StartTime = startTime,
						StartMovement = startMovement,
						WorkoutSection = movement.workoutSection,
					};

					overview.Circuits.Add (curCircuit);
				}
				overview.Circuits [overview.Circuits.Count - 1].Movements.Add (movement);
			}

			return overview;
		}

		/// <summary>
		/// Each workout's own exercise is ranked by its movement position. Regressions and
		/// progressions are ranked 1000 + position + chain depth, so they sort after all main
		/// exercises. A name is queued only the first time it is seen, in whatever role that is.
		/// Movement 0 (A, with regression R) and movement 1 (B) give A:0, B:1, R:1001.
		/// </summary>
		public List<string> GetExerciseQueue ()
		{
			var exerciseHash = new HashSet<string>();
			var fileQueue = new List<Tuple<string,int>>();
			int index = 0;
			foreach(var movement in movements)
			{
				if(!exerciseHash.Contains(movement.exercise.exerciseName))
				{
					exerciseHash.Add(movement.exercise.exerciseName);
					fileQueue.Add(new Tuple<string, int>(Util.GetAdjustedVideoFilename(movement.exercise.exerciseName), index));
				}
				var regression = movement.exercise.regression;
				int i = 1;
				while(regression != null)
				{
					if(!exerciseHash.Contains(regression.exerciseName))
					{
						exerciseHash.Add(regression.exerciseName);
						fileQueue.Add(new Tuple<string, int>(Util.GetAdjustedVideoFilename(regression.exerciseName), 1000 + index + i));
					}
					regression = regression.regression;
					++i;
				}
				var progression = movement.exercise.progression;
				i = 1;
				while(progression != null)
				{
					if(!exerciseHash.Contains(progression.exerciseName))
					{
						exerciseHash.Add(progression.exerciseName);
						fileQueue.Add(new Tuple<string, int>(Util.GetAdjustedVideoFilename(progression.exerciseName), 1000 + index + i));
					}
					progression = progression.progression;
					++i;
				}
				++index;
			}

			// List.Sort is not stable, so names with equal ranks (such as 1002 from position 0
			// depth 2 and from position 1 depth 1) may come out in either order.
			fileQueue.Sort(delegate(Tuple<string, int> li1, Tuple<string, int> li2)
				{
					return li1.Item2.CompareTo(li2.Item2);
				}
			);

			List<string> rv = new List<string>();
			fileQueue.ForEach(delegate(Tuple<string, int> item)
				{
					rv.Add(item.Item1);
				}
			);
			return rv;
		}
    }

	public class WorkoutCircuitObj
	{
		public WorkoutCircuitObj()
		{
			Movements = new List<MovementObj>();
		}
		public WorkoutSectionType WorkoutSection{ get; set; }
		public List<MovementObj> Movements{ get; set; }
		public int StartTime{ get; set; }
		public int StartMovement{ get; set; }
		/// <summary>
		/// Rests are skipped, and the count is keyed by localized name. A, B, A, B, A gives 3.
		/// </summary>
		public int Repetitions
		{
			get{ 
				
				Dictionary<string,int> movementRepCount = new Dictionary<string, int>(); 
				int maxReps = 0;
				foreach (MovementObj item in Movements) 
				{
					if (item.IsRest) 
					{
						continue;
					}
					string movementToken = item.exercise.exerciseNameLocalized; 
					if (movementRepCount.ContainsKey (movementToken)) 
					{
						movementRepCount [movementToken] = movementRepCount [movementToken] + 1;
					} else 
					{
						movementRepCount.Add (movementToken, 1);
					}
					maxReps = Math.Max (maxReps, movementRepCount [movementToken]);
				}
				return maxReps;
			}
		}
		/// <summary>
		/// Counts by localized name, in order of first appearance. Rests are included here, unlike
		/// in Repetitions.
		/// </summary>
		public List<Tuple<string,int>> MovementNameCounts
		{
			get
			{ 
				List<string> order = new List<string> ();
				Dictionary<string,int> movementCounts = new Dictionary<string, int>(); 
				foreach (MovementObj item in Movements) 
				{
					string movementToken = item.exercise.exerciseNameLocalized; 
					if (!movementCounts.ContainsKey (movementToken)) 
					{
						movementCounts.Add (movementToken, 1);
						order.Add (item.exercise.exerciseNameLocalized);
					} else 
					{
						movementCounts [movementToken] = movementCounts [movementToken] + 1;
					}
				}
				List<Tuple<string, int>> retVal = new List<Tuple<string, int>>();
				foreach (string name in order) {
					retVal.Add (new Tuple<string, int> (name, movementCounts [name]));
				}
				return retVal;
			}
		}

		/// <summary>
		/// The result is 100 times the centisecond total, so a 30-second movement (3000) adds
		/// 300000. Compare TotalActiveTime, which returns whole seconds.
		/// </summary>
		public int GetDuration()
		{
			int sum = 0;
			foreach (var mvmt in Movements) 
			{
				sum += mvmt.intervalActiveTimeInCentiseconds * 100;
			}
			return sum;
		}

		/// <summary>
		/// Keyed on exerciseName, unlike the localized-name counts above, and rests are included.
		/// The first pass keeps each name's first and last targetReps. The second pass emits one
		/// description per name, in order of first appearance, built from that first movement.
		/// </summary>
		public List<string> MovementDescriptions 
		{
			get 
			{
				Dictionary<string, Tuple<int,int>> reps = new Dictionary<string, Tuple<int,int>> ();
				foreach (var mvmt in Movements) 
				{
					string movementName = mvmt.exercise.exerciseName;
					if (!reps.ContainsKey (movementName)) 
					{
						reps.Add (movementName, new Tuple<int, int> (mvmt.targetReps, mvmt.targetReps));
					} else {
						Tuple<int,int> firstLastReps = reps [movementName];
						reps [movementName] = new Tuple<int, int> (firstLastReps.Item1, mvmt.targetReps);
					}
				}

				var order = new HashSet<string> ();
				var retVal = new List<string> ();
				foreach (var mvmt in Movements) 
				{
					string movementName = mvmt.exercise.exerciseName;
					if (!order.Contains (movementName)) 
					{
						order.Add (movementName);
						string desc = string.Empty;
						Tuple<int,int> data = reps [movementName];
						// Reps of 10, 8 and 6 give first 10 and last 6, so the description reads
						// "Ladder from 10 to 6 Reps". Time and load still come from the first
						// movement.
						if (data.Item1 != data.Item2) {
							desc += mvmt.GetDescription (data.Item1, data.Item2);
						} else {
							desc += mvmt.GetDescription ();
						}
						retVal.Add (desc);
					}
				}
				return retVal;
			}
		}

		/// <summary>
		/// Integer division truncates, so 1550 centiseconds gives 15.
		/// </summary>
		public int TotalActiveTime
		{ 
			get 
			{ 
				int retVal = 0;
				foreach (var item in Movements) {
					retVal += item.intervalActiveTimeInCentiseconds;
				}
				return retVal /100;
			}
		}
	}

	public class WorkoutOverviewObj
	{
		public WorkoutOverviewObj()
		{
			Circuits = new List<WorkoutCircuitObj>();
		}

		public List<WorkoutCircuitObj> Circuits{ get; set; }
		public string WorkoutName{ get; set; }
		public bool IsFitTest{ get; set; }

		/// <summary>
		/// The index counts across all circuits' Movements lists joined in order. With circuits of
		/// 3 and 2 movements, index 3 returns the second circuit, and an index below 0 or of 5 or
		/// more returns null.
		/// </summary>
		public WorkoutCircuitObj GetCircuitForMovementIndex(int index)
		{
			int startingIndex = 0;
			foreach (var cur in Circuits) {
				if (startingIndex <= index && (startingIndex + cur.Movements.Count) > index) {
					return cur;
				}
				startingIndex += cur.Movements.Count;
			}

			return null;
		}
	}

    public class MovementObj
    {
        public MovementObj()
        {}

        public int movementTemplateId { get; set; }

        public int movementType { get; set; }

        public int positionInWorkout { get; set; }

        public int targetDistance { get; set; }

        public int targetReps { get; set; }

        public int targetRestBetweenSets { get; set; }

        public int targetSets { get; set; }

        public float targetLoad { get; set; }

        public float loadPercentOfOneRepMax { get; set; }

        public int intervalActiveTimeInCentiseconds { get; set; }

        public string circuitName { get; set; }

        public int circuitNumber { get; set; }

        public CircuitType circuitType { get; set; }

        public WorkoutSectionType workoutSection { get; set; }

        public ExerciseObj exercise { get; set; }
        /// <summary>
        /// True only for the exact name "Rest", which GetRestMovement uses.
        /// </summary>
        [JsonIgnore]
        public bool IsRest { get { return exercise.exerciseName == "Rest"; } }
        /// <summary>
        /// Decides which user minimum a rest gets in GetAdjustedWorkout and GetRestMovement.
        /// </summary>
        [JsonIgnore]
        public bool IsWarmup { get { return workoutSection == WorkoutSectionType.Warmup || workoutSection == WorkoutSectionType.Mobility; } }

		/// <summary>
		/// Seeds a logged result from this template movement as set 1. Difficulty -1 lies outside
		/// the 1 to 3 range of DifficultyRating, and totalBeats is preset only for TakePulse.
		/// </summary>
		public UserMovementObj GetBaseUserMovementObj()
		{
			return new UserMovementObj
			{
				difficulty = -1,
				distance = targetDistance,
				exercise = new UserExerciseObj
				{
					exerciseName = exercise.exerciseName
				},
				intervalTimeInCentiseconds = intervalActiveTimeInCentiseconds,
				load = targetLoad,
				positionInWorkout = positionInWorkout,
				reps = targetReps,
				setNumber = 1,
				totalBeats = exercise.exerciseName == "TakePulse" ? 80 : 0
			};
		}

        /// <summary>
        /// The ladder text is used only when repsEnd is nonzero and differs from repsStart;
        /// otherwise targetReps is shown if it is positive. Seconds are whole, from integer
        /// division. With targetReps 12, 3000 centiseconds and no load, the result is "12 Reps, 30
        /// Sec.".
        /// </summary>
        public string GetDescription(int repsStart=0, int repsEnd = 0) 
        {
            string description = string.Empty;
            bool hasReps = false;
            if (repsEnd != 0 && repsStart != repsEnd) {
                // The plural follows repsEnd, so 10 down to 1 reads "Ladder from 10 to 1 Rep".
                description = "Ladder from " + repsStart + " to " + repsEnd + (repsEnd > 1 ? " Reps" : " Rep");
                hasReps = true;
            } else if (targetReps > 0) {
                description = targetReps.ToString () + (targetReps > 1 ? " Reps" : " Rep");
                hasReps = true;
            }
            if (intervalActiveTimeInCentiseconds > 0) {
                if (hasReps) {
                    description +=", ";
                }
                description += (intervalActiveTimeInCentiseconds / 100).ToString () + " Sec.";
            }
            if (targetLoad > 0) {
                description += ", " + targetLoad.ToString () + " Lbs.";
            }
            return description;
        }

        /// <summary>
        /// Passes targetReps as both ends, so the ladder branch never applies here.
        /// </summary>
        public string GetDescription() {
            return GetDescription (targetReps, targetReps);
        }
    }

    public class ExerciseObj
    {
        public ExerciseObj()
        {}

        public int Id { get; protected set; }

        public string exerciseName { get; set; }

        public string exerciseNameLocalized { get; set; }

        public int exerciseType { get; set; }

        /// <summary>
        /// regression and progression each form a chain ending in null. GetExerciseQueue and
        /// Localization.UpdateExerciseLocalizations follow them one step at a time.
        /// </summary>
        public ExerciseObj regression { get; set; }

        public ExerciseObj progression { get; set; }

        public IList<EquipmentObj> equipmentRequired { get; set; }

        public float bodyfatMustBeLessThanThis { get; set; }

        public IList<string> exerciseTips { get; set; }


        public int InitialReps { get; set; }
        public int TimeToCompleteEasyRepInCentiseconds { get; set; }
        public bool IsUnilateral { get; set; }

    }

    public class UserExerciseObj
    {
        public UserExerciseObj()
        {}

        public string exerciseName { get; set; }

        public string exerciseNameLocalized { get; set; }
    }

    public class UserUserObj
    {
        public UserUserObj()
        {}

        public string userName { get; set; }
    }

    public class UserMovementObj
    {
        public UserMovementObj()
        {}

        /// <summary>
        /// difficulty is stored as an int, and GetBaseUserMovementObj starts it at -1, outside
        /// these values.
        /// </summary>
        public enum DifficultyRating { EASY = 1, MAYBE = 2, HARD = 3 }

        public int positionInWorkout { get; set; }

        public UserExerciseObj exercise { get; set; }

        public int setNumber { get; set; }

        public float load { get; set; }

        public int distance { get; set; }

        public int reps { get; set; }

        public int intervalTimeInCentiseconds { get; set; }

        public int difficulty { get; set; }

        public int totalBeats { get; set; }
    }

    public class UserWorkoutObj
    {
        public UserWorkoutObj()
        {}

        public int workoutNumber { get; set; }

        public string workoutName { get; set; }

        /// <summary>
        /// Not sent in the JSON, so it is set on the client.
        /// </summary>
        [JsonIgnore]
        public string workoutDisplayName { get; set; }

        public DateTime workoutStart { get; set; }

        public DateTime workoutEnd { get; set; }

        public string notes { get; set; }

        public virtual IList<UserMovementObj> movements { get; set; }

        public virtual int UserId { get; set; }
    }

	public class UserProgramObj
	{
		public UserProgramObj()
		{}

		public int ProgramId { get; set; }

		public int daysInProgram { get; set; }

		public int workoutStreak { get; set; }

		public int nextWorkoutNumber { get; set; }

		/// <summary>
		/// Nullable, so an absent date stays null instead of DateTime.MinValue.
		/// </summary>
		public DateTime? nextWorkoutDay { get; set; }

		public DateTime? DateOfLastWorkout { get; set; }

		public IList<WorkoutObj> templateWorkouts { get; set;}
	}
}
