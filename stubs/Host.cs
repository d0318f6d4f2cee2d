// Stand-in for the Unity player loop: the host side that a scene loader, the example and the tests
// drive. It keeps the scene, calls the scripts' lifecycle methods as Unity does, runs frames on a
// fixed time step, delivers Invoke, coroutines, delayed Destroy and mouse events, and prints what
// the game logs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Where logs, sounds and alerts go; one line each.</summary>
		public static Action<string> Output = Console.WriteLine;

		/// <summary>Game time of one frame, in seconds.</summary>
		public const float FrameTime = 0.02f;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invocations = new List<Invocation>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static readonly List<KeyValuePair<Object, double>> laterDestroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool loading;
		static GameObject pressed;
		internal static double now;
		internal static int frame, downFrame = -1, upFrame = -1;
		internal static bool held;
		internal static Vector3 pointer;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
		}

		/// <summary>Starts a new play session: empty scene, empty PlayerPrefs, the scripts' static
		/// fields cleared (as a domain reload does), time at zero. Objects made until Load are the
		/// scene being loaded: no script runs before Load.</summary>
		public static void Begin()
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			objects.Clear();
			invocations.Clear();
			coroutines.Clear();
			laterDestroys.Clear();
			PlayerPrefs.DeleteAll();
			Vectrosity.VectorLine.lines.Clear();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.IsSubclassOf(typeof(MonoBehaviour)) && !t.ContainsGenericParameters)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
			now = 0;
			frame = 0;
			downFrame = upFrame = -1;
			held = false;
			pressed = null;
			QuitRequested = false;
			loading = true;
		}

		/// <summary>Ends loading: Awake and OnEnable on every active object, in the order made.</summary>
		public static void Load()
		{
			loading = false;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Wake(go);
		}

		/// <summary>Makes an object that is a prefab: outside the scene until instantiated.</summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject(name) { isAsset = true };
		}

		/// <summary>Every live object of the scene, active or not, in the order made.</summary>
		public static GameObject[] Objects()
		{
			return objects.FindAll(go => !go.transform.root.gameObject.isAsset).ToArray();
		}

		public static float Time { get { return (float)now; } }

		/// <summary>Moves the pointer to a world position.</summary>
		public static void Point(float x, float y)
		{
			Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f));
			pointer = new Vector3(screen.x, screen.y, 0f);
		}

		/// <summary>Presses or releases the pointer's button; the next frame sees it.</summary>
		public static void Press(bool down)
		{
			if (held == down) return;
			held = down;
			if (down) downFrame = frame + 1;
			else upFrame = frame + 1;
		}

		public static void Wait(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !QuitRequested; n--) Step();
		}

		/// <summary>One frame: mouse events, Start and Update, due invocations, coroutines, delayed
		/// destroys.</summary>
		public static void Step()
		{
			frame++;
			now += FrameTime;
			if (downFrame == frame)
			{
				pressed = UnderPointer();
				if (pressed != null) Send(pressed, "OnMouseDown");
			}
			else if (held && pressed != null) Send(pressed, "OnMouseDrag");
			if (upFrame == frame && pressed != null)
			{
				Send(pressed, "OnMouseUp");
				pressed = null;
			}
			List<MonoBehaviour> running = Enabled<MonoBehaviour>().FindAll(b => b.live);
			foreach (MonoBehaviour b in running)
				if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in running)
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update", null);
			while (true)
			{
				Invocation next = null;
				foreach (Invocation i in invocations)
					if (i.due <= now + 1e-6 && (next == null || i.due < next.due)) next = i;
				if (next == null) break;
				if (next.rate > 0f) next.due += next.rate;
				else invocations.Remove(next);
				if (next.target.destroyed) invocations.Remove(next);
				else Call(next.target, next.method, null);
			}
			foreach (var routine in coroutines.ToArray())
				if (coroutines.Contains(routine) && !routine.Value.MoveNext()) coroutines.Remove(routine);
			foreach (var later in laterDestroys.ToArray())
				if (later.Value <= now + 1e-6)
				{
					laterDestroys.Remove(later);
					Object.Destroy(later.Key);
				}
		}

		/// <summary>The enabled components of a kind on the active objects of the scene, in the order made.</summary>
		internal static List<T> Enabled<T>() where T : Behaviour
		{
			var list = new List<T>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T b && b.enabled) list.Add(b);
			return list;
		}

		internal static void Schedule(MonoBehaviour target, string method, float time, float rate)
		{
			invocations.Add(new Invocation { target = target, method = method, due = now + time, rate = rate });
		}

		internal static void DestroyLater(Object obj, float t)
		{
			laterDestroys.Add(new KeyValuePair<Object, double>(obj, now + t));
		}

		/// <summary>Awake (once) and OnEnable on the enabled scripts of the active objects in this tree.</summary>
		internal static void Wake(GameObject root)
		{
			if (loading) return;
			foreach (GameObject go in root.Tree())
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour b) || !go.activeInHierarchy || b.destroyed) continue;
					if (!b.awoken)
					{
						b.awoken = true;
						Call(b, "Awake", null);
					}
					if (b.enabled && !b.live && go.activeInHierarchy)
					{
						b.live = true;
						Call(b, "OnEnable", null);
					}
				}
		}

		/// <summary>OnDisable on the scripts of this tree that were enabled; their coroutines stop.</summary>
		internal static void Sleep(GameObject root)
		{
			foreach (GameObject go in root.Tree())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b)
					{
						Disable(b);
						coroutines.RemoveAll(r => r.Key == b);
					}
		}

		internal static void Disable(MonoBehaviour b)
		{
			if (!b.live) return;
			b.live = false;
			Call(b, "OnDisable", null);
		}

		/// <summary>Calls the method on each script of the object; false when none has it.</summary>
		internal static bool Send(GameObject go, string method, object value = null)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed) received |= Call(b, method, value);
			return received;
		}

		/// <summary>Calls a method of the script by name, public or not, with no argument or one;
		/// false when the script has no such method. An exception is printed, as Unity logs it, and
		/// the frame goes on.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			string key = b.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) { method = m; break; }
				methods[key] = method;
			}
			if (method == null) return false;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				args[0] = value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
				if (args[0] == null && type.IsValueType) args[0] = Activator.CreateInstance(type);
			}
			try
			{
				method.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				Output("exception: " + inner.GetType().Name + ": " + inner.Message + " in " + b.GetType().Name + "." + name + "\n" + inner.StackTrace);
			}
			return true;
		}

		/// <summary>The object whose collider is under the pointer, nearest the camera: 2D boxes that
		/// hold the point, 3D boxes that the camera's ray meets.</summary>
		static GameObject UnderPointer()
		{
			Camera camera = Camera.main;
			if (camera == null) return null;
			Vector3 world = camera.ScreenToWorldPoint(pointer);
			Collider2D flat = Physics2D.OverlapPoint(world);
			float nearest = flat == null ? float.MaxValue : flat.transform.position.z;
			if (Physics.Raycast(camera.ScreenPointToRay(pointer), out RaycastHit hit) && hit.point.z < nearest) return hit.collider.gameObject;
			return flat == null ? null : flat.gameObject;
		}
	}
}
