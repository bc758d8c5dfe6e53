// Stand-in of the Unity engine: the player loop (Awake/OnEnable/Start/Update/LateUpdate, coroutines, Invoke,
// SendMessage, destruction, scene loads) and the blank placeholders given to scene content that was not written.
// PlayerLoop itself is the stand-in's handle for the start (host/) and the tests; it is not a Unity type.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Behaviour> toStart = new List<Behaviour>();
		static readonly List<Component> deferred = new List<Component>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int deferring;
		internal static bool Building;
		static bool inFrame;
		static string sceneToLoad;
		static AsyncOperation sceneOperation;

		/// <summary>Where PlayerPrefs are kept.</summary>
		public static string PrefsPath = Path.Combine(Environment.CurrentDirectory, "playerprefs.json");
		/// <summary>Where Resources.Load finds the game's data files.</summary>
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool QuitRequested;
		public static string LoadedScene;

		/// <summary>Runs the action inside the next frame; safe from any thread.</summary>
		public static void Post(Action action) { posted.Enqueue(action); }

		/// <summary>Registers a scene: the action creates its objects and scripts.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void LoadScene(string name)
		{
			if (inFrame) sceneToLoad = name; else LoadNow(name);
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			sceneOperation = new AsyncOperation();
			LoadScene(name);
			return sceneOperation;
		}

		static void LoadNow(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
				if (!Kept(root)) DestroyNow(root);
			LoadedScene = name;
			deferring++;
			Building = true;
			int from = deferred.Count;
			try { build(); } finally { deferring--; Building = false; }
			List<Component> created = deferred.Skip(from).ToList();
			deferred.RemoveRange(from, created.Count);
			foreach (Component c in created) if (c is MonoBehaviour && c.GetType().Assembly.GetName().Name == "Assembly-CSharp") Fill(c, c.GetType(), c.gameObject, 0);
			foreach (Component c in created) Refresh(c);
			if (sceneOperation != null) { sceneOperation.done = true; sceneOperation = null; }
		}

		static bool Kept(GameObject go)
		{
			for (int i = 0; go != null && i < 64; i++)
			{
				GameObject root = go.transform.root.gameObject;
				if (root.kept) return true;
				go = root.keeper;
			}
			return false;
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame()
		{
			inFrame = true;
			try
			{
				Time.Advance();
				// only what was handed in before this frame: a reply to a request sent now comes in a later frame
				Action action;
				for (int n = posted.Count; n > 0 && posted.TryDequeue(out action); n--) Guard(action);
				while (toStart.Count > 0)
				{
					Behaviour b = toStart[0];
					toStart.RemoveAt(0);
					if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
					b.started = true;
					IEnumerator routine = Call(b, "Start") as IEnumerator;
					if (routine != null) StartRoutine((MonoBehaviour)b, routine, null);
				}
				Each("Update");
				foreach (Coroutine co in routines.ToArray()) if (!co.done && co.ready()) Step(co);
				routines.RemoveAll(co => co.done);
				foreach (Timer t in timers.ToArray())
				{
					if (t.due > Time.time || !timers.Contains(t)) continue;
					if (t.repeat < 0) timers.Remove(t); else t.due += Math.Max(t.repeat, 0.0001f);
					Guard(t.action);
				}
				Each("LateUpdate");
				if (sceneToLoad != null) { string name = sceneToLoad; sceneToLoad = null; LoadNow(name); }
				PlayerPrefs.Flush();
			}
			finally { inFrame = false; }
		}

		/// <summary>Clears every object, routine and scene (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); routines.Clear(); timers.Clear(); toStart.Clear(); deferred.Clear(); scenes.Clear();
			Action ignored;
			while (posted.TryDequeue(out ignored)) { }
			sceneToLoad = null; sceneOperation = null; LoadedScene = null; QuitRequested = false;
			PlayerPrefs.Reload();
		}

		/// <summary>Sends OnApplicationQuit to every script and saves PlayerPrefs.</summary>
		public static void Quit()
		{
			foreach (Behaviour b in Live(false).SelectMany(o => o.components).OfType<Behaviour>().ToList()) Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
			QuitRequested = true;
		}

		static void Each(string message)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.started && !b.destroyed && b.isActiveAndEnabled && Method(b.GetType(), message) != null) Call(b, message);
				}
		}

		public static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }
		}

		internal static object Call(Component c, string message, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), message);
			object result = null;
			if (m != null) Guard(() => result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args));
			return result;
		}

		static MethodInfo Method(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) methods[key] = m = FindMethod(type, name, null);
			return m;
		}

		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
			{
				MethodInfo[] found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				MethodInfo best = found.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1) &&
					(value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) ?? found.FirstOrDefault();
				if (best != null) return best;
			}
			return null;
		}

		internal static void Send(GameObject go, string methodName, object value, bool requireReceiver)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = FindMethod(mb.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				Guard(() => m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }));
			}
			if (!received && requireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> Live(bool realFirst)
		{
			IEnumerable<GameObject> live = objects.Where(o => !o.destroyed);
			return realFirst ? live.OrderBy(o => o.placeholder) : live;
		}

		internal static void Added(Component c)
		{
			if (deferring > 0) deferred.Add(c); else Refresh(c);
		}

		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.AllComponents(true)) Refresh(c);
		}

		internal static void Refresh(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed || deferring > 0 && deferred.Contains(c)) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.isActiveAndEnabled && !b.enabledCalled)
			{
				b.enabledCalled = true;
				Call(b, "OnEnable");
				if (!b.started) toStart.Add(b);
			}
			else if (!b.isActiveAndEnabled && b.enabledCalled)
			{
				b.enabledCalled = false;
				Call(b, "OnDisable");
			}
			if (!active) StopRoutines(b as MonoBehaviour, r => true);
		}

		// ---- coroutines and timers

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, name = name };
			co.stack.Push(routine);
			routines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.owner.destroyed) { co.done = true; return; }
				IEnumerator top = co.stack.Peek();
				bool moved = false;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				int frame = Time.frameCount;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				// WaitForEndOfFrame and any other yielded value fall to the last case and resume
				// in the next frame's coroutine step, after Update. Unity resumes
				// WaitForEndOfFrame at the end of the same frame.
				if (y is WaitForSeconds) { float due = Time.time + ((WaitForSeconds)y).seconds; co.ready = () => Time.time >= due; }
				else if (y is Coroutine) { Coroutine inner = (Coroutine)y; co.ready = () => inner.done; }
				else if (y is AsyncOperation) { AsyncOperation op = (AsyncOperation)y; co.ready = () => op.isDone; }
				else if (y is WWW) { WWW www = (WWW)y; co.ready = () => www.isDone; }
				else co.ready = () => Time.frameCount > frame;
				return;
			}
		}

		internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			if (owner == null) return;
			foreach (Coroutine co in routines.Where(r => r.owner == (object)owner && which(r))) co.done = true;
		}

		internal static void Schedule(float delay, Action action)
		{
			timers.Add(new Timer { due = Time.time + delay, repeat = -1, action = action });
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float time, float repeat)
		{
			MethodInfo m = FindMethod(owner.GetType(), methodName, null);
			if (m == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called."); return; }
			timers.Add(new Timer { owner = owner, name = methodName, due = Time.time + time, repeat = repeat,
				action = () => { if (!owner.destroyed) m.Invoke(owner, null); } });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			timers.RemoveAll(t => t.owner == (object)owner && (methodName == null || t.name == methodName));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			return timers.Any(t => t.owner == (object)owner && t.name == methodName);
		}

		class Timer { public MonoBehaviour owner; public string name; public float due, repeat; public Action action; }

		// ---- destruction and copies

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.Skip(1).ToArray()) DestroyNow(c);
				go.transform.parent = null;
				go.transform.destroyed = go.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			// Destroying a Transform on its own is silently ignored here; Unity logs an error that
			// destroying the Transform component is not allowed.
			if (comp is Transform) return;
			Behaviour b = comp as Behaviour;
			if (b != null)
			{
				if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
				if (b.awoken) Call(b, "OnDestroy");
				StopRoutines(b as MonoBehaviour, r => true);
				timers.RemoveAll(t => t.owner == (object)b);
			}
			if (comp != null) comp.gameObject.components.Remove(comp);
			obj.destroyed = true;
		}

		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original)
		{
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				// An Object outside the scene is copied field by field, so arrays, lists and other
				// references inside it are shared with the original. Unity's Instantiate copies
				// serialized data, which gives the copy its own arrays and lists.
				Object copy = (Object)memberwise.Invoke(original, null);
				copy.destroyed = false;
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> copies = new List<Component>();
			deferring++;
			int from = deferred.Count;
			GameObject clone;
			try
			{
				clone = CloneTree(go, map, copies);
				clone.name = go.name + "(Clone)";
				clone.keeper = go.keeper;
				foreach (Component c in copies) Remap(c, map);
			}
			finally { deferring--; deferred.RemoveRange(from, deferred.Count - from); }
			foreach (Component c in copies) Refresh(c);
			return original is GameObject ? clone : (Object)map[original];
		}

		static GameObject CloneTree(GameObject go, Dictionary<object, object> map, List<Component> copies)
		{
			GameObject clone = new GameObject(go.name) { placeholder = go.placeholder, blanks = go.blanks, tag = go.tag, layer = go.layer };
			clone.activeSelf_ = go.activeSelf_;
			map[go] = clone;
			map[go.transform] = clone.transform;
			foreach (Component c in go.components.Skip(1))
			{
				// The memberwise copy takes every field, private and non-serialized ones included,
				// whereas Unity's Instantiate copies only serialized fields. Remap later gives the
				// copy its own arrays and generic lists, but nested serializable class instances
				// stay shared with the original.
				Component copy = (Component)memberwise.Invoke(c, null);
				copy.gameObject_ = clone;
				copy.destroyed = false;
				Behaviour b = copy as Behaviour;
				if (b != null) b.awoken = b.started = b.enabledCalled = false;
				clone.components.Add(copy);
				copies.Add(copy);
				deferred.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in go.transform.children)
			{
				GameObject childClone = CloneTree(child.gameObject, map, copies);
				childClone.transform.parent = clone.transform;
				childClone.transform.localPosition = child.localPosition;
			}
			clone.transform.localPosition = go.transform.localPosition;
			clone.transform.localScale = go.transform.localScale;
			clone.transform.localRotation = go.transform.localRotation;
			return clone;
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(c.GetType(), typeof(Component)))
			{
				object v = f.GetValue(c);
				object mapped;
				if (v is Object && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
				else if (v is Array) f.SetValue(c, ((Array)v).Clone());
				else if (v is IList && v.GetType().IsGenericType)
				{
					IList list = (IList)Activator.CreateInstance(v.GetType());
					foreach (object item in (IList)v) list.Add(item != null && map.TryGetValue(item, out mapped) ? mapped : item);
					f.SetValue(c, list);
				}
			}
		}

		static IEnumerable<FieldInfo> Fields(Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		// ---- placeholders for scene content that was not written

		internal static GameObject Placeholder(string name, GameObject keeper)
		{
			return new GameObject(name) { placeholder = true, blanks = true, keeper = keeper };
		}

		static void Fill(object target, Type type, GameObject keeper, int depth)
		{
			foreach (FieldInfo f in Fields(type, typeof(MonoBehaviour)))
			{
				if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(HideInInspector), false)) continue;
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
				Type ft = f.FieldType;
				object v = f.GetValue(target);
				bool serializableClass = ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false)
					&& ft.Assembly != typeof(object).Assembly && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null;
				if (v != null && !(v is Object && !(Object)v))
				{
					if (serializableClass && depth < 8) Fill(v, ft, keeper, depth + 1);
					continue;
				}
				if (ft == typeof(string)) v = "";
				else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
				else if (ft == typeof(GameObject)) v = Placeholder(f.Name, keeper);
				else if (typeof(Component).IsAssignableFrom(ft))
				{
					// Unity leaves an unassigned reference null. Here, a field of one of the
					// game's own script types gets the first such component on any live object,
					// wherever that object sits. A field of an engine component type gets that
					// component on a new placeholder.
					if (ft.Assembly.GetName().Name == "Assembly-CSharp")
						v = objects.Where(o => !o.destroyed).SelectMany(o => o.components).FirstOrDefault(ft.IsInstanceOfType);
					else if (!ft.IsAbstract) v = Placeholder(f.Name, keeper).GetComponent(ft);
				}
				else if (typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
				{
					Object asset = (Object)Activator.CreateInstance(ft);
					asset.name = f.Name;
					v = asset;
				}
				else if (ft == typeof(AnimationCurve)) v = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
				else if (serializableClass && depth < 8)
				{
					v = Activator.CreateInstance(ft);
					Fill(v, ft, keeper, depth + 1);
				}
				if (v != null) f.SetValue(target, v);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Func<bool> ready = () => true;
		internal bool done;
		internal bool Has(IEnumerator routine) { return stack.Contains(routine); }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
		/// <summary>
		/// Progress jumps from 0 straight to 1; Unity reports intermediate values while loading, up
		/// to 0.9 before activation.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		/// <summary>
		/// This flag is ignored and the scene always activates. In Unity, false holds the load at
		/// 0.9 progress with isDone false until it is set back to true.
		/// </summary>
		public bool allowSceneActivation = true;
	}
}
