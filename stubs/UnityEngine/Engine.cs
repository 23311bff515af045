// Stand-in for the Unity engine's player loop: messages found by name, frames, Invoke, Destroy, Instantiate and
// scene loading. Plain, only what the game's scripts need; the host program drives it with Engine.Step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static bool building;
		// The host's scene builder: called with a scene's name while that scene loads.
		public static Action<string> SceneBuilder;
		static readonly List<Invocation> invokes = new List<Invocation> ();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float rate;
		}

		// One frame: time, pending Starts, Updates, due Invokes, physics, LateUpdates, due Destroys, then a level load.
		public static void Step (float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ())
				Begin (b);
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && IsRunning (b))
					Send (b, "Update");
			RunInvokes ();
			// Physics moves once per frame here, after Update and the due Invokes, by the frame's
			// scaled delta. Unity instead steps physics at a fixed rate before Update and sends
			// FixedUpdate, which this stub never sends.
			Physics2D.Step (Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && IsRunning (b))
					Send (b, "LateUpdate");
			foreach (KeyValuePair<Object, float> d in destroys.ToArray ())
				if (d.Value <= Time.time) {
					destroys.Remove (d);
					DestroyNow (d.Key);
				}
			Input.pressed.Clear ();
			if (Application.pendingLevel != null)
				LoadLevel ();
		}

		static MonoBehaviour[] Behaviours ()
		{
			return objects.SelectMany (go => go.components).OfType<MonoBehaviour> ().ToArray ();
		}

		static bool IsRunning (Behaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
		}

		// Start runs once, before the first Update or trigger message.
		internal static void Begin (MonoBehaviour b)
		{
			if (!b.started && IsRunning (b)) {
				b.started = true;
				Send (b, "Start");
			}
		}

		static MethodInfo Find (Type type, string name, int args)
		{
			string key = type.FullName + "." + name + args;
			if (!methods.TryGetValue (key, out MethodInfo found)) {
				for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == args);
				methods [key] = found;
			}
			return found;
		}

		// Calls a message by name, any visibility, most derived first; an exception is logged and the frame goes on.
		internal static void Send (Component c, string name, params object[] args)
		{
			MethodInfo m = Find (c.GetType (), name, args.Length);
			if (m == null)
				return;
			try {
				m.Invoke (c, args);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
		}

		internal static void Wake (Component c)
		{
			if (!c.awoken) {
				c.awoken = true;
				Send (c, "Awake");
			}
			if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
				Send (c, "OnEnable");
		}

		// Awake and OnEnable when an object becomes active, OnDisable when it stops; children follow.
		internal static void SetLive (GameObject go, bool live)
		{
			if (building)
				return;
			foreach (Component c in go.components.ToArray ())
				if (live)
					Wake (c);
				else if (c.awoken && c is Behaviour b && b.enabled)
					Send (c, "OnDisable");
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					SetLive (child.gameObject, live);
		}

		internal static void AddInvoke (MonoBehaviour target, string method, float time, float rate)
		{
			invokes.Add (new Invocation { target = target, method = method, time = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke (MonoBehaviour target, string method)
		{
			invokes.RemoveAll (i => i.target == target && i.method == method);
		}

		static void RunInvokes ()
		{
			foreach (Invocation i in invokes.Where (i => i.time <= Time.time).OrderBy (i => i.time).ToArray ()) {
				if (!invokes.Contains (i))
					continue;
				if (i.rate > 0 && !i.target.destroyed)
					i.time += i.rate;
				else
					invokes.Remove (i);
				if (!i.target.destroyed)
					Send (i.target, i.method);
			}
		}

		internal static void ScheduleDestroy (Object obj, float t)
		{
			destroys.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
		}

		internal static void DestroyNow (Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray ())
					DestroyNow (child.gameObject);
				foreach (Component c in go.components.ToArray ())
					DestroyNow (c);
				go.transform.parent = null;
				objects.Remove (go);
			} else if (obj is Component c) {
				if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
					Send (c, "OnDisable");
				if (c.awoken)
					Send (c, "OnDestroy");
				c.gameObject.components.Remove (c);
			}
			obj.destroyed = true;
		}

		// Copies a hierarchy with its components' fields; references inside the copied hierarchy point at the copies.
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CopyTree (source, null, map);
			copy.name = source.name + "(Clone)";
			building = wasBuilding;
			foreach (Object c in map.Values.ToArray ())
				if (c is Component && !(c is Transform))
					Remap (c, map);
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			if (copy.activeInHierarchy)
				SetLive (copy, true);
			return map [original];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map [source] = go;
			map [source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform)) {
					Component copy = (Component)c.CloneRaw ();
					copy.gameObject = go;
					copy.awoken = copy.started = false;
					go.components.Add (copy);
					map [c] = copy;
				}
			foreach (Transform child in source.transform.children)
				CopyTree (child.gameObject, go.transform, map);
			return go;
		}

		static void Remap (Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = copy.GetType (); t.Assembly != typeof(Object).Assembly || t.Namespace != "UnityEngine"; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue (copy);
					if (value is Object o && map.TryGetValue (o, out Object mapped))
						f.SetValue (copy, mapped);
					else if (value is Array a && typeof(Object).IsAssignableFrom (a.GetType ().GetElementType ())) {
						Array copied = (Array)a.Clone ();
						for (int i = 0; i < copied.Length; i++)
							if (copied.GetValue (i) is Object e && map.TryGetValue (e, out Object m))
								copied.SetValue (m, i);
						f.SetValue (copy, copied);
					}
				}
		}

		// At the end of the frame: every root not kept is destroyed, the host builds the scene, then it wakes.
		static void LoadLevel ()
		{
			string level = Application.pendingLevel;
			Application.pendingLevel = null;
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null && !go.keep)
					DestroyNow (go);
			Application.loadedLevelName = level;
			int first = objects.Count;
			building = true;
			try {
				SceneBuilder (level);
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.Skip (first).ToArray ())
				if (go.transform.parent == null && go.activeInHierarchy)
					SetLive (go, true);
		}
	}
}
