// Stands in for the server's exercise library: builds fit tests and programs from catalogue.json,
// fitted to the user's equipment, body fat, level and past results.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using fitness_core.Datacontracts;
using Newtonsoft.Json;

namespace fitness_server
{
	public class CatalogueEntry
	{
		public string name, localized, family, regression, progression;
		public int level, reps, repCs;
		public bool timed, unilateral;
		public float bodyfatMax;
		public List<string> equipment = new List<string>();
		public List<string> tips = new List<string>();
	}

	public class Catalogue
	{
		private const int cWorkouts = 12;
		private static readonly string[] sStrengthFamilies = { "push", "squat", "pull", "core" };
		private readonly Dictionary<string, CatalogueEntry> mEntries;

		public Catalogue(string path)
		{
			mEntries = JsonConvert.DeserializeObject<List<CatalogueEntry>>(File.ReadAllText(path)).ToDictionary(e => e.name);
		}

		public List<ExerciseObj> All()
		{
			return mEntries.Values.Select(Plain).ToList();
		}

		public static string BaseName(string exerciseName)
		{
			return exerciseName.Replace("_Eval", "");
		}

		public string Localize(string exerciseName)
		{
			CatalogueEntry entry;
			return mEntries.TryGetValue(BaseName(exerciseName), out entry) ? entry.localized : exerciseName;
		}

		public WorkoutObj BuildFitTest(UserObj user)
		{
			var movements = new List<MovementObj> { Pulse() };
			foreach (string family in sStrengthFamilies.Concat(new[] { "cardio" }))
			{
				CatalogueEntry entry = Pick(family, user);
				if (entry != null)
				{
					// Evaluations are done for as many reps (or as long) as the user can; a rep test
					// carries the catalogue's reps as its target.
					ExerciseObj exercise = Plain(entry);
					exercise.exerciseName += "_Eval";
					exercise.exerciseNameLocalized += " Test";
					movements.Add(Movement(exercise, entry.timed ? 0 : entry.reps, entry.timed ? 12000 : 6000, family == "cardio" ? WorkoutSectionType.Conditioning : WorkoutSectionType.Strength, CircuitType.None, "Fit Test", 1));
				}
			}
			movements.Add(Pulse());
			return Workout(0, "Fit Test", movements);
		}

		public UserProgramObj BuildProgram(UserObj user, int programId, IEnumerable<UserWorkoutObj> history)
		{
			Dictionary<string, int[]> best = Best(history);
			var strength = sStrengthFamilies.Select(f => Pick(f, user)).Where(e => e != null).ToList();
			CatalogueEntry cardio = Pick("cardio", user);
			int rounds = user.fitnessLevel <= 0 ? 2 : 3;
			var workouts = new List<WorkoutObj>();
			for (int n = 1; n <= cWorkouts; n++)
			{
				var movements = new List<MovementObj>();
				foreach (CatalogueEntry entry in mEntries.Values.Where(e => e.family == "mobility" && Fits(e, user)))
				{
					movements.Add(Movement(Exercise(entry, user, 0), 0, entry.repCs, WorkoutSectionType.Mobility, CircuitType.None, "Warm-up", 0));
				}
				for (int round = 0; round < rounds; round++)
				{
					if (round > 0)
					{
						movements.Add(Movement(Plain(mEntries["Rest"]), 0, 6000, WorkoutSectionType.Strength, CircuitType.Regular, "Strength", 1));
					}
					foreach (CatalogueEntry entry in strength)
					{
						// Starts at two thirds of the best result so far and adds a little every third workout.
						int[] result;
						best.TryGetValue(entry.name, out result);
						if (entry.timed)
						{
							int time = Math.Max(entry.repCs, result == null ? 0 : result[1] * 2 / 3) + (n - 1) / 3 * 500;
							movements.Add(Movement(Exercise(entry, user, 0), 0, time, WorkoutSectionType.Strength, CircuitType.Regular, "Strength", 1));
						}
						else
						{
							int reps = Math.Max(entry.reps / 2, result == null ? entry.reps : result[0] * 2 / 3) + (n - 1) / 3;
							movements.Add(Movement(Exercise(entry, user, 0), reps, reps * entry.repCs, WorkoutSectionType.Strength, CircuitType.Regular, "Strength", 1));
						}
					}
				}
				for (int i = 0; cardio != null && i < 2 + n / 4; i++)
				{
					movements.Add(Movement(Exercise(cardio, user, 0), 0, cardio.repCs, user.fitnessLevel <= 0 ? WorkoutSectionType.FatLoss : WorkoutSectionType.Conditioning, CircuitType.Timed, "Conditioning", 2));
				}
				movements.Add(Pulse());
				workouts.Add(Workout(n, "Workout " + n, movements));
			}
			// The next day follows the program's days done since the latest fit test.
			return new UserProgramObj { ProgramId = programId, daysInProgram = 28, nextWorkoutNumber = history.Reverse().TakeWhile(w => w.workoutNumber != 0).Select(w => w.workoutNumber).Distinct().Count() + 1, nextWorkoutDay = DateTime.Today, templateWorkouts = workouts };
		}

