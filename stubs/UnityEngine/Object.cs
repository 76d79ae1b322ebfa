// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int count;
		internal int id = ++count;
		internal bool destroyed;
		string nameR;

		public virtual string name { get { return nameR; } set { nameR = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if(an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }

		public static T Instantiate<T>(T original) where T : Object {
			// Only a GameObject can be cloned here, and passing a component throws
			// InvalidCastException; Unity instead clones the component's whole object and returns
			// the copied component.
			return (T)(Object)Engine.Clone((GameObject)(Object)original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = Engine.Clone((GameObject)original, position);
			clone.transform.localRotation = rotation;
			return clone;
		}

		public static void Destroy(Object obj) {
			if(obj != null) Engine.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			Component c = target as Component;
			(c != null ? c.gameObject : (GameObject)target).keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return Gather<T>(Engine.objects);
		}

		/// <summary>
		/// The components of type T on the active ones of these objects.
		/// </summary>
		internal static T[] Gather<T>(List<GameObject> objects) where T : Component {
			List<T> found = new List<T>();
			foreach(GameObject go in objects)
				if(go.activeInHierarchy) found.AddRange(go.GetComponents<T>());
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag isn't defined in its tag
		/// manager.
		/// </summary>
		public string tag = "Untagged";
		internal bool activeR = true, live, keep;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject() : this("GameObject") {}

		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool register) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if(register) Engine.Created(this);
		}

		public bool activeSelf { get { return activeR; } }

		public bool activeInHierarchy {
			get { return activeR && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			List<GameObject> tree = new List<GameObject>();
			transform.Collect(tree);
			List<bool> was = tree.ConvertAll(g => g.activeInHierarchy);
			activeR = value;
			for(int i = 0; i < tree.Count; i++)
				if(was[i] != tree[i].activeInHierarchy) Engine.Toggle(tree[i], !was[i]);
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			if(live && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components)
				if(c is T && !c.destroyed) return (T)c;
			return null;
		}

		internal List<T> GetComponents<T>() where T : Component {
			List<T> found = new List<T>();
			foreach(Component c in components)
				if(c is T && !c.destroyed) found.Add((T)c);
			return found;
		}

		public void SendMessage(string methodName) {
			// A message that no component receives is silently dropped here; Unity's SendMessage
			// logs an error by default.
			Engine.Broadcast(this, methodName);
		}
	}

	public class Component : Object {
		internal bool awoken;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// This object's component first, then its active children's, depth first.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<GameObject> tree = new List<GameObject>();
			transform.Collect(tree);
			return Gather<T>(tree);
		}
	}

	public class Behaviour : Component {
		internal bool started;
		bool enabledR = true;

		public bool enabled {
			get { return enabledR; }
			set {
				if(enabledR == value) return;
				enabledR = value;
				if(gameObject.live && gameObject.activeInHierarchy && awoken) Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			Engine.Run(new Engine.Routine { owner = this, body = routine });
		}

		public void StartCoroutine(string methodName) {
			Engine.Run(new Engine.Routine { owner = this, method = methodName, body = (IEnumerator)Engine.Send(this, methodName) });
		}

		public void StopCoroutine(string methodName) {
			Engine.routines.RemoveAll(r => r.owner == this && r.method == methodName);
		}

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, until = Time.time + time });
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component {
		Transform parentR;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Changing the parent keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentR; }
			set {
				Vector3 world = position;
				if(parentR != null) parentR.children.Remove(this);
				parentR = value;
				if(value != null) value.children.Add(this);
				position = world;
			}
		}

		public Vector3 position {
			// World position here is the parent's position plus localPosition; Unity also applies
			// the parents' rotation and scale.
			get { return parentR == null ? localPosition : parentR.position + localPosition; }
			set { localPosition = parentR == null ? value : value - parentR.position; }
		}

		/// <summary>
		/// Rotation here is the local one; Unity's combines the parents' rotations.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		internal void Join(Transform p) {
			parentR = p;
			p.children.Add(this);
		}

		internal void Collect(List<GameObject> tree) {
			tree.Add(gameObject);
			foreach(Transform child in children) child.Collect(tree);
		}
	}
}
