/*
 * Keeps one process-wide user profile, created on first access by loading user.json from the
 * personal folder or by falling back to defaults, and written back there as JSON. Body
 * measurements are stored in metric and converted on the fly to the chosen unit system for
 * display, with estimates of body fat, resting rate and fitness level derived from them. Server
 * profile and program objects are copied in and out of the profile. The profile also tracks the
 * active workout and the per-exercise progression, regression, reps and time data used while
 * training. Members marked JsonIgnore, including the program workouts and the progression maps,
 * are left out of user.json.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using fitness_core.Datacontracts;
using System.IO;
using Newtonsoft.Json;

namespace fitness_core
{
	public class User
	{
		/// <summary>
		/// The shared instance stays null until SharedUser or Load fills it, and LoggedOut replaces
		/// it.
		/// </summary>
		private static User sUser = null;

		/// <summary>
		/// A set, so equipment reported more than once is kept once; as a public field it is still
		/// written to user.json.
		/// </summary>
		public HashSet<EquipmentType> EquipmentOwned;

		/// <summary>
		/// Rep overrides keyed first by workout section and then by exercise name, so one exercise
		/// can hold different counts in different sections.
		/// </summary>
		[JsonIgnore]
		private Dictionary<WorkoutSectionType, Dictionary<string, int>> SectionExerciseReps;

		[JsonIgnore]
		private Dictionary<WorkoutSectionType, Dictionary<string, int>> SectionExerciseTime;

		/// <summary>
		/// Defaults are entered in English units and stored in metric, for example 160 lb, 72 in
		/// and a 34 in waist, with the age at 30 years.
		/// </summary>
		private User ()
		{
			// Three beat counts for each of three fitness levels, indexed by difficulty in
			// GetTotalBeatsFromDifficulty; FitnessLevel.None has no row.
			mBeatRanges = new Dictionary<FitnessLevel, List<int>>();
			mBeatRanges.Add(FitnessLevel.Athletic, new List<int>(){ 50, 42, 25 });
			mBeatRanges.Add(FitnessLevel.Average, new List<int>(){ 45, 35, 25 });
			mBeatRanges.Add(FitnessLevel.Fat, new List<int>() { 90, 70, 60 });
			UserName = string.Empty;
			UUID = string.Empty;
			AuthToken = string.Empty;
			FacebookId = string.Empty;
			UnitType = UnitType.English;
			Birthdate = DateTime.Today.AddYears(-30).AddHours(-DateTime.Today.Hour);
			AudioVolume = 1.0f;
			IsAudioMuted = false;
			NeedsProgramUpdate = false;
			WeightInKG = Units.PoundsToKG(160.0f);
			HeightInCM = Units.InchesToCM(72.0f);
			WaistInCM = Units.InchesToCM(34.0f);
			NutritionWeekNum = 1;
			LastAppOpenTime = DateTime.Now;
			Program = FitnessProgram.None;
			EquipmentOwned = new HashSet<EquipmentType>();
			CompletedFitTest = false;
			FitTest = null;
			ProgramId = 0;
			WorkoutStreak = 0;
			NextWorkoutNumber = 1;
			NextWorkoutDisplayNumber = 0;
			// -1 means no position in the current workout yet; StartWorkout and
			// ResetCurrentWorkout set the same value.
			IndexInCurrentWorkout = -1;
			MinimumRest = 10;
			MinimumWarmupRest = 5;
			CurrentWorkouts = new List<WorkoutObj>();
			RegressionMap = new Dictionary <string, ExerciseObj>();
			ExerciseWorkoutWeights = new Dictionary<string, int>();
			SectionExerciseReps = new Dictionary<WorkoutSectionType, Dictionary<string, int>>();
			SectionExerciseTime = new Dictionary<WorkoutSectionType, Dictionary<string, int>>();
			Level = FitnessLevel.None;
			WaterConsumed = new List<WaterEntry>();
		}

		public static User SharedUser 
		{
			get 
			{ 
				if(sUser == null)
				{
					// Load can return true and still leave sUser null, for example when the file
					// holds a JSON null, so both cases fall back to a fresh default profile.
					if (!Load () || sUser == null) {
						sUser = new User ();
					}
				}
				return sUser; 
			}
		}

		/// <summary>
		/// Returns false only when user.json does not exist; read or parse errors are not caught
		/// here and reach the caller.
		/// </summary>
		public static bool Load () 
		{			
			var filename = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/user.json";
			if(!File.Exists(filename))
			{
				return false;
			}
			using(var sr = new StreamReader(filename))
			{
				using(JsonReader reader = new JsonTextReader(sr))
				{
					var serializer = new JsonSerializer();
					sUser = serializer.Deserialize<User>(reader);
				}
			}
			return true;
		}

		/// <summary>
		/// Writes the static shared instance, not the object it is called through, and replaces the
		/// whole file each time.
		/// </summary>
		public static void Save()
		{
			var filename = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/user.json";
			using(var sw = new StreamWriter(filename))
			{
				using (JsonWriter writer = new JsonTextWriter(sw))
				{
					var serializer = new JsonSerializer();
					serializer.Serialize(writer, sUser);
				}
			}
		}

		// Nutrition
		public int NutritionWeekNum { get; set; }

		// Meta-Stats
		public string UserName { get; set; }

		public string FacebookId { get; set; }

		public int ProgramId { get; set; }

		public string Email { get; set; }

		public string AuthToken { get; set; }

		public List<List<bool>> GroceryChecklist{ get; set; }

		public List<WaterEntry> WaterConsumed{ get; set; }


		/// <summary>
		/// Starts the day's water log with five entries in a fixed meal and snack order.
		/// </summary>
		public void ResetWater()
		{
			WaterConsumed = new List<WaterEntry> ();
			WaterConsumed.Add (new WaterEntry ("water_breakfast"));
			WaterConsumed.Add (new WaterEntry ("water_snack_1"));
			WaterConsumed.Add (new WaterEntry ("water_lunch"));
			WaterConsumed.Add (new WaterEntry ("water_snack_2"));
			WaterConsumed.Add (new WaterEntry ("water_dinner"));
		}

		public DateTime LastAppOpenTime{ get; set; }

		/// <summary>
		/// Compares calendar dates only, so the reset runs at most once per new day;
		/// LastAppOpenTime changes only when the day has changed. A WaterTabViewModel must be
		/// registered in ServiceContainer.
		/// </summary>
		public void OnAppResumed()
		{
			//if time has passed the day
			if(LastAppOpenTime.Date.CompareTo(DateTime.Now.Date) != 0)
			{
				LastAppOpenTime = DateTime.Now;

				WaterTabViewModel waterVm = ServiceContainer.Resolve<WaterTabViewModel>();
				waterVm.Reset();
			}
		}
		public UnitType UnitType { get; set; }


		public float AudioVolume { get; set; }


		public bool IsAudioMuted { get; set; }

		[JsonIgnore]
		public string WeightSuffix { get { return (UseMetric) ? "KG" : "Lbs."; } }

		[JsonIgnore]
		public string LengthSuffix { get { return (UseMetric) ? "CM" : "Inches"; } }

		[JsonIgnore]
		public bool UseMetric { get { return UnitType == global::fitness_core.UnitType.Metric; } }


		[JsonIgnore]
		public bool IsLoggedIn { get { return (!String.IsNullOrEmpty (UUID) && !String.IsNullOrEmpty (AuthToken)); } }

		public SubscriptionStatus SubscriptionType { get; set; }


		[JsonIgnore]
		public bool IsSubscribed 
		{
			get 
			{ 
				// Trial counts as subscribed here, while IsPaidSubscriber accepts only Paid.
				return SubscriptionType == SubscriptionStatus.Paid || SubscriptionType == SubscriptionStatus.Trial; 
			}
		}

		[JsonIgnore]
		public bool IsPaidSubscriber 
		{
			get 
			{ 
				return SubscriptionType == SubscriptionStatus.Paid; 
			}
		}

		public DateTime SubscriptionStart { get; set; }

		public DateTime SubscriptionEnd { get; set; }

		public DateTime Birthdate { get; set; }

		public string UUID { get; set; }

		// Measurements and Stats
		public float HeightInCM { get; set; }

		public float WeightInKG { get; set; }

		public float WaistInCM { get; set; }

		[JsonIgnore]
		public int TotalWaterConsumed
		{
			get
			{ 
				// Reading the total seeds the five default entries when the list is null, so this
				// getter can change state.
				if (WaterConsumed == null) {
					ResetWater ();
				}
				int total = 0; 
				foreach (WaterEntry entry in WaterConsumed) {
					total += entry.Amount;
				}
				return total;
			}
		}

		[JsonIgnore]
		public int AgeInYears 
		{
			get 
			{
				var now = DateTime.Now;
				// Subtracts years only, so a birthday not yet reached this year still counts;
				// someone born in December of year Y is reported as 30 in January of Y+30.
				return now.Year - Birthdate.Year;
			}
		}

		[JsonIgnore]
		public float Height
		{
			get
			{
				// Centimetres are always stored; changing UnitType changes only how the value is
				// read and written, not the stored number.
				return UseMetric ? HeightInCM : Units.CMToInches(HeightInCM);
			}

			set
			{
				if(UseMetric)
				{
					HeightInCM = value; 
				}
				else
				{
					HeightInCM = Units.InchesToCM(value);
				}
			}
		}

		[JsonIgnore]
		public string HeightTextValue
		{
			get
			{
				return Math.Round(Height, 1).ToString();
			}
		}

		[JsonIgnore]
		public string HeightFeetTextValue
		{
			get
			{
				// Rounds to one decimal, truncates to an integer, then divides by 12 using integer
				// division: 70.5 becomes 70, which gives 5 feet.
				return ((int)Math.Round(Height, 1) / 12).ToString();
			}
		}

		[JsonIgnore]
		public string HeightInchesTextValue
		{
			get 
			{ 
				// The remainder after the whole feet is the inches. For
				// example, 70.5 gives feet 5 and 70.5 - 60 = 10.5.
				float wholeFeet = (float)Math.Floor (Height / 12f);
				return Math.Round (Height - (wholeFeet * 12), 1).ToString (); 
			}
		}

		[JsonIgnore]
		public string HeightDisplayValue
		{
			get
			{
				// In English units 72 in gives 6 feet from HeightFeetTextValue and 0 from
				// HeightInchesTextValue, which makes "6 feet, 0 Inches".
				return (UseMetric) ? HeightTextValue + " " + LengthSuffix : HeightFeetTextValue + " feet, " + HeightInchesTextValue + " Inches";
			}
		}

		[JsonIgnore]
		public float Waist
		{
			get
			{
				return UseMetric ? WaistInCM : Units.CMToInches(WaistInCM);
			}

			set
			{
				if(UseMetric)
				{
					WaistInCM = value; 
				}
				else
				{
					WaistInCM = Units.InchesToCM(value);
				}
			}
		}

		[JsonIgnore]
		public string WaistTextValue
		{
			get
			{
				return Math.Round (Waist, 1).ToString();
			}
		}

		[JsonIgnore]
		public string WaistDisplayValue
		{
			get
			{
				return WaistTextValue + " " + LengthSuffix;
			}
		}

		[JsonIgnore]
		public float Weight
		{
			get
			{
				return UseMetric ? WeightInKG : Units.KGToPounds(WeightInKG);
			}

			set
			{
				if(UseMetric)
				{
					WeightInKG = value; 
				}
				else
				{
					WeightInKG = Units.PoundsToKG(value);
				}
			}
		}

		[JsonIgnore]
		public string WeightTextValue
		{
			get
			{
				return Math.Round(Weight, 1).ToString();
			}
		}

		[JsonIgnore]
		public string WeightDisplayValue
		{
			get
			{
				return WeightTextValue + " " + WeightSuffix;
			}
		}

		public GenderType Gender { get; set; }

		public FitnessProgram Program { get; set; }

		public float BodyFat { get; set; }

		[JsonIgnore]
		public string BodyFatTextValue
		{
			get
			{
				// BodyFat is a percentage as stored; Math.Round uses banker's rounding by default,
				// so 22.5 shows as 22.
				return ((int)Math.Round(BodyFat)).ToString();
			}
		}

		[JsonIgnore]
		public string BodyFatDisplayValue
		{
			get
			{
				return BodyFatTextValue + "%";
			}
		}

		[JsonIgnore]
		public float EstimatedBodyFat
		{
			get 
			{ 
				switch (Gender) 
				{
				case GenderType.Male:
					// For the default male, waist 86.36 and weight 72.57: -98.42 + 141.10 - 13.12
					// = 29.56, which is divided by 160.0 and times 100 gives about 18.5; the
					// female constant gives about 32.0. Any other gender gives 0.
					return 100 * ((-98.42f + 1.6338583f * WaistInCM - .1807792f * WeightInKG) / (WeightInKG / .453592f));
				case GenderType.Female:
					return 100 * ((-76.76f + 1.6338583f * WaistInCM - .1807792f * WeightInKG) / (WeightInKG / .453592f));
				default:
					return 0.0f;
				}
			}
		}

		[JsonIgnore]
		public string EstimatedBodyFatTextValue
		{
			get
			{
				// Rounds to one decimal, then truncates, so 18.48 becomes 18.5 and then 18.
				return ((int)Math.Round (EstimatedBodyFat, 1)).ToString();
			}
		}

		[JsonIgnore]
		public string EstimatedBodyFatDisplayValue
		{
			get
			{

				return "Estimated " + EstimatedBodyFatTextValue + "%";
			}
		}

		public float RMR { get; set; }

		[JsonIgnore]
		public string RMRTextValue
		{
			get
			{
				return ((int)Math.Round(RMR)).ToString();
			}
		}

		[JsonIgnore]
		public string RMRDisplayValue
		{
			get
			{
				return RMRTextValue + " Cal.";
			}
		}

		[JsonIgnore]
		public float EstimatedRMR
		{
			get 
			{ 
				switch(Gender)
				{
				case GenderType.Male:
					// For the default male profile, 88.362 + 972.29 + 877.64 - 170.31 is about
					// 1767.98; EstimatedRMRTextValue truncates this to 1767.
					return 88.362f + (13.397f * WeightInKG) + (4.799f * HeightInCM) - (5.677f * AgeInYears);
				case GenderType.Female:
					return 447.593f + (9.247f * WeightInKG) + (3.098f * HeightInCM) - (4.33f * AgeInYears);
				default:
					return 0.0f;
				}
			}
		}

		[JsonIgnore]
		public string EstimatedRMRTextValue
		{
			get
			{
				return ((int)EstimatedRMR).ToString();
			}
		}

		[JsonIgnore]
		public string EstimatedRMRDisplayValue
		{
			get 
			{ 
				return "Estimated " + EstimatedRMRTextValue + " Cal.";
			}
		}

		public FitnessLevel Level { get; set; }

		[JsonIgnore]
		public bool CompletedInterview { get { return Program > FitnessProgram.None; } }

		// Program Data
		public int MinimumRest { get; set; }

		public int MinimumWarmupRest { get; set; }

		public bool CompletedFitTest { get; set; }

		public int WorkoutStreak { get; set; }

		public int NextWorkoutNumber { get; set; }

		public int NextWorkoutDisplayNumber { get; set; }

		public DateTime? LastWorkoutDate { get; set; }

		public DateTime? NextWorkoutDate { get; set; }

		public bool NeedsProgramUpdate { get; set; }

		[JsonIgnore]
		public FitnessLevel EstimatedFitnessLevel
		{
			get
			{
				// Uses the stored BodyFat, not EstimatedBodyFat; genders other than Female use the
				// male thresholds, so a male at 20 is Average and at 26 is Fat.
				var minFatBF = Gender == GenderType.Female ? 24 : 17;
				var maxFatBF = Gender == GenderType.Female ? 31 : 25;
				if(BodyFat <= minFatBF)
				{
					return FitnessLevel.Athletic;
				}
				else if(BodyFat <= maxFatBF)
				{
					return FitnessLevel.Average;
				}
				else
				{
					return FitnessLevel.Fat;
				}
			}
		}

		/// <summary>
		/// CurrentWorkouts must be assigned first because GetNextWorkout searches it. If no workout
		/// matches NextWorkoutNumber, the display number keeps its earlier value. Nothing is saved
		/// here.
		/// </summary>
		public void SetProgramObj(UserProgramObj program)
		{
			CurrentWorkouts = program.templateWorkouts;
			NextWorkoutDate = program.nextWorkoutDay;
			LastWorkoutDate = program.DateOfLastWorkout;
			WorkoutStreak = program.workoutStreak;
			NextWorkoutNumber = program.nextWorkoutNumber;
			if (GetNextWorkout () != null) {
				NextWorkoutDisplayNumber = GetNextWorkout ().workoutNumberDisplay;
			}
			ProgramId = program.ProgramId;
		}


		/// <summary>
		/// Puts -1 into NextWorkoutNumber, ProgramId and NextWorkoutDisplayNumber.
		/// ResetCurrentWorkout saves partway through, before the later fields are cleared, so those
		/// later changes reach user.json only at a later Save.
		/// </summary>
		public void ResetProgram()
		{
			CompletedFitTest = false;
			CurrentWorkouts.Clear();
			NextWorkoutNumber = -1;
			ResetCurrentWorkout();
			ProgramId = -1;
			Program = FitnessProgram.None;
			WorkoutStreak = 0;
			NextWorkoutDate = null;
			LastWorkoutDate = null;
			NextWorkoutDisplayNumber = -1;
			FitTest = null;
			ExerciseWorkoutWeights.Clear();
			RegressionMap.Clear();
			SectionExerciseReps.Clear ();
			SectionExerciseTime.Clear ();
		}


		/// <summary>
		/// Copies the server profile and then saves. Any gender string other than "Male" becomes
		/// Female.
		/// </summary>
		public void SetUserObj (UserObj user)
		{
			UUID = user.Id.ToString ();
			ProgramId = user.ProgramId;
			Birthdate = user.BirthDate;
			BodyFat = user.bodyFat;
			Email = user.email;
			Level = (FitnessLevel)user.fitnessLevel;
			Program = (FitnessProgram)user.characterClass;
			Gender = user.genderString == "Male" ? GenderType.Male : GenderType.Female;
			HeightInCM = user.height;
			WaistInCM = user.waistCircumferenceInCM;
			WeightInKG = user.weight;
			CompletedFitTest = user.HasTakenFitTest;
			SubscriptionStart = user.SubscriptionStartDate;
			SubscriptionEnd = user.SubscriptionEndDate;
			SubscriptionType = user.SubscriberStatus;
			// Equipment names are matched against the enum names; null entries are skipped and
			// unknown names ignored. The set is not cleared first, so equipment already owned
			// stays.
			foreach (EquipmentObj obj in user.equipmentOwned) {
				if (obj == null) {
					Console.WriteLine ("found null equipment");
					continue;
				}
				if (obj.equipmentName == equipmentNameEnum.pullupBar.ToString ()) {
					EquipmentOwned.Add (EquipmentType.PullupBar);
				} else if (obj.equipmentName == equipmentNameEnum.dumbbell.ToString ()) {
					EquipmentOwned.Add (EquipmentType.Dumbbells);
				} else if (obj.equipmentName == equipmentNameEnum.foamRoller.ToString ()) {
					EquipmentOwned.Add (EquipmentType.FoamRoller);
				}
			}
			Save ();
		}


		/// <summary>
		/// Builds the server profile from the local one; subscription fields and AuthToken are not
		/// copied.
		/// </summary>
		public UserObj GetUserObj() 
		{
			UserObj user = new UserObj ();
			// A UUID that is not numeric text, such as the empty default, leaves Id at its default
			// because the exception is swallowed.
			try {
				user.Id = Convert.ToInt32 (UUID);
			} catch {
				
			}
			user.BirthDate = Birthdate;
			user.bodyFat = BodyFat;
			user.characterClass = (int)Program;
			user.email = Email;
			user.facebookUserId = FacebookId;
			user.fitnessLevel = (int)Level;
			user.genderString = Gender == GenderType.Male ? "Male" : "Female";
			user.height = HeightInCM;
			user.userName = UserName;
			user.waistCircumferenceInCM = WaistInCM;
			user.weight = WeightInKG;
			user.HasTakenFitTest = CompletedFitTest;
			user.equipmentOwned = new List<EquipmentObj> ();
			foreach(EquipmentType equipType in this.EquipmentOwned) 
			{
				switch (equipType) {
				case EquipmentType.PullupBar:
					user.equipmentOwned.Add(new EquipmentObj(equipmentNameEnum.pullupBar.ToString()));
					break;
				case EquipmentType.Dumbbells:
					user.equipmentOwned.Add(new EquipmentObj(equipmentNameEnum.dumbbell.ToString()));
					break;
				case EquipmentType.FoamRoller:
					user.equipmentOwned.Add(new EquipmentObj(equipmentNameEnum.foamRoller.ToString()));
					break;
				}
			}
			return user;
		}


		//current program
		[JsonIgnore]
		public IList<WorkoutObj> CurrentWorkouts{ get; set; }

		/// <summary>
		/// Gets the next workout or null if the Program is Complete
		/// </summary>
		/// <returns>The next workout.</returns>
		public WorkoutObj GetNextWorkout()
		{
			// Returns the first workout whose number equals NextWorkoutNumber, or null when none
			// matches, as after ResetProgram sets -1.
			var nextWorkout = from workout in this.CurrentWorkouts
				where workout.workoutNumber == this.NextWorkoutNumber
				select workout;
			if(nextWorkout.Count() > 0)
			{
				return nextWorkout.FirstOrDefault();
			}
			return null;
		}


		//current workout
		public UserWorkoutObj CurrentWorkout{ get; set; }
		public int IndexInCurrentWorkout{get; set;}

		public void StartWorkout(WorkoutObj workout)
		{
			// Restarting the workout with the same name keeps the existing progress instead of
			// starting it afresh.
			if(CurrentWorkout != null && CurrentWorkout.workoutName == workout.workoutName)
			{
				return;
			}
			this.IndexInCurrentWorkout = -1;
			this.CurrentWorkout = new UserWorkoutObj ();
			CurrentWorkout.workoutName = workout.workoutName;
			CurrentWorkout.workoutStart = DateTime.Now;
			// UUID must be numeric text here; unlike GetUserObj this conversion has no catch.
			CurrentWorkout.UserId = Convert.ToInt32(this.UUID);
			CurrentWorkout.workoutNumber = workout.workoutNumber;
			CurrentWorkout.notes = "new client test!";
			CurrentWorkout.movements = new List<UserMovementObj> ();
			CurrentWorkout.workoutDisplayName = "Day " + workout.workoutNumberDisplay;
			foreach(MovementObj move in workout.movements)
			{	
				// Each template movement becomes a base user movement, in the template's order.
				// Nothing is saved until a movement completes.
				CurrentWorkout.movements.Add(move.GetBaseUserMovementObj());
			}
		}

		//progression calculation
		[JsonIgnore]
		public Dictionary<string, ExerciseObj> RegressionMap{ get; set; }

		[JsonIgnore]
		public Dictionary<string, int> ExerciseWorkoutWeights{ get; set; }

		/// <summary>
		/// Maps the failed exercise to its regression. Dictionary.Add throws if this exercise name
		/// already has an entry.
		/// </summary>
		public void FailedExercise(ExerciseObj exercise)
		{
			if(exercise.regression != null)
			{
				// Removing the regression's own entry breaks cycles: after BeatExercise(B) stores
				// B to A, FailedExercise(A) drops B and stores A to B, so
				// GetExerciseRegression("A") returns B instead of looping between A and B.
				if (RegressionMap.ContainsKey (exercise.regression.exerciseName)) {
					RegressionMap.Remove (exercise.regression.exerciseName);
				}

				RegressionMap.Add (exercise.exerciseName, exercise.regression);
			}
		}

		public void BeatExercise(ExerciseObj exercise)
		{
			if(exercise.progression != null)
			{
				if (RegressionMap.ContainsKey (exercise.progression.exerciseName)) {
					RegressionMap.Remove (exercise.progression.exerciseName);
				}

				RegressionMap.Add (exercise.exerciseName, exercise.progression);
			}
		}

		/// <summary>
		/// Follows the chain to its end, so with A to B and B to C, asking for A gives C; an
		/// unmapped name gives null.
		/// </summary>
		public ExerciseObj GetExerciseRegression(string exerciseName)
		{
			//get regression and check if it exists
			ExerciseObj regression = null;
			string current = exerciseName;
			while(RegressionMap != null && RegressionMap.ContainsKey(current))
			{
				regression = RegressionMap [current];
				current = regression.exerciseName;
			}

			return regression;
		}

		public int GetExerciseWeight(string exercise, float defaultWeight)
		{
			if(ExerciseWorkoutWeights.ContainsKey(exercise))
			{
				return ExerciseWorkoutWeights [exercise];
			}
			// The fallback is truncated, so 12.9 becomes 12.
			return (int)defaultWeight;
		}

		public void SetExerciseRepsForMovement(MovementObj movement, string exerciseName, int reps)
		{
			if (!SectionExerciseReps.ContainsKey (movement.workoutSection)) {
				SectionExerciseReps.Add (movement.workoutSection, new Dictionary<string, int> ());
			}
			if (!SectionExerciseReps [movement.workoutSection].ContainsKey (exerciseName)) {
				SectionExerciseReps [movement.workoutSection].Add (exerciseName, reps);
			} 
			SectionExerciseReps [movement.workoutSection] [exerciseName] = reps;
		}

		/// <summary>
		/// Ladder circuits always use the caller's default and ignore any stored count.
		/// </summary>
		public int GetExerciseRepsForMovement(MovementObj movement, string exerciseName, int defaultReps)
		{
			if(movement.circuitType == CircuitType.JacobsLadder || movement.circuitType == CircuitType.Ladder)
			{
				return defaultReps;
			}
			if(SectionExerciseReps.ContainsKey(movement.workoutSection) && SectionExerciseReps[movement.workoutSection].ContainsKey(exerciseName))
			{
				return SectionExerciseReps [movement.workoutSection] [exerciseName];			
			}
			return defaultReps;
		}


		public void SetExerciseTimeForMovement(MovementObj movement, string exerciseName, int time)
		{
			if (!SectionExerciseTime.ContainsKey (movement.workoutSection)) {
				SectionExerciseTime.Add (movement.workoutSection, new Dictionary<string, int> ());
			}
			if (!SectionExerciseTime [movement.workoutSection].ContainsKey (exerciseName)) {
				SectionExerciseTime [movement.workoutSection].Add (exerciseName, time);
			}
			SectionExerciseTime [movement.workoutSection][exerciseName] = time;
		}

		public int GetExerciseTimeForMovement(MovementObj movement, string exerciseName, int defaultTime)
		{
			if(movement.circuitType == CircuitType.JacobsLadder || movement.circuitType == CircuitType.Ladder)
			{
				return defaultTime;
			}
			if(SectionExerciseTime.ContainsKey(movement.workoutSection) && SectionExerciseTime[movement.workoutSection].ContainsKey(exerciseName))
			{
				return SectionExerciseTime [movement.workoutSection] [exerciseName];			
			}
			return defaultTime;
		}

		[JsonIgnore]
		private Dictionary<FitnessLevel, List<int>> mBeatRanges;

		/// <summary>
		/// Level must be Athletic, Average or Fat and difficulty must be 0 to 2, or the lookup
		/// throws; Average with difficulty 1 gives 35.
		/// </summary>
		public int GetTotalBeatsFromDifficulty(int difficulty)
		{
			return mBeatRanges[Level][difficulty];
		}

		/// <summary>
		/// positionInWorkout is one-based, so position 3 replaces the movement at index 2. Saving
		/// after each movement keeps progress in user.json, since CurrentWorkout is serialized.
		/// </summary>
		public void WorkoutMovementCompleted(UserMovementObj movement, int movementIndex)
		{
			if(movement.positionInWorkout < 0)
			{
				return;
			}
			this.CurrentWorkout.movements[movement.positionInWorkout - 1] = movement;

			Save ();
		}

		/// <summary>
		/// Clears the regression and weight maps but leaves the section reps and times and
		/// CurrentWorkout itself; ResetCurrentWorkout clears the workout.
		/// </summary>
		public void CompleteWorkout()
		{
			this.CurrentWorkout.workoutEnd = DateTime.Now;

			this.RegressionMap.Clear ();
			this.ExerciseWorkoutWeights.Clear ();

			Save ();
		}
		public UserMovementObj GetUserMovementByPosition(int position)
		{
			// Returns the first movement at that position, or null.
			IEnumerable<UserMovementObj> movements = from move in this.CurrentWorkout.movements
				where move.positionInWorkout == position
				select move;
			if(movements.Count() > 0)
			{
				
				return movements.FirstOrDefault();
			}
			return null;

		}
		public void ResetCurrentWorkout()
		{
			this.CurrentWorkout = null;
			this.IndexInCurrentWorkout = -1;
			Save();
		}
		[JsonIgnore]
		public WorkoutObj FitTest { get; set; }

		/// <summary>
		/// Sets the Facebook id and name without saving.
		/// </summary>
		public void LoggedInAsFacebookUser(string uid, string username)
		{
			FacebookId = uid;
			UserName = username;
		}

		public void SetFacebookUserInfo(FBUserObj fbUser)
		{
			Email = fbUser.Email;
			UserName = fbUser.UserName;
			Birthdate = fbUser.Birthday;
			Gender = fbUser.Gender;
		}

		/// <summary>
		/// Replaces the shared profile with defaults and overwrites user.json; references to the
		/// old User object still point to the old object.
		/// </summary>
		public static void LoggedOut()
		{
			User.sUser = new User ();
			User.Save ();
		}
	}
}
