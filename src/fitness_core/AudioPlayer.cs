/*
 * Plays named audio cues from an XML catalogue through one shared, platform-created player, with a
 * queue so that sounds play one after another. LoadSounds must run before any cue lookup, since
 * lookups read the deserialized catalogue. Queued playback starts only when nothing queued is
 * playing; a subclass plays each file in PlayQueuedSound, and the protected PlayNextSoundInQueue
 * moves the queue on. The player also follows the settings view model and applies mute and volume
 * changes as they happen.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using System.ComponentModel;

namespace fitness_core
{
	public abstract class AudioPlayer
	{
		private static AudioPlayer sAudioPlayer;       
		private SettingsViewModel mSettingsViewModel;
		public abstract void SetVolume(float volume);
		public abstract void UnloadSounds();
		public abstract void PlaySound(string fileName);
		protected abstract void PlayQueuedSound(string fileName);

		protected AudioResource mAudioResource;
		protected Queue<string> mSoundQueue = new Queue<string>();
		private bool mIsPlayingQueuedSound;

		public AudioPlayer ()
		{			
			this.mSettingsViewModel = ServiceContainer.Resolve<SettingsViewModel>();
			this.mSettingsViewModel.PropertyChanged += OnPropertyChanged;
		}

		/// <summary>
		/// Created on first access by Util.CreateAudioPlayer and reused after that.
		/// </summary>
		public static AudioPlayer SharedPlayer
		{
			get
			{
				if (AudioPlayer.sAudioPlayer == null)
				{
					AudioPlayer.sAudioPlayer = Util.CreateAudioPlayer ();
				}
				return AudioPlayer.sAudioPlayer;
			}
		}

		private void OnPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsAudioMuted" || e.PropertyName == "AudioVolume")
			{
				// Muting sends volume 0 without changing AudioVolume, so unmuting sends the saved
				// volume again.
				SetVolume (!mSettingsViewModel.IsAudioMuted ? mSettingsViewModel.AudioVolume : 0f);
			}
		}
        
		public virtual void LoadSounds(string soundResourceFilePath)
		{
			using (System.IO.TextReader reader = new System.IO.StreamReader(soundResourceFilePath)) {
				var serializer = new XmlSerializer(typeof(AudioResource));
				mAudioResource = (AudioResource)serializer.Deserialize(reader);
			}                     
		}
        
		public bool HasCue(string cueName)
		{
			return this.GetAudioCueByName(cueName) != null;
		}

		public AudioCue GetAudioCueByName(string cueName)
		{
			// Returns the first cue with a matching name, so a duplicate name resolves to the
			// earlier entry, and no match gives null.
			IEnumerable<AudioCue> match = from cue in mAudioResource.AudioCues
												where cue.Cue == cueName
												select cue;
			if (match.Count() > 0)
			{
				return match.FirstOrDefault();
			}
			return null;
		}

		public void PlayCue(string cueName)
		{
			AudioCue cue = this.GetAudioCueByName(cueName);
			if (cue == null)
			{
				// An unknown cue is only logged, and nothing is queued.
				Console.WriteLine("Could not find AudioCue with name: " + cueName);
			}
			else
			{
				foreach (AudioAsset soundFile in cue.AudioAssets)
				{
					// All of a cue's files are queued; the first plays once the current sound ends.
					mSoundQueue.Enqueue(soundFile.FilePath);
				}
				if (!mIsPlayingQueuedSound)
				{
					PlayNextSoundInQueue();
				}
			}
		}
					
		public virtual void QueueSound(string fileName)
		{
			mSoundQueue.Enqueue(fileName);
			// Playback starts only when no queued sound is playing; otherwise it waits for the
			// current sound to finish.
			if (!mIsPlayingQueuedSound)
			{
				PlayNextSoundInQueue();
			}
		}
					
		protected void PlayNextSoundInQueue()
		{
			// The flag records whether a queued sound is about to play, so it turns false when
			// this is called on an empty queue.
			mIsPlayingQueuedSound = mSoundQueue.Count > 0;
			if (mSoundQueue.Count > 0)
			{
				this.PlayQueuedSound(mSoundQueue.Dequeue());
			}
		}
	}
}
