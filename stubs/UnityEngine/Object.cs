// Stand-in of the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
// The scene graph is plain objects; the player loop that drives them is in PlayerLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return base.GetHashCode(); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override bool Equals(object other) { return this == (other as Object); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) PlayerLoop.Schedule(t, () => PlayerLoop.DestroyNow(obj));
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) PlayerLoop.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original) { return PlayerLoop.Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = PlayerLoop.Clone(original);
			GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
			if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
			return copy;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			return PlayerLoop.Live(false).Where(o => o.activeInHierarchy)
				.SelectMany(o => type == typeof(GameObject) ? new Object[] { o } : o.components.Where(type.IsInstanceOfType).ToArray())
				.ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool kept;           // kept across scene loads (DontDestroyOnLoad)
		internal bool placeholder;    // blank stand-in for scene content that was not written
		internal bool blanks;         // answers missing children and components with blanks: placeholders and the scenes' objects
		internal GameObject keeper;   // a placeholder lives as long as the object whose script referred to it
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			blanks = PlayerLoop.Building;
			AddComponent<Transform>();
			PlayerLoop.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			activeSelf_ = value;
			PlayerLoop.Refresh(this);
		}

		internal IEnumerable<Component> AllComponents(bool children)
		{
			foreach (Component c in components.ToArray()) yield return c;
			if (children)
				foreach (Transform t in transform.children.ToArray())
					foreach (Component c in t.gameObject.AllComponents(true)) yield return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject_ = this;
			components.Add(c);
			PlayerLoop.Added(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			Component c = components.FirstOrDefault(type.IsInstanceOfType);
			if (c == null && blanks && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) c = AddComponent(type);
			return c;
		}
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>()
		{
			T found = AllComponents(true).Where(c => c.gameObject.activeInHierarchy).OfType<T>().FirstOrDefault();
			return found != null ? found : blanks ? GetComponent<T>() : found;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			T[] found = AllComponents(true).Where(c => includeInactive || c.gameObject.activeInHierarchy).OfType<T>().ToArray();
			return found.Length == 0 && blanks && GetComponent<T>() != null ? new[] { GetComponent<T>() } : found;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { PlayerLoop.Send(this, methodName, value, true); }

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			return PlayerLoop.Live(true).Where(o => o.activeInHierarchy && o.name == path[0])
				.Select(o => path.Length == 1 ? o.transform : o.transform.Find(string.Join("/", path.Skip(1))))
				.Where(t => t != null).Select(t => t.gameObject).FirstOrDefault();
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return PlayerLoop.Live(false).Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject gameObject_;
		public GameObject gameObject { get { return gameObject_; } }
		public Transform transform { get { return gameObject_.transform; } }
		public override string name { get { return gameObject_.name; } set { gameObject_.name = value; } }
		public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }
		public Collider collider { get { return gameObject_.collider; } }

		public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject_.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject_.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject_.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject_.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject_.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { gameObject_.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject_.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabled_ = true;
		internal bool awoken, started, enabledCalled;
		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (enabled_ == value) return;
				enabled_ = value;
				PlayerLoop.Refresh(this);
			}
		}
		public bool isActiveAndEnabled { get { return enabled_ && gameObject_ != null && gameObject_.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return PlayerLoop.StartRoutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
		}
		public void StopCoroutine(string methodName) { PlayerLoop.StopRoutines(this, r => r.name == methodName); }
		public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopRoutines(this, r => r.Has(routine)); }
		public void StopCoroutine(Coroutine routine) { PlayerLoop.StopRoutines(this, r => r == routine); }
		public void StopAllCoroutines() { PlayerLoop.StopRoutines(this, r => true); }

		public void Invoke(string methodName, float time) { PlayerLoop.Invoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.Invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parent_;
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parent_; }
			set
			{
				// A parent change keeps only the world position. localRotation and localScale stay
				// as they are, so world rotation and scale change. Unity's parent setter and
				// SetParent keep all three in world space.
				Vector3 world = position;
				if (parent_ != null) parent_.children.Remove(this);
				parent_ = value;
				if (value != null) value.children.Add(this);
				position = world;
				if (gameObject_ != null && !gameObject_.destroyed) PlayerLoop.Refresh(gameObject_);
			}
		}
		public void SetParent(Transform p) { parent = p; }
		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 position
		{
			// Positions only add up the parents' local offsets and ignore parent rotation and
			// scale, whereas Unity transforms localPosition by them. For example, a child at local
			// (1, 0, 0) under a parent at (5, 0, 0) that is turned 90 degrees about y is at (6, 0,
			// 0) here.
			get { return parent_ == null ? localPosition : parent_.position + localPosition; }
			set { localPosition = parent_ == null ? value : value - parent_.position; }
		}
		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			// Setting rotation writes localRotation directly. Under a rotated parent, the world
			// rotation read back is then parent.rotation * value, not value as in Unity. The
			// eulerAngles setter goes through here too.
			set { localRotation = value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
		/// <summary>
		/// Both points are only shifted by the world position; Unity also applies this transform's
		/// rotation and scale.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 position) { return position - this.position; }
		public Vector3 TransformPoint(Vector3 position) { return position + this.position; }
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.children.FirstOrDefault(c => c.name == part);
				if (next == null && t.gameObject.blanks)
				{
					next = PlayerLoop.Placeholder(part, t.gameObject).transform;
					next.parent = t;
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
	}
}
