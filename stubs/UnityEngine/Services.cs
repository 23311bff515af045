// Stand-in for the Unity engine's services: Application, PlayerPrefs (in memory), Time, Input (keys the host presses),
// Debug, Resources (assets the host registers), audio, camera, renderers, Gizmos, and the Android bridge, which answers
// as an empty device (no package name, no signatures). Plain, only what is called.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		internal static string pendingLevel;
		public static string loadedLevelName { get; internal set; }
		public static bool isPlaying { get { return true; } }
		// Recorded for the host: whether the game asked to quit, and the pages it opened.
		public static bool quitRequested;
		public static readonly List<string> openedUrls = new List<string> ();

		public static void LoadLevel (string name) { pendingLevel = name; }

		public static void Quit () { quitRequested = true; }

		public static void OpenURL (string url) { openedUrls.Add (url); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) { return ints.TryGetValue (key, out int v) ? v : defaultValue; }

		public static void SetInt (string key, int value) { ints [key] = value; }

		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();

		// The host presses a key for the next frame.
		public static void Press (KeyCode key) { pressed.Add (key); }

		public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.Error.WriteLine (message); }

		public static void LogException (Exception e) { Console.Error.WriteLine (e); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		public static void Register (string path, Object asset) { assets [path] = asset; }

		public static Object Load (string path) { return assets.TryGetValue (path, out Object o) ? o : null; }

		// A sound that was never drawn is a blank clip of that name: missing art is a blank placeholder.
		public static T Load<T> (string path) where T : Object
		{
			T found = Load (path) as T;
			if (found == null && typeof(T) == typeof(AudioClip))
				found = (T)(Object)new AudioClip { name = path };
			return found;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		// What was heard as one-shots, in order.
		public readonly List<AudioClip> oneShots = new List<AudioClip> ();

		public void Play () { isPlaying = clip != null; }

		public void Stop () { isPlaying = false; }

		public void PlayOneShot (AudioClip one) { oneShots.Add (one); }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public readonly Vector3[] positions = new Vector3[2];

		public void SetPosition (int index, Vector3 position) { positions [index] = position; }
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine (Vector3 from, Vector3 to)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	// No Android device here: every call answers as an empty device would, with nothing.
	public class AndroidJavaObject
	{
		public AndroidJavaObject (string className, params object[] args)
		{
		}

		static T Nothing<T> ()
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject ("java.lang.Object");
			if (typeof(T).IsArray)
				return (T)(object)Array.CreateInstance (typeof(T).GetElementType (), 0);
			return default(T);
		}

		public T Call<T> (string methodName, params object[] args) { return Nothing<T> (); }

		public T Get<T> (string fieldName) { return Nothing<T> (); }

		public T GetStatic<T> (string fieldName) { return Nothing<T> (); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}
	}
}
