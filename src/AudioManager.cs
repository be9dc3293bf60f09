/*
 * Routes sound effects and songs through shared volume settings. Volumes are stored as integers
 * and divided by ten to get the 0 to 1 range the XNA audio calls expect, so the default effect
 * volume of 5 plays at 0.5. Playback is skipped while the matching enabled flag is off.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Glowbz {
	public static class AudioManager {
		private static bool soundEnabled = true, musicEnabled = true;
		private static int volume = 5, musicVolume = 3;
		public static int Volume {
			get { return volume; }	
			// Only stored here; the new level is applied on the next Play call, unlike
			// MusicVolume, which updates MediaPlayer at once.
			set { volume = value; }
		}
		public static int MusicVolume {
			get { return musicVolume; }
			set {
				musicVolume = value;
				MediaPlayer.Volume = musicVolume / 10f;
			}
		}

		public static void Play(SoundEffect sound) {
			if (soundEnabled) {
				sound.Play(Volume / 10f, 0, 0f);
			}
		}

		public static void Play(SoundEffect sound, float pitch, float pan) {
			if (soundEnabled) {
				sound.Play(Volume / 10f, pitch, pan);
			}
		}
		
		public static void Play(SoundEffectInstance sound) {
			if (soundEnabled) {
				sound.Volume = volume / 10f;
				sound.Play();
			}
		}

		public static void Play(SoundEffectInstance sound, float pitch, float pan) {
			if (soundEnabled) {
				sound.Volume = volume / 10f;
				sound.Pitch = pitch;
				sound.Pan = pan;
				sound.Play();
			}
		}

		public static void Play(Song song) {
			if (musicEnabled) {
				// Reapplied before playing so the song uses the current music volume, where the
				// default of 3 gives 0.3.
				MediaPlayer.Volume = musicVolume / 10f;
				MediaPlayer.Play(song);
			}
		}

		public static void Stop(SoundEffectInstance sound) {
			// Passing true stops the sound immediately instead of letting it finish.
			sound.Stop(true);
		}

		public static void StopMusic() {
			MediaPlayer.Stop();
		}
	}
}
