/*
 * XML-mapped named cue whose sound files appear as repeated AudioAsset elements with no wrapper
 * element.
 */
using System.Xml.Serialization;

namespace fitness_core
{
	public class AudioCue
	{
		public AudioCue ()
		{
		}

		[XmlAttribute("cue")]
		public string Cue { get; set; }
		[XmlElement("AudioAsset")]
		public AudioAsset[] AudioAssets { get; set; }
	}
}
