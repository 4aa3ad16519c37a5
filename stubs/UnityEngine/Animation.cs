// Stand-in for the game engine: an object's animation, one clip with one state. Host advances
// playing states each frame; a state that reaches the clip's length stops and rewinds.
using System.Collections;

namespace UnityEngine {
	public class AnimationClip : Object {
		public float length = 1f;
	}

	public class AnimationState {
		internal bool playing;

		public float time;
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable {
		AnimationState state;

		public AnimationClip clip;

		internal AnimationState State {
			get { return clip == null ? null : state ?? (state = new AnimationState()); }
		}

		public bool isPlaying {
			get { return State != null && State.playing; }
		}

		/// <summary>Plays on from the state's time.</summary>
		public void Play() {
			if (State != null) State.playing = true;
		}

		public void Stop() {
			if (State != null) {
				State.playing = false;
				State.time = 0;
			}
		}

		internal void Advance(float deltaTime) {
			if (isPlaying) {
				State.time += deltaTime * State.speed;
				if (State.time >= clip.length) Stop();
			}
		}

		public IEnumerator GetEnumerator() {
			return (State == null ? new AnimationState[0] : new[] { State }).GetEnumerator();
		}

		internal override Component CloneFor(GameObject owner) {
			Animation copy = (Animation)base.CloneFor(owner);
			copy.state = null;
			return copy;
		}
	}
}
