/*
 * Kind of fitness file: Web is 0, Video is 1.
 */
namespace fitness_core
{
	public enum FitnessFileType{
		Web,
		Video
	}
}
