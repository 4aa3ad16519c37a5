// Stand-in for the game engine: sounds. Nothing is heard; what is played is kept in
// Host.PlayedSounds.

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Host.PlayedSounds.Add(clip);
		}

		public void PlayOneShot(AudioClip oneShot) {
			Host.PlayedSounds.Add(oneShot);
		}
	}

	public static class AudioListener {
		public static bool pause;
	}
}
