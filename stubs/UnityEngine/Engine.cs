// Stand-in for the Unity engine: the player loop that the start program drives (not a Unity API).
// It wakes components, sends the messages by name, clones prefabs and destroys at the end of the
// frame, the way the Unity player does for the game scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Collider2D> colliders = new List<Collider2D>();
		static List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
		static List<Object> destroyQueue = new List<Object>();
		static Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();

		/// <summary>Exceptions thrown by messages: caught, logged and kept, as the Unity player does.</summary>
		public static List<Exception> exceptions = new List<Exception>();
		/// <summary>Set by Application.Quit once OnApplicationQuit has been sent.</summary>
		public static bool quitRequested;

		/// <summary>Clears the whole scene, the clock and the input, for a fresh start.</summary>
		public static void Reset () {
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			delayedDestroys.Clear();
			destroyQueue.Clear();
			exceptions.Clear();
			quitRequested = false;
			Time.time = 0;
			Time.frameCount = 0;
			Input.Reset();
		}

		/// <summary>A template outside the scene: not found, not updated, never woken.</summary>
		public static GameObject CreatePrefab (string tname) {
			GameObject go = new GameObject(tname);
			go.isPrefab = true;
			return go;
		}

		/// <summary>
		/// One frame: Start for new behaviours, FixedUpdate, OnMouseOver on the object under the
		/// pointer, Update, then the destroys and the one-frame input flags.
		/// </summary>
		public static void Step () {
			Time.deltaTime = Time.fixedDeltaTime;
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live) {
				if (!b.started && Alive(b)) {
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in live) {
				if (Alive(b)) {
					Send(b, "FixedUpdate");
				}
			}
			if (Camera.main != null) {
				Collider2D under = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
				if (under != null) {
					foreach (MonoBehaviour b in under.gameObject.GetComponents<MonoBehaviour>()) {
						if (Alive(b)) {
							Send(b, "OnMouseOver");
						}
					}
				}
			}
			foreach (MonoBehaviour b in live) {
				if (Alive(b)) {
					Send(b, "Update");
				}
			}
			Time.time += Time.deltaTime;
			Time.frameCount++;
			EndOfFrame();
			Input.EndFrame();
		}

		static List<MonoBehaviour> Live () {
			List<MonoBehaviour> ret = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours) {
				if (Alive(b)) {
					ret.Add(b);
				}
			}
			return ret;
		}

		static bool Alive (MonoBehaviour b) {
			return !b.destroyed && !b.destroyPending && !b.owner.destroyPending && b.enabled
				&& b.owner.InScene && b.owner.activeInHierarchy;
		}

		internal static void OnComponentAdded (Component c) {
			if (c is MonoBehaviour mb) {
				behaviours.Add(mb);
			}
			if (c is Collider2D col) {
				colliders.Add(col);
			}
			FillSerializedLists(c);
		}

		/// <summary>As Unity's serializer does, a null public List field becomes an empty list.</summary>
		static void FillSerializedLists (Component c) {
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(c) == null && f.FieldType.IsGenericType
				    && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) {
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
			}
		}

		internal static void Wake (Component c) {
			if (c is MonoBehaviour b && !b.awakened) {
				b.awakened = true;
				Send(b, "Awake");
			}
		}

		/// <summary>Wakes every component of the object and its active children, parents first.</summary>
		internal static void WakeHierarchy (GameObject go) {
			if (!go.activeInHierarchy || !go.InScene) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				Wake(c);
			}
			foreach (Transform child in go.transformComponent.children.ToArray()) {
				WakeHierarchy(child.gameObject);
			}
		}

		/// <summary>Sends a message to one behaviour by name, private methods included.</summary>
		public static void Send (MonoBehaviour b, string message) {
			MethodInfo m = FindMessage(b.GetType(), message);
			if (m == null) {
				return;
			}
			try {
				m.Invoke(b, null);
			} catch (TargetInvocationException e) {
				exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException.ToString());
			}
		}

		static MethodInfo FindMessage (Type type, string message) {
			string key = type.FullName + ":" + message;
			MethodInfo m;
			if (messageCache.TryGetValue(key, out m)) {
				return m;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
					null, Type.EmptyTypes, null);
				if (m != null) {
					break;
				}
			}
			messageCache[key] = m;
			return m;
		}

		/// <summary>OnApplicationQuit goes to every behaviour in the scene, then the host may stop.</summary>
		internal static void Quit () {
			foreach (MonoBehaviour b in Live()) {
				Send(b, "OnApplicationQuit");
			}
			quitRequested = true;
		}

		internal static void Destroy (Object obj, float t) {
			if (ReferenceEquals(obj, null) || obj.destroyed) {
				return;
			}
			if (t > 0) {
				delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
				return;
			}
			obj.destroyPending = true;
			destroyQueue.Add(obj);
		}

		static void EndOfFrame () {
			for (int i = delayedDestroys.Count - 1; i >= 0; i--) {
				if (delayedDestroys[i].Value <= Time.time) {
					Destroy(delayedDestroys[i].Key, 0);
					delayedDestroys.RemoveAt(i);
				}
			}
			List<Object> queue = new List<Object>(destroyQueue);
			destroyQueue.Clear();
			foreach (Object obj in queue) {
				if (obj is GameObject go) {
					if (go.transformComponent.parentTransform != null) {
						go.transformComponent.parentTransform.children.Remove(go.transformComponent);
					}
					DestroyTree(go);
				} else if (obj is Component c && !c.destroyed) {
					c.destroyed = true;
					c.owner.components.Remove(c);
				}
			}
			if (queue.Count > 0) {
				behaviours.RemoveAll(b => b.destroyed);
				colliders.RemoveAll(c => c.destroyed);
				objects.RemoveAll(o => o.destroyed);
			}
		}

		static void DestroyTree (GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			foreach (Transform child in go.transformComponent.children) {
				DestroyTree(child.gameObject);
			}
		}

		/// <summary>
		/// Clones a prefab or scene object with its whole hierarchy. Public and stand-in fields are
		/// copied the way Unity's serializer copies them: references into the original point into the
		/// clone, lists and arrays are copied, private fields of game scripts keep their initial
		/// values. The clone's components wake before this returns.
		/// </summary>
		internal static Object Instantiate (Object original, Vector3 position, Quaternion rotation, int placeIt) {
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.instance);
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component from) {
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			if (placeIt == 1) {
				clone.transformComponent.position = position;
				clone.transformComponent.rotation = rotation;
			} else {
				clone.transformComponent.position = source.transformComponent.position;
			}
			clone.isPrefab = false;
			foreach (Component c in clone.GetComponentsInChildren<Component>(true)) {
				OnComponentAdded(c);
			}
			WakeHierarchy(clone);
			return map[original];
		}

		static GameObject CloneTree (GameObject source, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name);
			go.isPrefab = true;
			go.isActive = source.isActive;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transformComponent] = go.transformComponent;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.owner = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transformComponent.children) {
				GameObject childClone = CloneTree(child.gameObject, map);
				childClone.isPrefab = false;
				childClone.transformComponent.parentTransform = go.transformComponent;
				go.transformComponent.children.Add(childClone.transformComponent);
			}
			return go;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType) {
				bool standIn = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly) {
						continue;
					}
					if (!standIn && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) {
						continue;
					}
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue (object value, Dictionary<Object, Object> map) {
			if (value is Object o) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (value is Array arr && arr.Rank == 1) {
				Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) {
					copy.SetValue(CopyValue(arr.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) {
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			return value;
		}

		sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer instance = new ReferenceComparer();
			public bool Equals (Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode (Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
