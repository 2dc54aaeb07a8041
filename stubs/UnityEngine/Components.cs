// Stand-in for the Unity engine's built-in components: sound (AudioSource, AudioClip,
// AudioListener), ParticleSystem, Animation, Animator, Light, Renderer, Camera and Rigidbody. Nothing
// is heard or rendered: a sound plays for its clip's length, a clip runs for its length and may end
// in an animation event, and the rest is state kept for the host to read.
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioClip : Object {
		public readonly float length;

		// Host part: a named clip of so many seconds.
		public AudioClip (string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour {
		float played;
		bool playing, paused, oneShot;

		public AudioClip clip;
		public bool mute;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;

		public bool isPlaying { get { return playing; } }

		// Resumes after Pause, starts over after Stop.
		public void Play () {
			if (clip == null) return;
			if (!paused) played = 0f;
			paused = false;
			playing = true;
			Host.Sound(clip);
		}

		public void Pause () {
			if (!playing) return;
			playing = false;
			paused = true;
		}

		public void Stop () {
			playing = paused = false;
			played = 0f;
		}

		public void PlayOneShot (AudioClip clip) { Host.Sound(clip); }

		// Plays the clip on a temporary "One shot audio" object that goes when the clip ends.
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.oneShot = true;
			source.clip = clip;
			source.Play();
		}

		internal override void Tick () {
			if (playing && !loop) {
				played += Time.deltaTime;
				if (played >= clip.length) Stop();
			}
			if (oneShot && !playing) Destroy(gameObject);
		}
	}

	// Loops unless the host sets loop off; then it stops after its duration.
	public class ParticleSystem : Component {
		float played;

		public bool loop = true;
		public float duration = 5f;

		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; played = 0f; }
		public void Stop () { isPlaying = false; }
		public void Clear () { }

		internal override void Tick () {
			if (isPlaying && !loop) {
				played += Time.deltaTime;
				if (played >= duration) Stop();
			}
		}
	}

	public class AnimationState {
		public float speed = 1f;
		internal float length, time;
		internal bool playing;
		internal string endEvent;

		internal AnimationState Copy () { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string first;

		// Host part: a clip of so many seconds, which may end in an animation event that is sent
		// to this object's scripts.
		public void AddClip (string name, float length, string endEvent = null) {
			AnimationState s = this[name];
			s.length = length;
			s.endEvent = endEvent;
		}

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) {
					s = new AnimationState();
					states[name] = s;
					if (first == null) first = name;
				}
				return s;
			}
		}

		public bool Play () { return first != null && Play(first); }

		// Stops the other clips; a clip already playing goes on from where it is.
		public bool Play (string name) {
			AnimationState s = this[name];
			foreach (AnimationState other in states.Values) if (other != s) other.playing = false;
			if (!s.playing) {
				s.playing = true;
				s.time = 0f;
			}
			return true;
		}

		public void Stop () {
			foreach (AnimationState s in states.Values) s.playing = false;
		}

		public bool IsPlaying (string name) {
			AnimationState s;
			return states.TryGetValue(name, out s) && s.playing;
		}

		internal override void Tick () {
			if (!enabled) return;
			foreach (AnimationState s in new List<AnimationState>(states.Values)) {
				if (!s.playing) continue;
				s.time += Time.deltaTime * s.speed;
				if (s.time < s.length) continue;
				s.playing = false;
				if (s.endEvent != null) gameObject.SendMessage(s.endEvent);
			}
		}

		internal override Component Clone () {
			Animation a = (Animation)base.Clone();
			a.states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> s in states) a.states[s.Key] = s.Value.Copy();
			return a;
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public float speed = 1f;

		public void SetFloat (string name, float value) { parameters[name] = value; }
		public void SetBool (string name, bool value) { parameters[name] = value; }

		public float GetFloat (string name) {
			object v;
			return parameters.TryGetValue(name, out v) ? (float)v : 0f;
		}

		public bool GetBool (string name) {
			object v;
			return parameters.TryGetValue(name, out v) && (bool)v;
		}

		internal override Component Clone () {
			Animator a = (Animator)base.Clone();
			a.parameters = new Dictionary<string, object>(parameters);
			return a;
		}
	}

	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public class Renderer : Component {
		Material ownMaterial;

		public bool enabled = true;

		// Host part: whether any camera sees it.
		public bool isVisible;

		public Material material {
			get { return ownMaterial ?? (ownMaterial = new Material()); }
			set { ownMaterial = value; }
		}

		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		internal override Component Clone () {
			Renderer r = (Renderer)base.Clone();
			r.ownMaterial = null;
			return r;
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in Host.objects) {
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public class Rigidbody : Component {
		public bool freezeRotation;
	}
}
