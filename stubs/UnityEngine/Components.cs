// Stand-in for Unity's built-in components and small types: Collider, Renderer, Camera, Animation, AudioSource, yield instructions, attributes.
using System;

namespace UnityEngine {
	/// <summary>
	/// A trigger box of size around its object's position, on x and y.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	/// <summary>
	/// A box of size around its object; it is visible while it overlaps the main camera's view.
	/// </summary>
	public class Renderer : Component {
		public bool enabled = true;
		public Vector3 size = Vector3.one;
		internal bool visible;
	}

	public class MeshRenderer : Renderer {}

	/// <summary>
	/// Orthographic; the screen's (0, 0) is the view's bottom left.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		/// <summary>
		/// The enabled camera of the first active object tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				foreach(GameObject go in Engine.objects)
					if(go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		internal Vector3 viewSize { get { return new Vector3(2 * orthographicSize * Screen.width / Screen.height, 2 * orthographicSize, 0); } }

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position, v = viewSize;
			return new Vector3((p.x - c.x) / v.x * Screen.width + Screen.width / 2f, (p.y - c.y) / v.y * Screen.height + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position, v = viewSize;
			return new Vector3(c.x + (p.x - Screen.width / 2f) / Screen.width * v.x, c.y + (p.y - Screen.height / 2f) / Screen.height * v.y, c.z + p.z);
		}
	}

	public class AnimationEvent {
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object {
		public float length;
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	/// <summary>
	/// Plays its clip when enabled; each event's function is sent as a message at its time.
	/// </summary>
	public class Animation : Behaviour {
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		float at = -1;

		public bool isPlaying { get { return at >= 0; } }

		public void Play() { at = 0; }

		void OnEnable() {
			if(playAutomatically && clip != null) Play();
		}

		void Update() {
			if(at < 0 || clip == null) return;
			float from = at;
			at += Time.deltaTime;
			Fire(from, at);
			if(at < clip.length) return;
			if(wrapMode == WrapMode.Loop) {
				at -= clip.length;
				Fire(-1, at);
			} else {
				at = -1;
			}
		}

		void Fire(float from, float to) {
			foreach(AnimationEvent e in clip.events)
				if(e.time > from && e.time <= to + 0.0001f) gameObject.SendMessage(e.functionName);
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>
	/// Makes no sound; it keeps what it was told.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool mute, loop;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame {}

	public class WaitForFixedUpdate {}

	public enum KeyCode { Q, W, E, R, T, Y, U, I }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {}
	}
}
