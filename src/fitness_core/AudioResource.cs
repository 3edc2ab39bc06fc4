/*
 * XML root of the sound catalogue, holding its cues inside an AudioCues array element.
 */
using System.Xml.Serialization;

namespace fitness_core
{
	public class AudioResource
	{
		public AudioResource ()
		{
		}

		[XmlArray]
		public AudioCue[] AudioCues { get; set; }
	}
}
