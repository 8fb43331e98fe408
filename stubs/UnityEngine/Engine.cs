// Stand-in for the engine's player loop: the live objects, Awake/OnEnable/Start/Update dispatch, coroutines,
// Instantiate, Destroy and scene loading. The console host drives it with Step and registers the scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenesByName = new Dictionary<string, Action>();
		static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int loading;
		static string pendingLoad;
		internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		/// <summary>Folder holding Assets/ (Resources.Load and the level tools read below it).</summary>
		public static string RootDir = System.IO.Directory.GetCurrentDirectory();
		public static bool QuitRequested;

		internal static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed) yield return go;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>Destroys every object as the engine does (OnDisable, OnDestroy) and drops coroutines and scenes: a fresh engine, for tests.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Live())
				if (go.transform.parent == null) DestroyObject(go);
			objects.Clear();
			coroutines.Clear();
			scenesByName.Clear();
			sceneNames.Clear();
			asyncLoads.Clear();
			keysDown.Clear();
			pendingLoad = null;
			loading = 0;
			QuitRequested = false;
			Time.time = 0;
			Application.loadedLevelName = string.Empty;
			PlayerPrefs.Reload();
		}

		public static void RegisterScene(int index, string name, Action build)
		{
			sceneNames[index] = name;
			scenesByName[name] = build;
		}

		internal static string SceneName(int index) { return sceneNames.TryGetValue(index, out string n) ? n : null; }
		internal static void RequestLoad(string name) { pendingLoad = name; }

		/// <summary>Unloads the scene's objects (those kept on load stay) and builds the named one.</summary>
		public static void LoadScene(string name)
		{
			if (!scenesByName.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: not in the build list");
				return;
			}
			foreach (GameObject go in Live())
				if (go.transform.parent == null && !go.keepOnLoad && !go.isAsset) DestroyObject(go);
			Application.loadedLevelName = name;
			BeginLoad();
			build();
			EndLoad();
		}

		/// <summary>While loading, Awake and OnEnable wait until the scene is built, as the engine sets every field first.</summary>
		public static void BeginLoad() { loading++; }

		public static void EndLoad()
		{
			if (--loading > 0) return;
			foreach (GameObject go in Live())
				if (go.activeInHierarchy) Wake(go);
		}

		/// <summary>Marks an object as a prefab: it is kept out of the scene (no messages, not found) and only cloned.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isAsset = true;
			return go;
		}

		static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || go.destroyed || !go.activeInHierarchy) return;
				if (c is MonoBehaviour mb && !mb.awoken) TurnOn(mb);
			}
		}

		/// <summary>A script coming on: Awake the first time, then OnEnable when it is enabled.</summary>
		static void TurnOn(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Invoke(mb, "Awake", null);
			}
			if (mb.enabled && !mb.destroyed) Invoke(mb, "OnEnable", null);
		}

		internal static void Added(Component c)
		{
			if (loading == 0 && c.gameObject.activeInHierarchy && c is MonoBehaviour mb) TurnOn(mb);
		}

		/// <summary>Runs a change to the hierarchy or active flags and sends OnEnable/OnDisable (and a first Awake) to what it turned on or off.</summary>
		internal static void ChangeActivation(GameObject go, Action change)
		{
			List<GameObject> tree = new List<GameObject>();
			Flatten(go, tree);
			bool[] before = tree.ConvertAll(o => o.activeInHierarchy).ToArray();
			change();
			if (loading > 0) return;
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == before[i]) continue;
				if (now)
				{
					foreach (Component c in tree[i].components.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed) TurnOn(mb);
				}
				else
				{
					coroutines.RemoveAll(r => r.owner.gameObject == tree[i]);
					foreach (Component c in tree[i].components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken && mb.enabled && !mb.destroyed) Invoke(mb, "OnDisable", null);
				}
			}
		}

		static void Flatten(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) Flatten(child.gameObject, list);
		}

		internal static void DestroyObject(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				List<GameObject> tree = new List<GameObject>();
				Flatten(go, tree);
				foreach (GameObject g in tree)
				{
					if (g.activeInHierarchy)
						foreach (Component c in g.components.ToArray())
							if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Invoke(mb, "OnDisable", null);
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken) Invoke(mb, "OnDestroy", null);
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					coroutines.RemoveAll(r => r.owner.gameObject == g);
				}
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				objects.RemoveAll(g => g.destroyed);
			}
			else if (o is Component c)
			{
				if (c is Transform)
				{
					DestroyObject(c.gameObject);
					return;
				}
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.enabled && c.gameObject.activeInHierarchy) Invoke(mb, "OnDisable", null);
					Invoke(mb, "OnDestroy", null);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				coroutines.RemoveAll(r => r.owner == c);
			}
		}

		// ---------- messages ----------

		internal static MethodInfo FindMethod(Type t, string name, int args)
		{
			if (methods.TryGetValue((t, name, args), out MethodInfo found)) return found;
			MethodInfo best = null;
			for (Type k = t; k != null && best == null; k = k.BaseType)
				foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == args) { best = m; break; }
					if (n == 0 && best == null) best = m;
				}
			methods[(t, name, args)] = best;
			return best;
		}

		/// <summary>Calls a method by name, private ones too, with the value when it takes one; false when there is none.</summary>
		internal static bool Invoke(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 1);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
			try
			{
				m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + mb.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace);
			}
			return true;
		}

		// ---------- frame ----------

		/// <summary>One frame: Start for new scripts, FixedUpdate, coroutines, Update, LateUpdate, then a requested scene load.</summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			// Unity keeps fixedDeltaTime as its own setting, 0.02 seconds by default, and may run
			// FixedUpdate zero or several times in a frame. This stub sets it to the frame step
			// and runs FixedUpdate exactly once per frame.
			Time.fixedDeltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started)
				{
					mb.started = true;
					Invoke(mb, "Start", null);
				}
			Tick("FixedUpdate");
			// Coroutines resume before Update here. Unity resumes those waiting on null or
			// WaitForSeconds after Update, just before LateUpdate.
			RunCoroutines();
			Tick("Update");
			Tick("LateUpdate");
			keysDown.Clear();
			foreach (AsyncOperation op in asyncLoads.ToArray())
			{
				if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
				if (op.progress >= 0.9f) op.progress = 0.9f;
				if (op.progress == 0.9f && op.allowSceneActivation)
				{
					asyncLoads.Remove(op);
					LoadScene(op.sceneName);
					op.progress = 1f;
					op.isDone = true;
				}
			}
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				LoadScene(name);
			}
		}

		/// <summary>The application goes to the background (true) or comes back (false): OnApplicationPause to every script.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours()) Invoke(mb, "OnApplicationPause", paused);
		}

		/// <summary>A frame message to every script on, skipping one that an earlier script of the frame switched off.</summary>
		static void Tick(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Invoke(mb, message, null);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed) list.Add(mb);
			return list;
		}

		// ---------- coroutines ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, methodName = methodName };
			co.stack.Push(routine);
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines.FindAll(r => r.owner == owner && r.methodName == methodName))
				co.done = true;
			coroutines.RemoveAll(r => r.done);
		}

		static bool Waiting(Coroutine co)
		{
			switch (co.waitFor)
			{
				case WaitForSeconds _: return Time.time < co.resumeAt;
				case WWW w: return !w.isDone;
				case AsyncOperation op: return !op.isDone;
				case Coroutine inner: return !inner.done;
				default: return false;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) continue;
				if (co.waitFor is null || !Waiting(co)) Advance(co);
			}
			coroutines.RemoveAll(r => r.done || r.owner.destroyed);
		}

		static void Advance(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine of " + co.owner.GetType().Name + "\n" + e.StackTrace);
					more = false;
					co.stack.Clear();
					break;
				}
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.waitFor = y;
				if (y is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
				return;
			}
			co.done = true;
		}

		// ---------- Instantiate ----------

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			BeginLoad();
			GameObject copy = CloneTree(source, null, map, pairs);
			foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
			copy.name = source.name + "(Clone)";
			EndLoad();
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject go = new GameObject(src.name);
			go.SetActiveQuiet(src.activeSelf);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localRotation = src.transform.localRotation;
			if (parent != null)
			{
				go.transform.parentT = parent;
				parent.children.Add(go.transform);
			}
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
			for (Type k = from.GetType(); k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != null; k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unity skips public fields marked NonSerialized, and readonly ones, and gives
					// the clone its own copy of a serializable class value. This stub copies those
					// fields too. It copies arrays and generic lists, but leaves any other
					// non-Unity object shared by reference between original and clone.
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !typeof(Delegate).IsAssignableFrom(f.FieldType);
					if (serialized) f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
