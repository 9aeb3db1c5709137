// Stand-in for the Unity engine: the host. What Unity's editor and player do around the scripts
// (the scene, frames, coroutines, scene loads, prefab assets, input) is here; nothing in src/ uses it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static string pendingLevel;
		internal static int frame;

		/// <summary>What Application.LoadLevel runs for each scene name.</summary>
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>What Resources.Load returns for a GameObject path.</summary>
		public static Dictionary<string, GameObject> Assets = new Dictionary<string, GameObject>();
		/// <summary>Keys held down, set by the host.</summary>
		public static HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		/// <summary>The mouse (or finger), set by the host.</summary>
		public static bool MouseHeld;
		public static Vector3 MousePosition;
		internal static bool mouseHeldBefore;
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Empty scene, cleared registries, time 0. The prefs are cleared too, unless keepSavedPrefs:
		/// then only what was written by PlayerPrefs.Save() comes back (a restart of the game).</summary>
		public static void Reset(bool keepSavedPrefs = false)
		{
			foreach (GameObject g in roots.ToArray()) DestroyNow(g);
			roots.Clear(); kept.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			Scenes.Clear(); Assets.Clear(); Keys.Clear();
			MouseHeld = mouseHeldBefore = false; MousePosition = Vector3.zero;
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			pendingLevel = null; frame = 0;
			Application.loadedLevelName = "";
			Time.time = 0; Time.deltaTime = 1f / 30;
			PlayerPrefs.Restart(keepSavedPrefs);
			Random.InitState(0);
		}

		/// <summary>A new prefab asset: outside the scene, never found, no life cycle.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			MarkPrefab(g);
			return g;
		}

		/// <summary>One frame: Start, Update, coroutines, invokes, then the end of the frame.</summary>
		public static void Frame(float dt = 1f / 30)
		{
			frame++;
			Time.deltaTime = dt;
			Time.time += dt;
			List<MonoBehaviour> live = SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in live)
				if (Running(b) && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live)
				if (Running(b) && b.started) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.startFrame < frame && c.Ready()) Step(c);
			foreach (var inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || inv.at > Time.time) continue;
				invokes.Remove(inv);
				if (inv.owner) Method(inv.owner.GetType(), inv.method).Invoke(inv.owner, null);
			}
			foreach (var d in destroys.ToArray())
				if (d.at <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
			mouseHeldBefore = MouseHeld;
			if (pendingLevel != null) LoadNow();
		}

		/// <summary>Frames for the given simulated seconds.</summary>
		public static void Run(float seconds, float dt = 1f / 30)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Frame(dt);
		}

		// ---- scene ----
		internal static void AddRoot(GameObject g) { if (!roots.Contains(g)) roots.Add(g); }
		internal static void RemoveRoot(GameObject g) { roots.Remove(g); }
		internal static void MarkPrefab(GameObject g) { foreach (GameObject c in Walk(g, true)) c.isPrefab = true; }
		internal static bool InScene(GameObject g) { return !g.isPrefab && !g.destroyed; }
		internal static void KeepOnLoad(Object o) { GameObject g = o as GameObject ?? (o as Component)?.gameObject; if (g) kept.Add(g.transform.root.gameObject); }

		internal static IEnumerable<GameObject> Walk(GameObject g, bool includeInactive)
		{
			if (g.destroyed || (!includeInactive && !g.activeSelf)) yield break;
			yield return g;
			foreach (Transform c in g.transform.children.ToArray())
				foreach (GameObject d in Walk(c.gameObject, includeInactive)) yield return d;
		}
		internal static IEnumerable<GameObject> SceneObjects()
		{
			return roots.ToArray().Where(r => !r.isPrefab).SelectMany(r => Walk(r, false));
		}
		internal static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject r in roots.ToArray())
				{
					if (r.isPrefab || !r.activeSelf || r.destroyed || r.name != parts[0]) continue;
					Transform t = r.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return SceneObjects().FirstOrDefault(g => g.name == name);
		}
		internal static Transform TransformOf(Object o) { return o as Transform ?? (o as GameObject)?.transform ?? ((Component)o).transform; }

		// ---- life cycle ----
		internal static bool Running(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy && InScene(b.gameObject); }

		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}
		internal static void Activate(GameObject g)
		{
			foreach (GameObject o in Walk(g, false).ToList())
				foreach (Component c in o.components.ToArray())
					if (c is Behaviour b && !b.destroyed)
					{
						if (!b.awoken) Wake(b);
						else if (b.enabled) Call(b, "OnEnable");
					}
		}
		internal static void Deactivate(GameObject g)
		{
			List<GameObject> all = Walk(g, true).ToList();
			StopCoroutines(c => all.Contains(c.Owner.gameObject));
			foreach (GameObject o in all)
				foreach (Component c in o.components.ToArray())
					if (c is Behaviour b && b.awoken && b.enabled) Call(b, "OnDisable");
		}

		internal static MethodInfo Method(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
				if (m != null) return m;
			}
			return null;
		}
		internal static void Call(Component c, string name)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return;
			object r = m.Invoke(c, null);
			// Any message called here that returns an IEnumerator is run as a coroutine, including
			// Awake, OnEnable, OnDisable and OnDestroy. Unity lets only Start act as a coroutine
			// in this way.
			if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object o, float t) { destroys.Add((o, Time.time + t)); }
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in g.components.ToArray()) DestroyComponent(c);
				g.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				roots.Remove(g); kept.Remove(g);
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
			else o.destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.awoken && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
			if (c is Behaviour b2 && b2.awoken) Call(b2, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour mb) { StopCoroutines(x => x.Owner == mb); invokes.RemoveAll(i => i.owner == mb); }
		}

		// ---- scene loads ----
		internal static void LoadLevel(string name) { pendingLevel = name; }
		static void LoadNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject r in roots.ToArray())
				if (!r.isPrefab && !kept.Contains(r)) DestroyNow(r);
			Application.loadedLevelName = name;
			if (Scenes.TryGetValue(name, out Action build)) build();
			else Debug.Log("LoadLevel " + name + ": no scene registered, the scene stays empty");
		}

		// ---- coroutines and invokes ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { Owner = owner, startFrame = frame };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			while (true)
			{
				if (!c.Owner || !c.Owner.gameObject.activeInHierarchy) { Finish(c); return; }
				IEnumerator top = c.stack.Peek();
				bool more;
				more = top.MoveNext();
				if (!coroutines.Contains(c)) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.Wait(y);
				c.startFrame = frame;
				return;
			}
		}
		static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }
		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.Where(x => which(x)).ToList()) Finish(c);
		}
		internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			RectTransform st = (RectTransform)src.transform, ct = (RectTransform)copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			ct.localPosition = st.localPosition;
			if (InScene(copy) && copy.activeInHierarchy) Activate(copy);
			return map[original];
		}
		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag };
			g.activeSelf_ = src.activeSelf_;
			map[src] = g;
			RectTransform s = (RectTransform)src.transform, t = (RectTransform)g.transform;
			t.localPosition = s.localPosition; t.localScale = s.localScale; t.localRotation = s.localRotation;
			t.sizeDelta = s.sizeDelta; t.pivot = s.pivot;
			map[s] = t;
			foreach (Component c in src.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in s.children.ToArray())
			{
				if (child.destroyed) continue;
				GameObject cg = CopyTree(child.gameObject, map);
				RemoveRoot(cg);
				cg.transform.SetParentRaw(t);
			}
			return g;
		}
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					// For game scripts, only public fields reach the clone. A private field marked
					// SerializeField keeps the value the new instance was constructed with,
					// whereas Unity's Instantiate copies it.
					if (!engine && !f.IsPublic) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			if (from is Behaviour b) ((Behaviour)to).enabledRaw = b.enabled;
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return !(o is null) && map.TryGetValue(o, out Object n) ? n : v;
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				if (a.Rank == 1) for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour Owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal int startFrame;
		internal bool done;
		object waitOn;
		float waitUntil;

		internal void Wait(object y)
		{
			waitOn = y;
			if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
		}
		internal bool Ready()
		{
			// Once its wait condition is met, a coroutine resumes on the next frame's coroutine
			// pass, after every Start and Update, because Step records the current frame in
			// startFrame.
			if (waitOn is WaitForSeconds) return Time.time >= waitUntil - 1e-4f;
			if (waitOn is WWW www) return www.WaitDone();
			if (waitOn is Coroutine c) return c.done;
			return true;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
