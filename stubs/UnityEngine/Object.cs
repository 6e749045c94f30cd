// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, keeping the Unity rules the game scripts rely on (destroyed objects equal null,
// activation wakes components, finding sees active scene objects only).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal bool destroyPending;
		[NonSerialized] string objectName = string.Empty;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName () { return objectName; }
		internal virtual void SetName (string tname) { objectName = tname; }

		static bool IsNull (Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}
		public static bool operator == (Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) {
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}
		public static implicit operator bool (Object o) {
			return !IsNull(o);
		}
		public override bool Equals (object other) {
			if (other == null) {
				return IsNull(this);
			}
			Object o = other as Object;
			return !ReferenceEquals(o, null) && this == o;
		}
		public override int GetHashCode () {
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}
		public override string ToString () {
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy (Object obj) {
			Engine.Destroy(obj, 0);
		}
		public static void Destroy (Object obj, float t) {
			Engine.Destroy(obj, t);
		}
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate(original, position, rotation, 1);
		}
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Engine.Instantiate(original, position, rotation, 1);
		}
		public static T Instantiate<T> (T original) where T : Object {
			return (T)Engine.Instantiate(original, Vector3.zero, Quaternion.identity, 0);
		}
		/// <summary>The components of that type on active scene objects.</summary>
		public static T[] FindObjectsOfType<T> () where T : Object {
			// Only components are gathered, so FindObjectsOfType<GameObject>() returns an empty
			// array here, while Unity returns the active game objects.
			List<T> ret = new List<T>();
			foreach (GameObject go in Engine.objects) {
				if (go.InScene && go.activeInHierarchy) {
					ret.AddRange(go.GetComponents<T>());
				}
			}
			return ret.ToArray();
		}
	}

	public sealed partial class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal Transform transformComponent;
		[NonSerialized] internal bool isActive = true;
		[NonSerialized] internal bool isPrefab;
		string tagName = "Untagged";

		public GameObject () : this("New Game Object") {
		}
		public GameObject (string tname) {
			name = tname;
			transformComponent = new Transform();
			transformComponent.owner = this;
			components.Add(transformComponent);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return transformComponent; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value; } }
		public int layer { get; set; }
		public bool activeSelf { get { return isActive; } }
		public bool activeInHierarchy {
			get {
				return isActive && (transformComponent.parentTransform == null || transformComponent.parentTransform.gameObject.activeInHierarchy);
			}
		}
		/// <summary>In the scene: not destroyed and not part of a prefab template.</summary>
		internal bool InScene {
			get { return !destroyed && !transformComponent.root.gameObject.isPrefab; }
		}
		public bool CompareTag (string ttag) {
			return tagName == ttag;
		}

		public void SetActive (bool value) {
			if (isActive == value) {
				return;
			}
			// Switching off only clears the flag and calls no component; Unity calls OnDisable on
			// the scripts that become inactive.
			isActive = value;
			if (value) {
				Engine.WakeHierarchy(this);
			}
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}
		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			Engine.OnComponentAdded(c);
			if (activeInHierarchy && InScene) {
				Engine.Wake(c);
			}
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) {
					return t;
				}
			}
			return default(T);
		}
		public T[] GetComponents<T> () {
			List<T> ret = new List<T>();
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) {
					ret.Add(t);
				}
			}
			return ret.ToArray();
		}
		public T GetComponentInChildren<T> () {
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T> () {
			return GetComponentsInChildren<T>(false);
		}
		public T[] GetComponentsInChildren<T> (bool includeInactive) {
			List<T> ret = new List<T>();
			CollectInChildren(ret, includeInactive);
			return ret.ToArray();
		}
		void CollectInChildren<T> (List<T> tlist, bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) {
				return;
			}
			tlist.AddRange(GetComponents<T>());
			foreach (Transform child in transformComponent.children.ToArray()) {
				child.gameObject.CollectInChildren(tlist, includeInactive);
			}
		}

		public static GameObject Find (string tname) {
			foreach (GameObject go in Engine.objects) {
				// Names are compared whole, so a path such as "A/B" finds nothing unless an object
				// has exactly that name; Unity's GameObject.Find walks a name containing '/' as a
				// path.
				if (go.name == tname && go.InScene && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}
		public static GameObject FindWithTag (string ttag) {
			GameObject[] found = FindGameObjectsWithTag(ttag);
			return found.Length > 0 ? found[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag (string ttag) {
			List<GameObject> ret = new List<GameObject>();
			foreach (GameObject go in Engine.objects) {
				if (go.tagName == ttag && go.InScene && go.activeInHierarchy) {
					ret.Add(go);
				}
			}
			return ret.ToArray();
		}
	}

	public partial class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transformComponent; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		internal override string GetName () { return owner == null ? string.Empty : owner.name; }
		internal override void SetName (string tname) { owner.name = tname; }
		public bool CompareTag (string ttag) { return owner.CompareTag(ttag); }

		public T GetComponent<T> () { return owner.GetComponent<T>(); }
		public T[] GetComponents<T> () { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
	}

	public partial class Behaviour : Component
	{
		bool isEnabled = true;
		/// <summary>
		/// Setting enabled only stores the flag here; Unity also calls OnEnable or OnDisable on the
		/// script when the value changes.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isActiveAndEnabled { get { return isEnabled && owner.activeInHierarchy; } }
	}

	public partial class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awakened;
		[NonSerialized] internal bool started;
	}

	/// <summary>
	/// Position is kept relative to the parent and read in world space; children follow their parent
	/// by translation (rotation and scale are kept but not passed down).
	/// </summary>
	public partial class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		Vector3 localPos;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.position + localPos; }
			set { localPos = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public void SetParent (Transform tparent) {
			SetParent(tparent, true);
		}
		public void SetParent (Transform tparent, bool worldPositionStays) {
			Vector3 world = position;
			bool wasActive = owner.activeInHierarchy && owner.InScene;
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = tparent;
			if (tparent != null) {
				tparent.children.Add(this);
			}
			if (worldPositionStays) {
				position = world;
			}
			if (!wasActive && owner.activeInHierarchy && owner.InScene) {
				Engine.WakeHierarchy(owner);
			}
		}

		public Transform Find (string tname) {
			Transform current = this;
			foreach (string part in tname.Split('/')) {
				Transform found = null;
				foreach (Transform child in current.children) {
					if (child.name == part && !child.destroyed) {
						found = child;
						break;
					}
				}
				if (found == null) {
					return null;
				}
				current = found;
			}
			return current;
		}
		public Transform FindChild (string tname) {
			return Find(tname);
		}

		public void Translate (Vector3 translation) {
			position = position + translation;
		}
		public void Translate (float x, float y, float z) {
			Translate(new Vector3(x, y, z));
		}

		public IEnumerator GetEnumerator () {
			return children.ToArray().GetEnumerator();
		}
	}
}
