// Stand-in for the Unity player loop: messages, frames, coroutines, Invoke, triggers, visibility, Instantiate and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public static class Application {
		internal static List<string> scenes = new List<string>();
		internal static List<Action> builders = new List<Action>();

		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// Registers a scene's builder; scenes are numbered in the order they are added.
		/// </summary>
		public static void AddScene(string name, Action build) {
			scenes.Add(name);
			builders.Add(build);
		}

		public static void LoadLevel(string name) {
			Engine.Load(name);
		}

		/// <summary>
		/// Plays one frame of Time.deltaTime seconds.
		/// </summary>
		public static void RunFrame() {
			Engine.Frame();
		}
	}

	internal static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public float until;
			public int kind, frame;
		}

		internal static List<GameObject> objects = new List<GameObject>(), pending = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Routine> routines = new List<Routine>(), invokes = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building, inFrame;
		static string levelToLoad;
		static int frame;

		internal static void Created(GameObject go) {
			if(building) pending.Add(go);
			else Live(new List<GameObject> { go });
		}

		static void Live(List<GameObject> made) {
			foreach(GameObject go in made) {
				go.live = true;
				objects.Add(go);
			}
			foreach(GameObject go in made)
				if(go.activeInHierarchy) Toggle(go, true);
		}

		internal static void Wake(Component c) {
			if(!c.awoken) {
				c.awoken = true;
				Send(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if(b != null && b.enabled) Send(c, "OnEnable");
		}

		internal static void Toggle(GameObject go, bool on) {
			if(!go.live) return;
			foreach(Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if(on) Wake(c);
				else if(b != null && b.enabled && c.awoken) Send(c, "OnDisable");
			}
			if(!on) routines.RemoveAll(r => r.owner.gameObject == go);
		}

		static MethodInfo Find(Type type, string name, int argc) {
			MethodInfo found;
			if(methods.TryGetValue((type, name, argc), out found)) return found;
			for(Type t = type; found == null && t != typeof(Component); t = t.BaseType)
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(m.Name == name && m.GetParameters().Length == argc) {
						found = m;
						break;
					}
			return methods[(type, name, argc)] = found;
		}

		/// <summary>
		/// Calls a method by name, private ones included; an exception is logged, as Unity does.
		/// </summary>
		internal static object Send(Component c, string method, params object[] args) {
			MethodInfo m = Find(c.GetType(), method, args.Length);
			if(m == null) return null;
			try {
				return m.Invoke(c, args);
			} catch(TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}

		internal static void Broadcast(GameObject go, string method, params object[] args) {
			if(!go.live || !go.activeInHierarchy) return;
			foreach(Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if(b == null || b.enabled) Send(c, method, args);
			}
		}

		internal static void Run(Routine r) {
			bool more;
			try {
				more = r.body.MoveNext();
			} catch(Exception e) {
				Console.Error.WriteLine(e);
				more = false;
			}
			routines.Remove(r);
			if(!more || r.owner == null || !r.owner.gameObject.activeInHierarchy) return;
			object wait = r.body.Current;
			r.kind = wait is WaitForFixedUpdate ? 2 : wait is WaitForEndOfFrame ? 3 : 0;
			r.until = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).seconds : 0;
			r.frame = frame;
			routines.Add(r);
		}

		static void Resume(int kind) {
			foreach(Routine r in routines.ToArray())
				if(r.kind == kind && (kind == 3 || r.frame < frame) && Time.time >= r.until - 0.0001f && routines.Contains(r))
					Run(r);
			if(kind != 0) return;
			foreach(Routine r in invokes.ToArray())
				if(Time.time >= r.until - 0.0001f) {
					invokes.Remove(r);
					if(r.owner != null) Send(r.owner, r.method);
				}
		}

		static void Phase(string method) {
			foreach(Behaviour b in Object.Gather<Behaviour>(objects))
				if(b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, method);
		}

		internal static bool Overlap(Vector3 a, Vector3 sizeA, Vector3 b, Vector3 sizeB) {
			return Math.Abs(a.x - b.x) * 2 < sizeA.x + sizeB.x && Math.Abs(a.y - b.y) * 2 < sizeA.y + sizeB.y;
		}

		/// <summary>
		/// Any two enabled colliders on different objects whose boxes overlap in x and y get
		/// trigger messages here, with z ignored; Unity also needs one of them to be a trigger and
		/// one to carry a Rigidbody.
		/// </summary>
		static void Triggers() {
			List<Collider> cs = new List<Collider>(Object.Gather<Collider>(objects)).FindAll(c => c.enabled);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < cs.Count; i++)
				for(int j = i + 1; j < cs.Count; j++) {
					Collider a = cs[i], b = cs[j];
					if(a.gameObject == b.gameObject || !Overlap(a.transform.position + a.center, a.size, b.transform.position + b.center, b.size)) continue;
					(Collider, Collider) key = a.id < b.id ? (a, b) : (b, a);
					string message = touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter";
					now.Add(key);
					Broadcast(a.gameObject, message, b);
					Broadcast(b.gameObject, message, a);
				}
			foreach((Collider, Collider) key in touching)
				if(!now.Contains(key)) {
					Broadcast(key.Item1.gameObject, "OnTriggerExit", key.Item2);
					Broadcast(key.Item2.gameObject, "OnTriggerExit", key.Item1);
				}
			touching = now;
		}

		static void Visibility() {
			Camera cam = Camera.main;
			foreach(GameObject go in objects.ToArray())
				foreach(Renderer r in go.GetComponents<Renderer>()) {
					// Visibility here is a box overlap in x and y between the renderer's size and
					// the main camera's viewSize, not Unity's test against the view frustum of any
					// camera.
					bool seen = cam != null && r.enabled && go.activeInHierarchy && Overlap(r.transform.position, r.size, cam.transform.position, cam.viewSize);
					if(seen == r.visible) continue;
					r.visible = seen;
					Broadcast(go, seen ? "OnBecameVisible" : "OnBecameInvisible");
				}
		}

		internal static void Frame() {
			inFrame = true;
			frame++;
			Time.time += Time.deltaTime;
			foreach(Behaviour b in Object.Gather<Behaviour>(objects))
				if(!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send(b, "Start");
				}
			// FixedUpdate runs exactly once per frame here; Unity runs it on its own fixed
			// timestep, zero or several times in a frame.
			Phase("FixedUpdate");
			Resume(2);
			Triggers();
			Phase("Update");
			Resume(0);
			Phase("LateUpdate");
			Visibility();
			Resume(3);
			List<Object> dead = new List<Object>(doomed);
			doomed.Clear();
			foreach(Object o in dead) Kill(o);
			Input.Clear();
			inFrame = false;
			if(levelToLoad != null) Load(levelToLoad);
		}

		static void Kill(Object o) {
			if(o.destroyed) return;
			Component c = o as Component;
			if(c != null) {
				Behaviour b = c as Behaviour;
				if(b != null && b.enabled && c.awoken && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else {
				GameObject go = (GameObject)o;
				List<GameObject> tree = new List<GameObject>();
				go.transform.Collect(tree);
				foreach(GameObject g in tree)
					if(g.activeInHierarchy) Toggle(g, false);
				foreach(GameObject g in tree) {
					g.destroyed = true;
					objects.Remove(g);
					foreach(Component part in g.components) part.destroyed = true;
				}
				if(go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			routines.RemoveAll(r => r.owner.destroyed);
			invokes.RemoveAll(r => r.owner.destroyed);
		}

		internal static void Load(string name) {
			if(inFrame) {
				levelToLoad = name;
				return;
			}
			levelToLoad = null;
			int index = Application.scenes.IndexOf(name);
			if(index < 0) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded");
				return;
			}
			foreach(GameObject go in objects.ToArray())
				if(go.transform.parent == null && !go.keep) Kill(go);
			building = true;
			try {
				Application.builders[index]();
			} finally {
				building = false;
			}
			List<GameObject> made = pending;
			pending = new List<GameObject>();
			Application.loadedLevelName = name;
			Application.loadedLevel = index;
			Live(made);
			foreach(GameObject go in objects.ToArray()) Broadcast(go, "OnLevelWasLoaded", index);
		}

		/// <summary>
		/// Copies a whole hierarchy: each component's public fields are copied, and references into
		/// the original point into the copy.
		/// </summary>
		internal static GameObject Clone(GameObject original, Vector3? position) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Copy(original, map);
			root.name = original.name + "(Clone)";
			foreach(KeyValuePair<Object, Object> pair in map)
				if(pair.Key is Behaviour) ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
			// Only public fields are copied here; Unity's Instantiate also copies private fields
			// marked SerializeField.
			foreach(KeyValuePair<Object, Object> pair in map)
				for(Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
			root.transform.localPosition = position ?? original.transform.position;
			List<GameObject> made = new List<GameObject>();
			root.transform.Collect(made);
			if(building) pending.AddRange(made);
			else Live(made);
			return root;
		}

		static GameObject Copy(GameObject g, Dictionary<Object, Object> map) {
			GameObject c = new GameObject(g.name, false);
			c.activeR = g.activeR;
			map[g] = c;
			map[g.transform] = c.transform;
			foreach(Component part in g.components)
				if(!(part is Transform)) {
					Component n = (Component)Activator.CreateInstance(part.GetType());
					c.Attach(n);
					map[part] = n;
				}
			foreach(Transform child in g.transform.children) Copy(child.gameObject, map).transform.Join(c.transform);
			return c;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			Object mapped;
			if((object)o != null) return map.TryGetValue(o, out mapped) ? mapped : o;
			IList list = value as IList;
			if(list != null) {
				Array array = value as Array;
				IList copy = array != null ? Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
				for(int i = 0; i < list.Count; i++) {
					if(array != null) copy[i] = CopyValue(list[i], map);
					else copy.Add(CopyValue(list[i], map));
				}
				return copy;
			}
			if(value == null || value is string || !value.GetType().IsClass || !value.GetType().IsDefined(typeof(SerializableAttribute), false)) return value;
			object clone = RuntimeHelpers.GetUninitializedObject(value.GetType());
			foreach(FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				f.SetValue(clone, CopyValue(f.GetValue(value), map));
			return clone;
		}
	}
}
