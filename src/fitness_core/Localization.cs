/*
 * Loads tag-to-text pairs from an XML asset into a static map and answers lookups from it. It also
 * adds exercise names taken from workout data for any tags the file lacks. LoadLocalization must
 * run before Lookup or AddLocalization, since both read the map it creates.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using fitness_core.Datacontracts;

namespace  fitness_core
{
	public class Tag
	{
		public Tag(){}

		/// <summary>
		/// XmlSerializer reads the tag name from the element's name attribute and the text from its
		/// content.
		/// </summary>
		[XmlAttribute("name")]
		public string Name{ get; set; }
		[XmlText]
		public string Text{ get; set; }
	}

	public class LocalizationData
	{
		public LocalizationData(){}
		[XmlArray("Tags")]
		public Tag[] Tags{ get; set;}
	}

	public static class Localization
	{
        private static Dictionary<string, string> sLocalizationMap = null;

        /// <summary>
        /// Replaces any earlier map. Dictionary.Add throws if the file lists the same tag name
        /// twice.
        /// </summary>
        public static void LoadLocalization(string file)
        {
            sLocalizationMap = new Dictionary<string, string>();

            using (TextReader reader = Util.OpenAsset (file))
			{
				XmlSerializer serializer = new XmlSerializer ( typeof(LocalizationData));
				LocalizationData localizationData = (LocalizationData)(serializer.Deserialize(reader));
				foreach (var item in localizationData.Tags)
				{
					// The marker [br] in the file becomes a newline in the stored text.
					string rawString = item.Text.Replace("[br]", "\n");
					sLocalizationMap.Add(item.Name, rawString);
				}
			} 
        }

        /// <summary>
        /// A missing tag returns "TAG: " plus the tag, so gaps show up in the UI instead of
        /// throwing.
        /// </summary>
        public static string Lookup(string tag)
        {
			if (!sLocalizationMap.ContainsKey (tag))
            {
                return "TAG: " + tag;
            }
            else
            {
                return sLocalizationMap[tag];
            }
        }

        public static void UpdateExerciseLocalizations(WorkoutObj workout)
        {
			// This does nothing until LoadLocalization has run, so exercise names are only added
			// on top of a loaded file.
			if(sLocalizationMap == null)
			{
				return;
			}

			foreach(MovementObj movement in workout.movements)
            {
				ExerciseObj exercise = movement.exercise;
				AddLocalization (exercise.exerciseName, exercise.exerciseNameLocalized);

				// Walks each progression and regression chain to its end, so variants never shown
				// as a main movement are also covered.
				for (ExerciseObj thisExercise = exercise.progression; thisExercise != null; thisExercise = thisExercise.progression) 
				{
					AddLocalization (thisExercise.exerciseName, thisExercise.exerciseNameLocalized);
				}

				for (ExerciseObj thisExercise = exercise.regression; thisExercise != null; thisExercise = thisExercise.regression) 
				{
					AddLocalization (thisExercise.exerciseName, thisExercise.exerciseNameLocalized);
				}
            }
        }

        /// <summary>
        /// An existing tag is kept, so entries from the file win over names added later from
        /// workout data.
        /// </summary>
        public static void AddLocalization(string tag, string value)
        {
			if (!sLocalizationMap.ContainsKey (tag))
            {
                sLocalizationMap.Add(tag, value);
            }
        }

    }

}
