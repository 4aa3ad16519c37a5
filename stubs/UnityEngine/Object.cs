// Stand-in for the game engine: objects, game objects and components, as the scripts in src/ use
// them. Host (Host.cs) is the engine's side that runs them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>Clones a game object with its components and children into the scene.</summary>
		public static Object Instantiate(Object original) {
			// Only game objects are handled, so any other Object fails this cast. Unity also
			// clones a component together with its game object and returns the component's copy.
			GameObject copy = ((GameObject)original).Clone(null);
			Wake(copy);
			return copy;
		}

		static void Wake(GameObject obj) {
			Host.Wake(obj);
			foreach (Transform child in obj.transform) Wake(child.gameObject);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			if (!ReferenceEquals(obj, null)) Host.destroyQueue.Add(obj);
		}

		public static void DestroyObject(Object obj) {
			Destroy(obj);
		}

		static bool IsNull(Object obj) {
			return ReferenceEquals(obj, null) || obj.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object obj) {
			return !IsNull(obj);
		}

		public override bool Equals(object other) {
			return other is Object obj ? this == obj : IsNull(this) && other == null;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal readonly bool inScene;
		bool activeSelf = true;

		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) {
		}

		/// <summary>A game object outside the scene is a prefab: it waits there until instantiated.</summary>
		internal GameObject(string name, bool inScene) {
			this.name = name;
			this.inScene = inScene;
			AddComponent<Transform>();
			if (inScene) Host.objects.Add(this);
		}

		/// <summary>Activating an object wakes its components that have not woken yet.</summary>
		public bool active {
			get { return activeSelf; }
			set {
				activeSelf = value;
				Host.Wake(this);
			}
		}

		internal bool Live {
			get { return inScene && activeSelf && !destroyed; }
		}

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Host.Wake(this);
			return component;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component component in components) {
				if (component is T found && !component.destroyed) return found;
			}
			return null;
		}

		/// <summary>Searches this object first, then its children, depth first.</summary>
		public T GetComponentInChildren<T>() where T : class {
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform) {
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>Finds an active object of the scene by its name.</summary>
		public static GameObject Find(string name) {
			foreach (GameObject obj in Host.objects) {
				// Matches the whole name only; Unity also reads a name containing '/' as a path
				// through the hierarchy.
				if (obj.Live && obj.name == name) return obj;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
			return Host.objects.FindAll(obj => obj.Live && obj.tag == tag).ToArray();
		}

		/// <summary>Calls the method of that name on every script of this active object.</summary>
		public void SendMessage(string methodName, object value = null) {
			if (!Live) return;
			bool received = false;
			foreach (Component component in components.ToArray()) {
				MethodInfo method = Host.FindMethod(component.GetType(), methodName);
				if (component is MonoBehaviour && method != null) {
					Host.Call(component, method, method.GetParameters().Length == 0 ? null : new object[] { value });
					received = true;
				}
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Copies this object, its components and children; a copy without parent keeps the world position and is named as Instantiate names it.</summary>
		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.components.Clear();
			foreach (Component component in components) {
				if (!component.destroyed) copy.components.Add(component.CloneFor(copy));
			}
			if (parent == null) {
				copy.transform.localPosition = transform.position;
			} else {
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Transform child in transform) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : class {
			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}

		internal virtual Component CloneFor(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.awoken = false;
			copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		/// <summary>
		/// The argument is ignored, so AddComponent here never adds the required component, unlike
		/// Unity, which adds it when it is missing.
		/// </summary>
		public RequireComponent(Type requiredComponent) {
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}
}