		// Best reps and best time per exercise (fit test results count for their exercise), with the
		// index of the workout that set the latest best: {reps, centiseconds, workoutIndex}.
		public static Dictionary<string, int[]> Best(IEnumerable<UserWorkoutObj> workouts)
		{
			var best = new Dictionary<string, int[]>();
			int index = 0;
			foreach (UserWorkoutObj workout in workouts)
			{
				index++;
				foreach (UserMovementObj movement in workout.movements ?? new List<UserMovementObj>())
				{
					string name = BaseName(movement.exercise.exerciseName);
					if (name == "Rest" || name == "TakePulse")
					{
						continue;
					}
					int[] result;
					if (!best.TryGetValue(name, out result))
					{
						best[name] = result = new int[3];
					}
					if (movement.reps > result[0] || (movement.reps == 0 && movement.intervalTimeInCentiseconds > result[1]))
					{
						result[0] = Math.Max(result[0], movement.reps);
						result[1] = movement.reps == 0 ? movement.intervalTimeInCentiseconds : result[1];
						result[2] = index;
					}
				}
			}
			return best;
		}

		private bool Fits(CatalogueEntry entry, UserObj user)
		{
			return entry.equipment.All(q => user.equipmentOwned.Any(o => o != null && o.equipmentName == q))
				&& (entry.bodyfatMax == 0 || user.bodyFat < entry.bodyfatMax);
		}

		// The hardest exercise of the family up to the user's level, else the easiest one that fits.
		private CatalogueEntry Pick(string family, UserObj user)
		{
			var fits = mEntries.Values.Where(e => e.family == family && Fits(e, user)).OrderBy(e => e.level).ToList();
			return fits.LastOrDefault(e => e.level <= user.fitnessLevel) ?? fits.FirstOrDefault();
		}

		// Steps along a chain past the exercises the user cannot do.
		private CatalogueEntry Next(string name, bool down, UserObj user)
		{
			while (name != null && !Fits(mEntries[name], user))
			{
				name = down ? mEntries[name].regression : mEntries[name].progression;
			}
			return name == null ? null : mEntries[name];
		}

		// Chains run outwards from the movement's exercise; the step back is a plain copy, so the
		// JSON stays a tree.
		private ExerciseObj Exercise(CatalogueEntry entry, UserObj user, int direction)
		{
			ExerciseObj exercise = Plain(entry);
			CatalogueEntry down = Next(entry.regression, true, user);
			CatalogueEntry up = Next(entry.progression, false, user);
			exercise.regression = down == null ? null : direction <= 0 ? Exercise(down, user, -1) : Plain(down);
			exercise.progression = up == null ? null : direction >= 0 ? Exercise(up, user, 1) : Plain(up);
			return exercise;
		}

		private ExerciseObj Plain(CatalogueEntry entry)
		{
			return new ExerciseObj
			{
				exerciseName = entry.name,
				exerciseNameLocalized = entry.localized,
				exerciseType = entry.timed ? 1 : 0,
				equipmentRequired = entry.equipment.Select(q => new EquipmentObj(q)).ToList(),
				bodyfatMustBeLessThanThis = entry.bodyfatMax,
				exerciseTips = entry.tips,
				InitialReps = entry.reps,
				TimeToCompleteEasyRepInCentiseconds = entry.repCs,
				IsUnilateral = entry.unilateral
			};
		}

		private MovementObj Pulse()
		{
			return Movement(Plain(mEntries["TakePulse"]), 0, mEntries["TakePulse"].repCs, WorkoutSectionType.Conditioning, CircuitType.None, "Pulse", 3);
		}

		private static MovementObj Movement(ExerciseObj exercise, int reps, int centiseconds, WorkoutSectionType section, CircuitType type, string circuit, int circuitNumber)
		{
			return new MovementObj
			{
				exercise = exercise,
				targetReps = reps,
				targetSets = 1,
				intervalActiveTimeInCentiseconds = centiseconds,
				workoutSection = section,
				circuitType = type,
				circuitName = circuit,
				circuitNumber = circuitNumber
			};
		}

		private static WorkoutObj Workout(int number, string name, List<MovementObj> movements)
		{
			for (int i = 0; i < movements.Count; i++)
			{
				movements[i].positionInWorkout = i + 1;
			}
			return new WorkoutObj { workoutTemplateId = number, workoutNumber = number, workoutNumberDisplay = number, workoutName = name, movements = movements };
		}
	}
}
