/*
 * XML-mapped reference to one sound file, read from the file attribute.
 */
using System.Xml.Serialization;

namespace fitness_core
{
	public class AudioAsset
	{
		public AudioAsset ()
		{
		}

		[XmlAttribute("file")]
		public string FilePath { get; set; }
	}
}
