// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): a plain replacement that lets the scripts run outside Unity.
// Lifecycle calls, Invoke, coroutines and frames are driven by Host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Destroy with no delay takes effect at once here and calls no OnDestroy, while Unity
		/// waits until the end of the current frame and calls OnDestroy on the scripts.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj == null) return;
			if (t > 0f) Host.DestroyLater(obj, t);
			else if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) c.gameObject.RemoveComponent(c);
			else obj.destroyed = true;
		}

		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }

		/// <summary>
		/// Does nothing in this stub, while Unity keeps the object through later scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = GameObject.CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			GameObject.CopyFields(map);
			Host.Wake(copy);
			return map[original];
		}

		/// <summary>
		/// The rotation is ignored here, since this stub's Transform has no rotation, while Unity
		/// applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			(copy is Component c ? c.transform : ((GameObject)copy).transform).position = position;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool isAsset;
		bool active = true;

		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active) return false;
				Transform parent = transform.parent;
				return parent == null ? !isAsset : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) Host.Wake(this);
			else Host.Sleep(this);
		}

		/// <summary>
		/// Matches only a whole name, while Unity also reads a name with '/' as a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects.ToArray())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			if (activeInHierarchy) Host.Wake(this);
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour b && activeInHierarchy) Host.Disable(b);
			components.Remove(c);
			c.destroyed = true;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			foreach (GameObject go in Tree())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) found.Add(t);
			return found.ToArray();
		}

		/// <summary>This object and everything under it, parents first.</summary>
		internal List<GameObject> Tree()
		{
			var list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].transform.children)
					list.Add(child.gameObject);
			return list;
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!Host.Send(this, methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		internal void DestroyTree()
		{
			if (destroyed) return;
			Host.Sleep(this);
			transform.SetParentRaw(null);
			foreach (GameObject go in Tree())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
				Host.objects.Remove(go);
			}
		}

		internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.SetParentRaw(copy.transform);
			}
			return copy;
		}

		/// <summary>Copies each component's serialized fields to its copy, pointing references into the
		/// copied tree at the copies: public fields of the scripts, all fields of the engine's own types.</summary>
		internal static void CopyFields(Dictionary<Object, Object> map)
		{
			foreach (var pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Non-public fields of the scripts are skipped, even ones that Unity would
						// serialize and copy because they are marked SerializeField.
						if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || (t.Assembly != typeof(Object).Assembly && !f.IsPublic)) continue;
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
					}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour b && gameObject.activeInHierarchy)
				{
					if (value) Host.Wake(gameObject);
					else Host.Disable(b);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, live, started;

		public void Invoke(string methodName, float time) { Host.Schedule(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.Schedule(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Host.invocations.RemoveAll(i => i.target == this); }

		public void CancelInvoke(string methodName) { Host.invocations.RemoveAll(i => i.target == this && i.method == methodName); }

		/// <summary>
		/// Each resume comes one frame later whatever the routine yields, while Unity waits as the
		/// yielded value says, such as a WaitForSeconds; this stub also returns nothing where Unity
		/// returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) Host.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}

		public void StopAllCoroutines() { Host.coroutines.RemoveAll(c => c.Key == this); }
	}

	public class Transform : Component
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		/// <summary>The parent's position plus the local position scaled by the parent's scale.</summary>
		public Vector3 position
		{
			// No rotation enters here, while Unity also turns the local position by the parent's
			// rotation.
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale); }
		}

		/// <summary>Setting the parent keeps the world position and scale, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position, scale = lossyScale;
				bool was = gameObject.activeInHierarchy;
				SetParentRaw(value);
				position = world;
				localScale = value == null ? scale : Divide(scale, value.lossyScale);
				if (was && !gameObject.activeInHierarchy) Host.Sleep(gameObject);
				if (!was && gameObject.activeInHierarchy) Host.Wake(gameObject);
			}
		}

		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		internal void SetParentRaw(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray()) child.parent = null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
