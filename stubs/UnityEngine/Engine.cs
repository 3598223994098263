// Stand-in for Unity's player loop and scene manager: own code that lets the scripts run in a console
// host. Engine is not Unity API; the host and the tests drive frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int buildingAsset;
		internal static bool building;
		internal static string activeScene = "", pendingScene;
		static float fixedTime;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds an object tree that is not in any scene (a prefab), as Instantiate's original.</summary>
		public static GameObject BuildAsset(Func<GameObject> build)
		{
			buildingAsset++;
			try { return build(); } finally { buildingAsset--; }
		}

		/// <summary>Drops every object, coroutine and pending load, and rewinds the clock.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear();
			Time.time = 0; Time.timeScale = 1; fixedTime = 0; pendingScene = null; activeScene = "";
			Input.Clear();
		}

		/// <summary>Loads a scene at once (the first scene of a run).</summary>
		public static void Open(string name) { pendingScene = name; LoadPending(); }

		public static IEnumerable<GameObject> Live() { return objects.ToList(); }

		/// <summary>Runs frames of 1/60 s until the given game time has passed.</summary>
		public static void Advance(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += 1f / 60f) Frame();
		}

		public static void Frame(float dt = 1f / 60f)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in Behaviours()) StartIfDue(mb);
			float frameDelta = Time.deltaTime;
			while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Behaviours()) Call(mb, "FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;
			foreach (MonoBehaviour mb in Behaviours()) { StartIfDue(mb); Call(mb, "Update"); }
			foreach (Coroutine c in coroutines.ToList()) Resume(c);
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "LateUpdate");
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingScene != null) LoadPending();
		}

		static void LoadPending()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
			activeScene = name;
			int first = objects.Count;
			building = true;
			try { scenes[name](); } finally { building = false; }
			foreach (GameObject g in objects.Skip(first).ToList())
				if (g.transform.parent == null && g.activeInHierarchy) AwakeTree(g);
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToList())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToList())
						if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) list.Add(mb);
			return list;
		}

		static void StartIfDue(MonoBehaviour mb)
		{
			if (mb.started || !mb.awoken || !mb.isActiveAndEnabled || destroyQueue.Contains(mb) || destroyQueue.Contains(mb.gameObject)) return;
			mb.started = true;
			Call(mb, "Start");
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static void AwakeTree(GameObject g)
		{
			if (g.destroyed || !g.activeSelf) return;
			foreach (Component c in g.components.ToList())
				if (c is MonoBehaviour mb && !g.destroyed) Awake(mb);
			foreach (Transform child in g.transform.children.ToList()) AwakeTree(child.gameObject);
		}

		/// <summary>Calls a lifecycle method by name, the most derived declaration first, private ones too.</summary>
		internal static void Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null || mb.destroyed) return;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
				if (r is IEnumerator e) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException); }
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				if (found != null) break;
			}
			return methods[(type, name)] = found;
		}

		public static readonly List<Exception> errors = new List<Exception>();
		public static void Report(Exception ex)
		{
			errors.Add(ex);
			Debug.LogError(ex);
			Console.Error.WriteLine(ex.GetType().Name + ": " + ex.Message + " " + ex.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		/// <summary>Runs a coroutine to its next yield once what it waits for has come.</summary>
		static void Resume(Coroutine c)
		{
			if (!coroutines.Contains(c)) return;
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); return; }
			if (c.wait is WaitForSeconds && Time.time < c.until) return;
			if (c.wait is WaitUntil wu && !wu.predicate()) return;
			try
			{
				while (c.routine.MoveNext())
				{
					c.wait = c.routine.Current;
					if (c.wait is WaitForSeconds ws) c.until = Time.time + ws.seconds;
					if (!(c.wait is WaitUntil w) || !w.predicate()) return;
				}
			}
			catch (Exception ex) { Report(ex); }
			coroutines.Remove(c);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (obj is Component comp)
			{
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		/// <summary>Unity's serializer leaves no serialized List or string null.</summary>
		internal static void SerializerDefaults(Component c)
		{
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						yield return f;
		}

		/// <summary>Instantiate: a deep copy of the tree, references inside it re-pointed at the copy.</summary>
		internal static Object Clone(Object original, bool place = false, Vector3 position = default, Quaternion rotation = default)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			if (place) { copy.transform.position = position; copy.transform.rotation = rotation; }
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					foreach (FieldInfo f in SerializedFields(from.GetType()))
						f.SetValue(pair.Value, CopyValue(f.GetValue(from), map));
			if (copy.activeInHierarchy && !building) AwakeTree(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent == null ? g.name + "(Clone)" : g.name, g.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.tag = g.tag;
			copy.activeSelf_ = g.activeSelf_;
			Transform t = copy.transform;
			t.localPosition = g.transform.localPosition; t.localRotation = g.transform.localRotation; t.localScale = g.transform.localScale;
			if (g.transform is RectTransform r) ((RectTransform)t).sizeDelta = r.sizeDelta;
			if (parent != null) t.SetParent(parent, false);
			foreach (Component c in g.components)
				if (!(c is Transform)) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Component c in g.components)
				if (c is Behaviour b) ((Behaviour)map[c]).enabled = b.enabled;
			foreach (Transform child in g.transform.children) CopyTree(child.gameObject, t, map);
			return copy;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Delegate d) return d.Target is Object t && map.TryGetValue(t, out Object bound) ? Delegate.CreateDelegate(d.GetType(), bound, d.Method) : d;
			if (v.GetType().IsValueType || v.GetType().GetConstructor(Type.EmptyTypes) == null) return v;
			if (v is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType(), v is Array a ? new object[] { a.Length } : new object[0]);
				for (int i = 0; i < list.Count; i++)
					if (v is Array) copy[i] = CopyValue(list[i], map); else copy.Add(CopyValue(list[i], map));
				return copy;
			}
			// Any class with a parameterless constructor is deep-copied here, whether or not it is
			// marked [Serializable]. Unity's Instantiate copies only types its serializer accepts.
			object clone = Activator.CreateInstance(v.GetType());
			for (Type t = v.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(clone, CopyValue(f.GetValue(v), map));
			return clone;
		}
	}

	public enum LoadSceneMode { Single, Additive }
	public struct Scene
	{
		public string name { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame, dropping every object not kept by DontDestroyOnLoad.</summary>
		public static void LoadScene(string name) { Engine.pendingScene = name; }
		/// <summary>
		/// The returned operation has no progress or completion state, unlike Unity's. The load
		/// still happens at the end of the frame whether or not it is awaited.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string name) { LoadScene(name); return new AsyncOperation(); }
		/// <summary>
		/// The mode is ignored: Additive also drops every object not kept by DontDestroyOnLoad,
		/// unlike Unity, where an additive load keeps the scenes already loaded.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) { return LoadSceneAsync(name); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction { }
}
