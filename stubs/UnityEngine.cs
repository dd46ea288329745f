// A plain stand-in for the game engine's scripting API (UnityEngine): objects and components, the frame loop,
// transforms, animation, physics queries, input, prefs and resources. The engine is not rebuilt; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum Space { World, Self }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	// ---------------------------------------------------------------- objects
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool an = Dead(a), bn = Dead(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object b ? this == b : o == null && destroyed; }
		public override int GetHashCode() { return id; }

		public static Object Instantiate(Object original)
		{
			GameObject g = original as GameObject;
			// A prefab loaded through Resources is built again by its factory, so changes made to
			// the loaded template do not reach the copy, unlike Unity, which copies the prefab as
			// it stands.
			if (g != null && g.factory != null)
			{
				GameObject copy = g.factory();
				copy.name = g.name + "(Clone)";
				return copy;
			}
			if (g != null) return GameObject.CloneTree(g);
			Component c = original as Component;
			if (c != null) return ((GameObject)Instantiate(c.gameObject)).GetComponent(c.GetType());
			Object o = original.CloneRaw();
			o.name = original.name + "(Clone)";
			return o;
		}
		internal Object CloneRaw() { Object o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }

		public static void Destroy(Object obj) { if (obj) Engine.pendingDestroy.Add(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene, kept, activeFlag = true;
		internal Func<GameObject> factory;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			inScene = Engine.templateDepth == 0;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (inScene) Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// A missing Renderer is added on first access, so renderer is never null here, unlike
		/// Unity, which gives null for an object without one.
		/// </summary>
		public Renderer renderer { get { return GetComponent<Renderer>() ?? AddComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeFlag; } set { SetActive(value); } }
		internal bool Live { get { return inScene && !destroyed && activeInHierarchy; } }

		public void SetActive(bool value) { ChangeActivity(this, () => activeFlag = value); }
		public void SetActiveRecursively(bool value) { ChangeActivity(this, () => { foreach (GameObject g in Subtree()) g.activeFlag = value; }); }

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (Transform c in transform.children.ToArray())
				foreach (GameObject g in c.gameObject.Subtree()) yield return g;
		}

		// Runs a change and then wakes, enables or disables the behaviours whose object changed activity.
		internal static void ChangeActivity(GameObject root, Action change)
		{
			var before = root.Subtree().Select(g => new KeyValuePair<GameObject, bool>(g, g.Live)).ToList();
			change();
			foreach (var p in before)
				if (p.Key.Live != p.Value)
					foreach (MonoBehaviour mb in p.Key.components.OfType<MonoBehaviour>().ToArray())
						if (p.Value) mb.Disabled(); else mb.Wake();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && inScene)
			{
				Engine.behaviours.Add(mb);
				if (Live) mb.Wake();
			}
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c; return default(T); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => !c.destroyed && TypeNames(c.GetType()).Contains(type));
		}
		static IEnumerable<string> TypeNames(Type t) { for (; t != null; t = t.BaseType) yield return t.Name; }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		}

		public void SendMessage(string methodName) { Send(methodName, null, false, false); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, value != null, false); }
		/// <summary>
		/// The options are ignored, so a message that no behaviour handles is dropped silently,
		/// unlike Unity, where the default RequireReceiver logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName); }
		public void BroadcastMessage(string methodName, object value = null)
		{
			foreach (GameObject g in Subtree().ToArray()) g.SendMessage(methodName, value);
		}
		internal void Send(string method, object arg, bool hasArg, bool evenDisabled)
		{
			if (!Live) return;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				if (!mb.destroyed && (mb.enabled || evenDisabled) && gameObject.Live)
				{
					MethodInfo m = Engine.Pick(mb.GetType(), method, hasArg);
					// A message to a coroutine method starts the coroutine, as the engine does.
					if (m != null && Engine.Call(mb, m, arg, hasArg) is IEnumerator routine) mb.StartCoroutine(routine);
				}
		}

		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.objects)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
				if (i < 0 && (!rooted || t == null)) return g;
			}
			return null;
		}

		// A fresh copy of an object that no factory builds: its hierarchy and components, with references
		// inside the copied hierarchy pointing to the copies.
		internal static GameObject CloneTree(GameObject src)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(c) as Object;
						if ((object)v != null && map.ContainsKey(v)) f.SetValue(c, map[v]);
					}
			if (copy.inScene)
				foreach (GameObject g in copy.Subtree())
					foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
					{
						Engine.behaviours.Add(mb);
						if (g.Live) mb.Wake();
					}
			return copy;
		}
		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, activeFlag = src.activeFlag };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.SetParent(parent, false);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component k = (Component)c.CloneRaw();
				k.gameObject = g;
				k.Cloned();
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform ch in src.transform.children) Copy(ch.gameObject, g.transform, map);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && gameObject.Live) Engine.Fire(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal void Wake()
		{
			if (!awoken) { awoken = true; Engine.Fire(this, "Awake"); }
			if (enabled && !destroyed && gameObject.Live) Engine.Fire(this, "OnEnable");
		}
		internal void Disabled()
		{
			if (awoken && enabled) Engine.Fire(this, "OnDisable");
			StopAllCoroutines();
		}
		internal override void Cloned() { awoken = started = false; }

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Engine.now + time, rate = repeatRate });
		}
		public void CancelInvoke() { Engine.invokes.RemoveAll(p => p.owner == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Any(p => p.owner == this && p.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, frame = Time.frameCount };
			c.stack.Push(routine);
			Engine.coroutines.Add(c);
			c.Advance();
			return c;
		}
		public void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this)) c.done = true; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double wakeAt;
		internal Coroutine waitFor;
		internal bool done;
		internal int frame;

		// Runs the routine up to its next yield; a yielded IEnumerator runs nested at once.
		internal void Advance()
		{
			frame = Time.frameCount;
			wakeAt = 0;
			waitFor = null;
			while (!done)
			{
				if (stack.Count == 0) { done = true; return; }
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Engine.Error(ex, owner, "coroutine"); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				// Any other yield, WaitForEndOfFrame included, resumes in the next frame, unlike
				// Unity, which resumes WaitForEndOfFrame at the end of the same frame.
				if (y is WaitForSeconds) wakeAt = Engine.now + ((WaitForSeconds)y).seconds;
				waitFor = y as Coroutine;
				return;
			}
		}
	}

	// ---------------------------------------------------------------- transform
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform() { }
		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (p == _parent) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			GameObject.ChangeActivity(gameObject, () =>
			{
				if (_parent != null) _parent.children.Remove(this);
				_parent = p;
				if (p != null) p.children.Add(this);
			});
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? local : _parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(localRotation) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}
	}

	// ---------------------------------------------------------------- rendering, audio (state only)
	public class Texture : Object { }
	public class TextAsset : Object { public string text; }
	public class Material : Object { public Texture mainTexture; public Color color = Color.white; }
	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		public Material material { get { return _material ?? (_material = new Material { name = name }); } set { _material = value; } }
		internal override void Cloned() { if (_material != null) _material = (Material)_material.CloneRaw(); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main
		{
			get
			{
				var cams = Engine.objects.Where(g => g.Live).SelectMany(g => g.GetComponents<Camera>()).ToList();
				// With no enabled camera tagged MainCamera, this falls back to the first live
				// camera of any tag, unlike Unity, which gives null.
				return cams.FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera") ?? cams.FirstOrDefault();
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2f + v.x / v.z * f, Screen.height / 2f + v.y / v.z * f, v.z);
		}
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound is made, and isPlaying stays true until Stop is called, unlike Unity, where it
		/// turns false when a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	// ---------------------------------------------------------------- physics
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic, useGravity;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal Rigidbody attachedRigidbody { get { return gameObject.rigidbody; } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		internal Vector3 Center { get { return transform.TransformPoint(center); } }
		internal Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		/// <summary>
		/// Only box colliders take part in raycasts and contacts here, so any other collider is
		/// never hit or touched, unlike Unity, which handles every collider shape.
		/// </summary>
		internal static List<BoxCollider> Boxes()
		{
			var list = new List<BoxCollider>();
			foreach (GameObject g in Engine.objects)
				foreach (Component c in g.components)
				{
					BoxCollider b = c as BoxCollider;
					if (b != null && b.enabled && !b.destroyed && g.Live) list.Add(b);
				}
			return list;
		}

		// A box collider in world space: centre, half extents, rotation.
		class Box
		{
			public BoxCollider c; public Vector3 p, h; public Quaternion r; public Vector3[] ax; public float radius;
			public Box(BoxCollider b)
			{
				c = b; p = b.Center; h = b.Half; r = b.transform.rotation; radius = h.magnitude;
				ax = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
			}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (BoxCollider b in Boxes())
			{
				Box x = new Box(b);
				Quaternion inv = Quaternion.Inverse(x.r);
				Vector3 o = inv * (origin - x.p), d = inv * dir, h = x.h;
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Mathf.Abs(d[i]) < 1e-8f) { miss = Mathf.Abs(o[i]) > h[i]; continue; }
					float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					tmin = Mathf.Max(tmin, t1);
					tmax = Mathf.Min(tmax, t2);
					miss = tmin > tmax;
				}
				if (miss || tmin < 0 || tmin > best) continue;
				best = tmin;
				found = true;
				hitInfo = new RaycastHit { collider = b, distance = tmin, point = origin + dir * tmin };
			}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance);
		}

		// Separating-axis test of two oriented boxes.
		static bool Overlap(Box a, Box b)
		{
			Vector3 d = b.p - a.p;
			if (d.magnitude > a.radius + b.radius) return false;
			var axes = new List<Vector3>(a.ax.Concat(b.ax));
			foreach (Vector3 u in a.ax) foreach (Vector3 v in b.ax) { Vector3 c = Vector3.Cross(u, v); if (c.sqrMagnitude > 1e-6f) axes.Add(c.normalized); }
			foreach (Vector3 l in axes)
			{
				float ea = 0, eb = 0;
				for (int i = 0; i < 3; i++) { ea += a.h[i] * Mathf.Abs(Vector3.Dot(a.ax[i], l)); eb += b.h[i] * Mathf.Abs(Vector3.Dot(b.ax[i], l)); }
				if (Mathf.Abs(Vector3.Dot(d, l)) > ea + eb) return false;
			}
			return true;
		}

		// Enter/exit callbacks for each pair in which at least one collider has a rigidbody.
		internal static void Check()
		{
			var boxes = Boxes().Select(b => new Box(b)).ToList();
			var now = new Dictionary<long, Collider[]>();
			foreach (Box x in boxes)
			{
				BoxCollider a = x.c;
				Rigidbody ra = a.attachedRigidbody;
				if (ra == null) continue;
				foreach (Box y in boxes)
				{
					BoxCollider b = y.c;
					if (b.gameObject == a.gameObject) continue;
					Rigidbody rb = b.attachedRigidbody;
					if (rb != null && b.id < a.id) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && ra.isKinematic && (rb == null || rb.isKinematic)) continue;
					if (Overlap(x, y)) now[Key(a, b)] = new Collider[] { a, b };
				}
			}
			foreach (var p in touching.ToList())
				if (!now.ContainsKey(p.Key) && Alive(p.Value[0]) && Alive(p.Value[1])) Notify(p.Value[0], p.Value[1], "Exit");
			foreach (var p in now)
				if (!touching.ContainsKey(p.Key)) Notify(p.Value[0], p.Value[1], "Enter");
			touching.Clear();
			foreach (var p in now) touching[p.Key] = p.Value;
		}
		static long Key(Collider a, Collider b) { return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id; }
		static bool Alive(Collider c) { return c && c.enabled && c.gameObject.Live; }
		static void Notify(Collider a, Collider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				a.gameObject.Send("OnTrigger" + phase, b, true, true);
				b.gameObject.Send("OnTrigger" + phase, a, true, true);
				return;
			}
			a.gameObject.Send("OnCollision" + phase, new Collision { collider = b }, true, true);
			b.gameObject.Send("OnCollision" + phase, new Collision { collider = a }, true, true);
		}
		internal static void Clear() { touching.Clear(); }
	}

	// ---------------------------------------------------------------- animation
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public AnimationEvent() { }
		public AnimationEvent(float time, string functionName) { this.time = time; this.functionName = functionName; }
	}
	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		internal AnimationEvent[] events = new AnimationEvent[0];
	}
	public class AnimationState
	{
		internal AnimationClip clip;
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		public float speed = 1, time, weight;
		public bool enabled;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		List<string> queue = new List<string>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		// Host API: a clip with its length, wrap mode and events.
		public void AddClip(string name, float length, WrapMode mode = WrapMode.Once, params AnimationEvent[] events)
		{
			states.RemoveAll(s => s.name == name);
			AnimationClip c = new AnimationClip { name = name, length = length, wrapMode = mode, events = events.OrderBy(e => e.time).ToArray() };
			states.Add(new AnimationState { clip = c, wrapMode = mode });
			if (clip == null) clip = c;
		}
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.FirstOrDefault(x => x.name == name);
				// An unknown name silently gets a new one-second clip, so Play and this indexer
				// never fail, unlike Unity, where the indexer gives null and Play returns false.
				if (s == null) { AddClip(name, 1); s = states[states.Count - 1]; }
				return s;
			}
		}
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { return states.Any(s => s.enabled && s.name == name); }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState target = this[name];
			queue.Clear();
			foreach (AnimationState s in states) if (s != target) Halt(s);
			if (!target.enabled) target.time = 0;
			target.enabled = true;
			target.weight = 1;
			return true;
		}
		/// <summary>
		/// The clip starts at once with no blend over fadeLength, unlike Unity's crossfade;
		/// CrossFadeQueued likewise ends in a plain Play.
		/// </summary>
		public void CrossFade(string name, float fadeLength = 0.3f) { Play(name); }
		public AnimationState PlayQueued(string name, QueueMode queueMode = QueueMode.CompleteOthers)
		{
			if (queueMode == QueueMode.PlayNow || !isPlaying) Play(name); else queue.Add(name);
			return this[name];
		}
		public AnimationState CrossFadeQueued(string name, float fadeLength = 0.3f, QueueMode queueMode = QueueMode.CompleteOthers) { return PlayQueued(name, queueMode); }
		public void Stop() { queue.Clear(); foreach (AnimationState s in states) Halt(s); }
		public void Stop(string name) { Halt(this[name]); }
		static void Halt(AnimationState s) { s.enabled = false; s.time = 0; s.weight = 0; }

		internal override void Cloned()
		{
			states = states.Select(s => new AnimationState { clip = s.clip, speed = s.speed, time = s.time, weight = s.weight, enabled = s.enabled, wrapMode = s.wrapMode }).ToList();
			queue = new List<string>(queue);
		}

		// Moves the playing clips on; their events fire by SendMessage as the time passes them.
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.ToArray())
			{
				float from = s.time, to = from + dt * s.speed, len = s.length;
				bool loop = s.wrapMode == WrapMode.Loop, ends = !loop && to >= len;
				if (!s.enabled || dt == 0 || (s.wrapMode == WrapMode.ClampForever && from >= len)) continue;
				var spans = new List<float[]>();
				for (; loop && len > 0 && to >= len; from = 0, to -= len) spans.Add(new[] { from, len });
				spans.Add(new[] { from, Mathf.Min(to, len) });
				float t = s.time = ends ? len : to;
				bool live = true;
				foreach (float[] span in spans)
					foreach (AnimationEvent e in s.clip.events)
						if (live && e.time >= span[0] && (e.time < span[1] || (ends && e.time <= span[1])))
						{
							gameObject.SendMessage(e.functionName);
							live = s.enabled && s.time == t && !destroyed;
						}
				if (!live || !ends || s.wrapMode == WrapMode.ClampForever) continue;
				Halt(s);
				if (isPlaying || queue.Count == 0) continue;
				string next = queue[0];
				List<string> rest = queue.Skip(1).ToList();
				Play(next);
				queue.AddRange(rest);
			}
		}
	}

	// ---------------------------------------------------------------- maths
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return a * d; }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override bool Equals(object o) { return o is Vector2 && x.Equals(((Vector2)o).x) && y.Equals(((Vector2)o).y); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public float this[int i]
		{
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static float Angle(Vector3 from, Vector3 to)
		{
			float den = Mathf.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			return den < 1e-15f ? 0 : Mathf.Acos(Mathf.Clamp(Dot(from, to) / den, -1, 1)) * Mathf.Rad2Deg;
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && x.Equals(((Vector3)o).x) && y.Equals(((Vector3)o).y) && z.Equals(((Vector3)o).z); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			double h = angle * Math.PI / 360, s = Math.Sin(h);
			return new Quaternion((float)(n.x * s), (float)(n.y * s), (float)(n.z * s), (float)Math.Cos(h));
		}
		// Rotates about z, then x, then y, as the engine does.
		public static Quaternion Euler(float x, float y, float z) { return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward); }
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles
		{
			get
			{
				double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m20 = 2 * (x * z - w * y), m00 = 1 - 2 * (y * y + z * z);
				double sx = Math.Max(-1, Math.Min(1, -m12)), ex, ey, ez;
				if (Math.Abs(sx) < 0.999999) { ex = Math.Asin(sx); ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
				else { ex = Math.Sign(sx) * Math.PI / 2; ey = Math.Atan2(-m20, m00); ez = 0; }
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
			set { this = Euler(value); }
		}
		static float Wrap(double rad)
		{
			float a = (float)(rad * 180 / Math.PI % 360);
			if (a < 0) a += 360;
			if (a >= 360 || a == 0) a = 0;
			return a;
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross(upwards, f).normalized;
			if (r.sqrMagnitude < 1e-10f) r = Vector3.Cross(Mathf.Abs(f.y) < 0.9f ? Vector3.up : Vector3.forward, f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z, t = m00 + m11 + m22, s;
			if (t > 0) { s = Mathf.Sqrt(t + 1) * 2; return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4); }
			if (m00 > m11 && m00 > m22) { s = Mathf.Sqrt(1 + m00 - m11 - m22) * 2; return new Quaternion(s / 4, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
			if (m11 > m22) { s = Mathf.Sqrt(1 + m11 - m00 - m22) * 2; return new Quaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m02 - m20) / s); }
			s = Mathf.Sqrt(1 + m22 - m00 - m11) * 2;
			return new Quaternion((m02 + m20) / s, (m12 + m21) / s, s / 4, (m10 - m01) / s);
		}
		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}
		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float x2 = q.x * 2, y2 = q.y * 2, z2 = q.z * 2, xx = q.x * x2, yy = q.y * y2, zz = q.z * z2, xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
			float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
			return new Vector3((1 - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z, (xy + wz) * v.x + (1 - (xx + zz)) * v.y + (yz - wx) * v.z,
				(xz - wy) * v.x + (yz + wx) * v.y + (1 - (xx + yy)) * v.z);
		}
		public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals(object o) { return o is Quaternion && this == (Quaternion)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI, Infinity = float.PositiveInfinity;
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int seed { set { InitState(value); } }
		public static void InitState(int s) { rng = new System.Random(s); }
		internal static void Unseed() { rng = new System.Random(); }
		public static int Range(int min, int max) { return min <= max ? rng.Next(min, max) : min - rng.Next(min - max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	// ---------------------------------------------------------------- time, input, screen, debug
	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
	}

	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
		public Touch(TouchPhase phase, Vector2 position, Vector2 delta)
		{
			this.phase = phase; this.position = position; deltaPosition = delta; fingerId = 0; tapCount = 1; deltaTime = Engine.FrameStep;
		}
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<List<KeyValuePair<KeyCode, bool>>> keyFrames = new List<List<KeyValuePair<KeyCode, bool>>>();
		static readonly Queue<Touch[]> touchFrames = new Queue<Touch[]>();
		static Touch[] current = new Touch[0];
		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }

		// Host API: key changes and touches for the coming frames.
		public static void PressKey(KeyCode key) { Frame(0).Add(new KeyValuePair<KeyCode, bool>(key, true)); Frame(1).Add(new KeyValuePair<KeyCode, bool>(key, false)); }
		public static void HoldKey(KeyCode key) { Frame(0).Add(new KeyValuePair<KeyCode, bool>(key, true)); }
		public static void ReleaseKey(KeyCode key) { Frame(0).Add(new KeyValuePair<KeyCode, bool>(key, false)); }
		public static void QueueTouches(params Touch[] frameTouches) { touchFrames.Enqueue(frameTouches); }
		static List<KeyValuePair<KeyCode, bool>> Frame(int i)
		{
			while (keyFrames.Count <= i) keyFrames.Add(new List<KeyValuePair<KeyCode, bool>>());
			return keyFrames[i];
		}

		internal static void NextFrame()
		{
			down.Clear();
			up.Clear();
			if (keyFrames.Count > 0)
			{
				foreach (var k in keyFrames[0])
					if (k.Value) { if (held.Add(k.Key)) down.Add(k.Key); }
					else if (held.Remove(k.Key)) up.Add(k.Key);
				keyFrames.RemoveAt(0);
			}
			current = touchFrames.Count > 0 ? touchFrames.Dequeue() : new Touch[0];
			if (current.Length > 0) mousePosition = current[0].position;
		}
		internal static void Clear()
		{
			held.Clear(); down.Clear(); up.Clear(); keyFrames.Clear(); touchFrames.Clear();
			current = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed here unless the host sets it, unlike Unity, which reports the
		/// device's screen.
		/// </summary>
		public static int width = 480, height = 320;
	}

	public static class Debug
	{
		static string Text(object m) { return m == null ? "Null" : m.ToString(); }
		/// <summary>
		/// Messages are kept in Engine.Log for the host rather than written to Unity's console.
		/// </summary>
		public static void Log(object message) { Engine.Log.Add(Text(message)); }
		public static void LogWarning(object message) { Engine.Log.Add("Warning: " + Text(message)); }
		public static void LogError(object message) { Engine.Log.Add("Error: " + Text(message)); }
	}

	// ---------------------------------------------------------------- prefs, resources, application
	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in memory and Engine.Reset clears them, unlike Unity, which keeps them
		/// on the device between runs.
		/// </summary>
		static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static IDictionary<string, object> All { get; } = new ReadOnlyDictionary<string, object>(prefs);
		static T Get<T>(string key, T def) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

		// Host API: prefabs built by a factory, and ready-made assets.
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; assets.Remove(path); }
		public static void Register(string path, Object asset) { assets[path] = asset; prefabs.Remove(path); }
		public static void Clear() { assets.Clear(); prefabs.Clear(); }

		public static Object Load(string path)
		{
			Object o;
			if (assets.TryGetValue(path, out o)) return o;
			Func<GameObject> build;
			if (prefabs.TryGetValue(path, out build))
			{
				GameObject template;
				Engine.templateDepth++;
				try { template = build(); }
				finally { Engine.templateDepth--; }
				template.factory = build;
				return assets[path] = template;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(file), stem = Path.GetFileName(file);
			// A path with nothing registered is read from a Resources folder beside the program,
			// by exact file name or else the first file with that stem, and comes back as a
			// TextAsset whatever it holds; Unity loads only assets built into the game.
			if (!File.Exists(file))
				file = Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem) : null;
			return file == null ? null : new TextAsset { name = stem, text = File.ReadAllText(file) };
		}
		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			return type.IsInstanceOfType(o) ? o : null;
		}
		/// <summary>
		/// Nothing is freed here, unlike Unity, which unloads assets that nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Reachability stays as set, unlike Unity, which reports the device's real connection.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// The level changes at the end of the current frame, and its contents come only from the
		/// host's SceneBuilder; without one the scene is just emptied, unlike Unity, which loads
		/// the saved level.
		/// </summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// Quit does nothing here, unlike a Unity player, which exits.
		/// </summary>
		public static void Quit() { }
	}

	// ---------------------------------------------------------------- the host's side: the frame loop
	public static class Engine
	{
		public static float FrameStep = 1f / 30;
		public static Action<string> SceneBuilder;
		public static readonly List<string> Log = new List<string>();
		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(g => !g.destroyed).ToArray(); } }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static string pendingLevel;
		internal static int templateDepth;
		internal static double now;

		internal class Pending { public MonoBehaviour owner; public string method; public double due; public float rate; }

		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroy.Clear();
			pendingLevel = null;
			templateDepth = 0;
			now = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Application.loadedLevelName = "";
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Resources.Clear();
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Physics.Clear();
			Log.Clear();
			Random.Unseed();
		}

		public static void Run(float seconds)
		{
			double t = 0;
			do { Step(); t += FrameStep; } while (t < seconds - 1e-4);
		}

		/// <summary>
		/// FixedUpdate is never called, and bodies move and contacts are checked only after
		/// LateUpdate, once per frame, unlike Unity, which runs physics and FixedUpdate on their
		/// own fixed step before Update.
		/// </summary>
		public static void Step()
		{
			// Every frame takes the same FrameStep, unlike Unity, where deltaTime is the measured
			// time of the last frame.
			Time.deltaTime = FrameStep * Time.timeScale;
			now += Time.deltaTime;
			Time.frameCount++;
			Input.NextFrame();
			MonoBehaviour[] snap = behaviours.ToArray();
			foreach (MonoBehaviour mb in snap)
				if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.Live)
				{
					mb.started = true;
					IEnumerator routine = Fire(mb, "Start") as IEnumerator;
					if (routine != null) mb.StartCoroutine(routine);
				}
			foreach (MonoBehaviour mb in snap) if (Runs(mb)) Fire(mb, "Update");
			RunInvokes();
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.frame == Time.frameCount) continue;
				if (c.owner.destroyed || !c.owner.gameObject.Live) { c.done = true; continue; }
				if ((c.waitFor != null && !c.waitFor.done) || now < c.wakeAt) continue;
				c.Advance();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour mb in snap) if (Runs(mb)) Fire(mb, "LateUpdate");
			foreach (GameObject g in objects.ToArray())
				for (int i = 0; i < g.components.Count; i++)
				{
					Animation a = g.components[i] as Animation;
					Rigidbody r = g.components[i] as Rigidbody;
					if ((a == null && r == null) || g.components[i].destroyed || !g.Live) continue;
					if (a != null && a.enabled) a.Advance(Time.deltaTime);
					if (r == null || r.isKinematic) continue;
					// Bodies move by velocity and gravity alone, with no drag, mass or collision
					// response, unlike Unity's physics.
					if (r.useGravity) r.velocity += Physics.gravity * Time.deltaTime;
					r.transform.position += r.velocity * Time.deltaTime;
				}
			Physics.Check();
			EndOfFrame();
		}

		static bool Runs(MonoBehaviour mb) { return mb.started && mb.enabled && !mb.destroyed && mb.gameObject.Live; }

		static void RunInvokes()
		{
			foreach (Pending p in invokes.Where(p => p.due <= now).OrderBy(p => p.due).ToArray())
			{
				if (p.owner.destroyed) { invokes.Remove(p); continue; }
				while (p.due <= now && p.owner.gameObject.Live && invokes.Contains(p))
				{
					if (p.rate < 0) invokes.Remove(p); else p.due += Math.Max(p.rate, 1e-6);
					MethodInfo m = Methods(p.owner.GetType(), p.method).FirstOrDefault(x => x.GetParameters().Length == 0);
					if (m == null) { Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called."); break; }
					Call(p.owner, m, null, false);
					if (p.rate <= 0) break;
				}
			}
		}

		static void EndOfFrame()
		{
			foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) DestroyNow(g);
			behaviours.RemoveAll(b => b.destroyed);
			Application.loadedLevelName = level;
			if (SceneBuilder != null) SceneBuilder(level);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				if (c is Transform) return;
				Gone(c);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject x in g.Subtree().ToArray())
			{
				foreach (Component c in x.components.ToArray()) Gone(c);
				x.destroyed = true;
				objects.Remove(x);
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			g.transform._parent = null;
		}
		static void Gone(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.gameObject.Live && mb.awoken)
			{
				mb.Disabled();
				Fire(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		// ------------------------------------------------------------ messages by reflection
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// The script methods of that name with at most one parameter, the most derived first.
		internal static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			MethodInfo[] r;
			if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, MethodInfo[]>();
			if (byName.TryGetValue(name, out r)) return r;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			// Methods without a parameter first, so a frame message finds its method at [0].
			return byName[name] = list.OrderBy(m => m.GetParameters().Length).ToArray();
		}
		internal static MethodInfo Pick(Type type, string name, bool hasArg)
		{
			MethodInfo[] ms = Methods(type, name);
			return ms.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms.FirstOrDefault();
		}
		internal static object Fire(MonoBehaviour mb, string name)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			return ms.Length == 0 || ms[0].GetParameters().Length > 0 ? null : Call(mb, ms[0], null, false);
		}
		internal static object Call(MonoBehaviour target, MethodInfo m, object arg, bool hasArg)
		{
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (!hasArg || arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(arg) && arg is IConvertible && (pt.IsPrimitive || pt == typeof(string))) arg = Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture);
				args = new object[] { arg };
			}
			try { return m.Invoke(target, args); }
			catch (Exception e) { Error(e is TargetInvocationException ? e.InnerException : e, target, m.Name); return null; }
		}
		// As the engine does, an exception in a script is logged and the frame goes on.
		internal static void Error(Exception e, Object target, string where)
		{
			string at = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
			Log.Add("Exception: " + e.GetType().Name + ": " + e.Message + " (" + target.GetType().Name + "." + where + ") " + at);
		}
	}
}
