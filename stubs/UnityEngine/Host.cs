// Stand-in for the game engine: Host is the engine's own side, which the scripts never see. It
// keeps the scene, runs the frames, loads levels, takes the player's input and keeps what the
// scripts asked of the device.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Host {
		/// <summary>Seconds a frame; each frame has one fixed step.</summary>
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<KeyValuePair<string, bool>> levelsToLoad = new List<KeyValuePair<string, bool>>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>Called with the empty root object, named like the level, that a load makes, so the host can fill it.</summary>
		public static Action<GameObject> SceneLoaded;
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		public static readonly List<AudioClip> PlayedSounds = new List<AudioClip>();
		public static AndroidJavaObject CurrentActivity;

		static Host() {
			Reset();
		}

		public static RuntimePlatform Platform {
			get { return Application.platform; }
			set { Application.platform = value; }
		}

		/// <summary>An empty scene with the defaults back; saved preferences stay.</summary>
		public static void Reset() {
			foreach (GameObject obj in objects.ToArray()) DestroyNow(obj);
			objects.Clear();
			destroyQueue.Clear();
			levelsToLoad.Clear();
			startQueue.Clear();
			SceneLoaded = null;
			OpenedUrls.Clear();
			QuitRequested = false;
			PlayedSounds.Clear();
			CurrentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.targetFrameRate = -1;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Screen.width = 640;
			Screen.height = 960;
			Screen.showCursor = true;
			Screen.lockCursor = false;
			Screen.orientation = ScreenOrientation.Unknown;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			AudioListener.pause = false;
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
			Input.acceleration = Vector3.zero;
			Input.mousePosition = Vector3.zero;
			ClearInput();
		}

		/// <summary>A prefab: an object kept out of the scene until it is instantiated.</summary>
		public static GameObject Prefab(string name) {
			return new GameObject(name, false);
		}

		/// <summary>
		/// Per frame: pending Start calls in creation order, FixedUpdate and the rigidbodies' step
		/// unless time stands still, Update, animations, then the destroys and loads of the frame.
		/// </summary>
		public static void Frame(int count = 1) {
			for (int i = 0; i < count; i++) {
				Time.deltaTime = FrameTime * Time.timeScale;
				Time.time += Time.deltaTime;
				Time.realtimeSinceStartup += FrameTime;
				RunStarts();
				if (Time.timeScale > 0) {
					RunScripts("FixedUpdate");
					MoveRigidbodies();
				}
				RunScripts("Update");
				foreach (GameObject obj in objects.ToArray()) {
					Animation animation = obj.animation;
					if (obj.Live && animation != null && animation.enabled) animation.Advance(Time.deltaTime);
				}
				EndOfFrame();
				ClearInput();
			}
		}

		/// <summary>Mouse button 0 on desktop platforms, a touch that begins on mobile ones.</summary>
		public static void Click(Vector2 screenPoint) {
			if (Platform == RuntimePlatform.IPhonePlayer || Platform == RuntimePlatform.Android) {
				Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = screenPoint } };
			} else {
				Input.mouseDown = true;
				Input.mousePosition = screenPoint;
			}
		}

		public static void PressKey(KeyCode key) {
			Input.keysDown.Add(key);
		}

		/// <summary>An axis such as "Mouse X" moves for the next frame only.</summary>
		public static void SetAxis(string axisName, float value) {
			Input.axes[axisName] = value;
		}

		/// <summary>The device's acceleration, kept until tilted again.</summary>
		public static void Tilt(Vector3 acceleration) {
			Input.acceleration = acceleration;
		}

		static void ClearInput() {
			Input.mouseDown = false;
			Input.touches = new Touch[0];
			Input.keysDown.Clear();
			Input.axes.Clear();
		}

		/// <summary>Awake for the scripts of an active object of the scene that have not woken yet.</summary>
		internal static void Wake(GameObject obj) {
			if (!obj.Live) return;
			foreach (Component component in obj.components.ToArray()) {
				if (component.awoken) continue;
				component.awoken = true;
				if (component is MonoBehaviour script) {
					startQueue.Add(script);
					Send(script, "Awake");
				}
			}
		}

		static void RunStarts() {
			for (bool ran = true; ran; ) {
				ran = false;
				foreach (MonoBehaviour script in startQueue.ToArray()) {
					if (script.destroyed) {
						startQueue.Remove(script);
					} else if (script.gameObject.Live && script.enabled) {
						startQueue.Remove(script);
						script.started = true;
						Send(script, "Start");
						ran = true;
					}
				}
			}
		}

		static void RunScripts(string methodName) {
			foreach (GameObject obj in objects.ToArray()) {
				foreach (Component component in obj.components.ToArray()) {
					if (obj.Live && component is MonoBehaviour script && script.enabled && script.started && !script.destroyed) {
						Send(script, methodName);
					}
				}
			}
		}

		static void MoveRigidbodies() {
			float step = FrameTime * Time.timeScale;
			foreach (GameObject obj in objects.ToArray()) {
				Rigidbody body = obj.rigidbody;
				if (obj.Live && body != null && !body.isKinematic) {
					body.velocity = body.velocity + Physics.gravity * step;
					obj.transform.position = obj.transform.position + body.velocity * step;
				}
			}
		}

		static void EndOfFrame() {
			Object[] destroyed = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object obj in destroyed) {
				if (obj is GameObject gameObject) {
					DestroyNow(gameObject);
				} else if (obj is Component component) {
					component.destroyed = true;
					component.gameObject.components.Remove(component);
				}
			}
			KeyValuePair<string, bool>[] loads = levelsToLoad.ToArray();
			levelsToLoad.Clear();
			foreach (KeyValuePair<string, bool> level in loads) {
				if (!level.Value) {
					foreach (GameObject obj in objects.ToArray()) DestroyNow(obj);
				}
				GameObject root = new GameObject(level.Key);
				if (SceneLoaded != null) SceneLoaded(root);
			}
		}

		static void DestroyNow(GameObject obj) {
			if (obj.destroyed) return;
			foreach (Transform child in obj.transform) DestroyNow(child.gameObject);
			if (obj.transform.parent != null) obj.transform.parent.children.Remove(obj.transform);
			foreach (Component component in obj.components) component.destroyed = true;
			obj.destroyed = true;
			objects.Remove(obj);
		}

		/// <summary>The method of that name on the script's class or the nearest base class that has one.</summary>
		internal static MethodInfo FindMethod(Type type, string methodName) {
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, methodName);
			if (!methods.TryGetValue(key, out MethodInfo found)) {
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; found == null && t != null; t = t.BaseType) {
					found = Array.Find(t.GetMethods(flags), m => m.Name == methodName && m.GetParameters().Length <= 1);
				}
				methods[key] = found;
			}
			return found;
		}

		static void Send(MonoBehaviour script, string methodName) {
			MethodInfo method = FindMethod(script.GetType(), methodName);
			if (method != null && method.GetParameters().Length == 0) Call(script, method, null);
		}

		/// <summary>Calls into a script; what the script throws comes out as it is.</summary>
		internal static void Call(Component target, MethodInfo method, object[] args) {
			try {
				method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
