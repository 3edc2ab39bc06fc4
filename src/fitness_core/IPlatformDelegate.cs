/*
 * Platform hooks the shared code needs: an HttpClient, a thread delegate, an audio player, a
 * drawer toggle and notifications.
 */
using System.Net.Http;

namespace fitness_core
{
	public interface IPlatformDelegate 
	{
		#region Abstract UI Access Methods
		
		HttpClient GetHttpClient ();
		void ToggleSettingsDrawer ();
		ThreadDelegate GetThreadDelegate ();

		AudioPlayer CreateAudioPlayer();

		void PostNotification (string notification);
		#endregion
	}
}
