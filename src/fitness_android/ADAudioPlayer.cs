/*
 * Plays sounds on Android through MediaPlayer instances, keeping at most five of them alive in a
 * first-in, first-out queue. LoadSounds must run first: it caches the app's AssetManager and
 * deserializes an XML AudioResource into the base class's field. Each PlaySound or PlayQueuedSound
 * call goes through GetPlayer. GetPlayer releases the oldest player when five exist, turns a .wav
 * name into .ogg, and loads the sound from a file path if one exists or else from the assets.
 * SetVolume and UnloadSounds act on every player still in the queue.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Media;
using Android.Util;
using fitness_core;

namespace fitness_android
{
    public class ADAudioPlayer : AudioPlayer
    {
        /// <summary>
        /// Cap on live MediaPlayer instances; a sixth request releases the oldest one first.
        /// </summary>
        private const int MAX_PLAYERS = 5;

        private Android.Content.Res.AssetManager mManager;
        private Queue<MediaPlayer> mPlayers = new Queue<MediaPlayer>(MAX_PLAYERS);

        public ADAudioPlayer()
        {
        }

        public override void LoadSounds(string soundResourceFilename)
        {
            // Cached because GetPlayer reads assets through it, so sounds loaded from assets need
            // LoadSounds to have run first.
            mManager = FitnessApp.AppContext.Assets;

            using (var audioStream = new System.IO.StreamReader(mManager.Open(soundResourceFilename)))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(AudioResource));
                this.mAudioResource = (AudioResource)serializer.Deserialize(audioStream);
            }
        }

        private MediaPlayer GetPlayer(string fileName)
        {
            // The oldest player is released before a new one is made; a sound still playing on it
            // stops.
            if (mPlayers.Count == MAX_PLAYERS)
            {
                var player = mPlayers.Dequeue();
                player.Release();
            }

            var mediaPlayer = new MediaPlayer();
            // Every ".wav" in the name becomes ".ogg", e.g. "beep.wav" is looked up as "beep.ogg";
            // other names pass through unchanged.
            fileName = fileName.Replace(".wav", ".ogg");

            if (System.IO.File.Exists(fileName))
            {
                var fileStream = new Java.IO.FileInputStream(fileName);
                mediaPlayer.SetDataSource(fileStream.FD);
                // The player keeps its own copy of the descriptor.
                fileStream.Close();
            }
            else
            {
                try
                {
                    // Names not found on disk are opened as assets; the offset and length select
                    // the sound inside the packaged asset data. If opening throws, the exception
                    // is swallowed and the player is still queued and returned.
                    var assetFd = mManager.OpenFd(fileName);
                    if (assetFd != null)
                    {
                        mediaPlayer.SetDataSource(assetFd.FileDescriptor, assetFd.StartOffset, assetFd.Length);
                        assetFd.Close();
                    }
                }
                catch
                {
                }
            }

            mPlayers.Enqueue(mediaPlayer);
            return mediaPlayer;
        }

        public override void SetVolume(float volume)
        {
            // Only players still in the queue are changed; PlayQueuedSound sets each new player's
            // volume itself from the user's settings.
            foreach (var player in mPlayers)
            {
                player.SetVolume(volume, volume);
            }
        }

        public override void UnloadSounds()
        {
            foreach (var player in mPlayers)
            {
                player.Release();
            }
            mPlayers.Clear();
        }

        public override void PlaySound(string fileName)
        {
            MediaPlayer player = this.GetPlayer(fileName);

            // Prepare runs synchronously on the calling thread before playback starts.
            player.Prepare();
            player.Start();
        }

        protected override void PlayQueuedSound(string fileName)
        {
            var player = this.GetPlayer(fileName);

            // Each completed queued sound starts the next one in the base class's queue, chaining
            // playback.
            player.Completion += (sender, e) =>
            {
                this.PlayNextSoundInQueue();
            };

            try
            {
                player.Prepare();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // A sound that cannot be prepared never completes, so the queue moves on now.
                this.PlayNextSoundInQueue();
            }

            player.Prepared += (sender, e) =>
            {
                // A muted user gets volume 0 on both channels; otherwise the user's AudioVolume is
                // used for left and right.
                player.SetVolume(User.SharedUser.IsAudioMuted == true ? 0 : User.SharedUser.AudioVolume, User.SharedUser.IsAudioMuted == true ? 0 : User.SharedUser.AudioVolume);
                player.Start();
            };
        }
    }
}
