// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform):
// plain, only what the game's scripts and the other stand-ins call. The frames themselves are run by Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal Object CloneRaw () { return (Object)MemberwiseClone (); }

		static bool Alive (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		// A destroyed object compares equal to null and converts to false, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			if (!Alive (a) || !Alive (b))
				return Alive (a) == Alive (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return Alive (o); }

		public override bool Equals (object o) { return o is Object other ? this == other : o == null && !Alive (this); }

		public override int GetHashCode () { return id; }

		/// <summary>
		/// Unity also appends the type name in brackets; this stub returns the name alone.
		/// </summary>
		public override string ToString () { return name; }

		public static void Destroy (Object obj, float t = 0f) { Engine.ScheduleDestroy (obj, t); }

		public static Object Instantiate (Object original) { return Engine.Clone (original, null, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone (original, position, rotation);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keep = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			T[] found = FindObjectsOfType<T> ();
			return found.Length > 0 ? found [0] : null;
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			List<T> found = new List<T> ();
			// Only components are matched, so asking for GameObject finds nothing here, while
			// Unity returns the active GameObjects.
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t)
							found.Add (t);
			return found.ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool keep;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Engine.SetLive (this, value);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			if (!Engine.building && activeInHierarchy)
				Engine.Wake (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					return t;
			return default(T);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// Any string is accepted as a tag, and a tag that no object has gives null. Unity
			// throws for a tag that is not defined in the project.
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		public bool CompareTag (string value) { return gameObject.tag == value; }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				if (awoken && gameObject.activeInHierarchy)
					Engine.Send (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time) { Engine.AddInvoke (this, methodName, time, 0f); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke (this, methodName, time, repeatRate);
		}

		public void CancelInvoke (string methodName) { Engine.CancelInvoke (this, methodName); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// A child's world position follows its parent's position, rotation and scale.
		Vector3 ToWorld (Vector3 p)
		{
			Vector3 q = localPosition + localRotation * Vector3.Scale (localScale, p);
			return parentTransform == null ? q : parentTransform.ToWorld (q);
		}

		Vector3 ToLocal (Vector3 world)
		{
			Vector3 q = Quaternion.Inverse (localRotation) * ((parentTransform == null ? world : parentTransform.ToLocal (world)) - localPosition);
			return new Vector3 (q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.ToWorld (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.ToLocal (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		// Setting the parent keeps the world position and rotation, as the engine does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}
	}
}
