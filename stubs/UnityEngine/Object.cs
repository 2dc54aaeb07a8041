// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the attributes the scripts carry. The life cycle (Awake,
// OnEnable, Start, the updates, coroutines) is run by Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static void Destroy (Object obj) { Host.destroyQueue.Add(obj); }

		// Copies a GameObject (what the scripts make) with its children and components, named
		// "X(Clone)".
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// A Component passed as original fails this cast, unlike Unity, which copies the
			// component's GameObject and returns the matching component of the copy.
			GameObject source = (GameObject)original;
			Host.suspendWake++;
			GameObject copy;
			try {
				copy = source.Copy(null);
			} finally {
				Host.suspendWake--;
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.WakeTree(copy);
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool asset;

		public string tag = "Untagged";
		public int layer;

		public GameObject (string name) {
			this.name = name;
			asset = Host.makingAsset;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (!asset) Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (value == active) return;
			bool was = activeInHierarchy;
			if (!value) Host.SleepTree(this);
			active = value;
			if (value && !was) Host.WakeTree(this);
		}

		public T GetComponent<T> () {
			foreach (Component c in components) if (c is T found) return found;
			return default(T);
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>
		/// Searches this object and its children whether they are active or not, unlike Unity,
		/// whose default skips inactive objects; GetComponentInParent below also checks no
		/// activity.
		/// </summary>
		public T GetComponentInChildren<T> () {
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform) {
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent (Type type) {
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(need.m_Type0) == null) AddComponent(need.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			Host.Serialize(c);
			components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy && Host.suspendWake == 0) Host.Wake(mb);
			return c;
		}

		// Calls the named method on every script of this object, as Unity's SendMessage does; the
		// host delivers animation events and trigger and collision messages with it.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour mb) Host.Call(mb, methodName, value);
			}
		}

		// The first active object with this name.
		public static GameObject Find (string name) {
			// Compares the whole name only, so a name holding "/" is not followed as a path, as
			// Unity's Find would do.
			foreach (GameObject go in Host.objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T> () { return gameObject.GetComponentInParent<T>(); }

		// The engine's own work each frame (sounds and clips running on).
		internal virtual void Tick () { }

		internal virtual Component Clone () {
			// MemberwiseClone copies fields shallowly, so a field referring to another object in
			// the copied hierarchy still points at the original, where Unity's Instantiate
			// redirects it to the copy.
			Component c = (Component)MemberwiseClone();
			c.destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled) return;
				isEnabled = value;
				if (this is MonoBehaviour mb) Host.EnabledChanged(mb);
			}
		}
	}

	public class Coroutine {
		internal bool done;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine (string methodName) {
			return Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName, null));
		}

		public void StopCoroutine (IEnumerator routine) { Host.StopCoroutine(this, routine); }

		internal override Component Clone () {
			MonoBehaviour mb = (MonoBehaviour)base.Clone();
			mb.awoken = mb.live = mb.started = false;
			return mb;
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Vector3 position {
			// A parent's scale plays no part in world position here, unlike Unity, where it
			// stretches the child's offset; the parent setter likewise leaves localScale as it is
			// rather than keeping world scale.
			get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
			set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		public int childCount { get { return children.Count; } }

		// A direct child by name, active or not.
		public Transform Find (string name) {
			// Only a direct child's name is matched; a path such as "a/b" finds nothing here,
			// while Unity's Find follows it down.
			foreach (Transform child in children) if (child.name == name) return child;
			return null;
		}

		public Transform FindChild (string name) { return Find(name); }

		public IEnumerator GetEnumerator () { return new List<Transform>(children).GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;

		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) { }
	}
}
