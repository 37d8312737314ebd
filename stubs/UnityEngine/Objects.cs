// Stand-in for the game engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. A destroyed object compares equal to null, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objName;
		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Unity includes the namespace in the type part, as in "(UnityEngine.GameObject)", while
		/// this stub uses the bare type name.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
				if (go.activeSelf && !go.destroyed)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects)
				if (go.activeSelf && !go.destroyed)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, (Vector3?)position, rotation);
		}
		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			Material m = original as Material;
			if (m != null) return new Material(m);
			GameObject go = original as GameObject;
			// Only a Material or a GameObject can be copied in this stub, and any other object, a
			// component included, throws ArgumentException. Unity instead copies a component's
			// whole GameObject and returns the matching component of the copy.
			if (go == null) throw new ArgumentException("Instantiate: " + original);
			GameObject copy = Cloner.Clone(go);
			copy.name = go.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			copy.AwakeTree();
			return copy;
		}
	}

	/// <summary>Copies a hierarchy with its components; references inside it point to the copy.</summary>
	static class Cloner
	{
		public static GameObject Clone(GameObject src)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> all = new List<GameObject>();
			GameObject copy = CopyObject(src, null, map, all);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Value is Component && !(pair.Value is Transform))
					CopyFields(pair.Key, pair.Value, map);
			return copy;
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> all)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			Transform t = go.transform;
			map[src.transform] = t;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (parent != null) t.SetParentLocal(parent);
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children.ToArray())
				CopyObject(child.gameObject, t, map, all);
			return go;
		}

		/// <summary>
		/// The engine's own components keep all their state; a script keeps its serialized fields
		/// (public or SerializeField, not NonSerialized), the rest as its constructor left them.
		/// </summary>
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.DeclaringType == typeof(MonoBehaviour)) continue;
					bool engine = f.DeclaringType.Assembly == typeof(Object).Assembly;
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType);
					if (engine || serialized) f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			Component c = dst as Component;
			if (c != null) c.CloneFrom((Component)src);
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (map.TryGetValue(v, out m)) return m;
			Array a = v as Array;
			if (a != null && a.Rank == 1) {
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			// A value that is not in the map comes back as the same reference, so a List or a
			// nested serializable class is shared between the original and the clone here. Unity's
			// serialization gives the clone its own copy of these.
			return v;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		/// <summary>This object's own flag, as the engine of this era has it.</summary>
		public bool active {
			get { return activeSelf; }
			set {
				if (activeSelf == value) return;
				activeSelf = value;
				if (value) {
					if (!Engine.building) foreach (Component c in components.ToArray()) Engine.Awaken(c);
				} else foreach (Component c in components) { MonoBehaviour mb = c as MonoBehaviour; if (mb != null) mb.StopAllCoroutines(); }
			}
		}
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform t in transform.children.ToArray()) t.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeSelf && !Engine.building && !(c is Transform)) Engine.Awaken(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>
		/// Only a whole name matches in this stub, while Unity also takes a path with slashes such
		/// as parent/child.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.activeSelf && !go.destroyed && go.name == name) return go;
			return null;
		}

		internal void AwakeTree()
		{
			if (Engine.building) return;
			foreach (Component c in components.ToArray()) if (activeSelf) Engine.Awaken(c);
			foreach (Transform t in transform.children.ToArray()) t.gameObject.AwakeTree();
		}
		internal void DestroyTree()
		{
			foreach (Transform t in transform.children.ToArray()) t.gameObject.DestroyTree();
			foreach (Component c in components) { c.destroyed = true; MonoBehaviour mb = c as MonoBehaviour; if (mb != null) mb.StopAllCoroutines(); }
			if (transform.parent != null) transform.parent.children.Remove(transform);
			destroyed = true;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Collider collider { get { return gameObject.collider; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		/// <summary>Copies the engine-side state of an instantiated component.</summary>
		internal virtual void CloneFrom(Component src) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so setting it calls no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal float wakeAt;
		internal bool done;
		internal int frame;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Invocation> invokes = new List<Invocation>();

		internal class Invocation { public string method; public float at, repeat; }

		internal object Call(string method, params object[] args)
		{
			MethodInfo m = Engine.FindMethod(GetType(), method, args.Length);
			return m == null ? null : m.Invoke(this, args.Length == 0 ? null : args);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			Coroutine c = StartCoroutine((IEnumerator)Call(methodName));
			c.methodName = methodName;
			return c;
		}
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			coroutines.Add(c);
			Engine.Step(c);
			return c;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines) if (c.methodName == methodName) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time) { invokes.Add(new Invocation { method = methodName, at = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Invocation { method = methodName, at = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Exists(i => i.method == methodName); }
		public bool IsInvoking() { return invokes.Count > 0; }

		public static void print(object message) { Debug.Log(message); }

	}

	/// <summary>
	/// Unlike Unity's Transform, this one cannot be used with foreach to go over its children.
	/// </summary>
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentT;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentT; }
			// Keeps the world position and rotation but not the world scale, while Unity's parent
			// setter also tries to keep the world scale.
			set {
				Vector3 p = position; Quaternion r = rotation;
				SetParentLocal(value);
				position = p; rotation = r;
			}
		}
		internal void SetParentLocal(Transform p)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
		}

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return parentT == null ? w : parentT.TransformPoint(w);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			Vector3 l = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(l.x, localScale.x), Div(l.y, localScale.y), Div(l.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public void LookAt(Transform target) { if (target) LookAt(target.position); }
		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
