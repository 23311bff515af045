// Stand-in for the HOTween tween plug-in: only the members the game's scripts call.
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Plugins;
using Object = UnityEngine.Object;

namespace Holoville.HOTween
{
	/// <summary>
	/// Ease is stored but never applied in this stub, since Step moves at an even rate.
	/// </summary>
	public enum EaseType { Linear }
	public enum LoopType { Restart, Yoyo }
	public enum PathType { Curved, Linear }
	public enum Axis { None, X, Y, Z }

	public class TweenParms
	{
		internal PlugVector3Path path;
		internal EaseType ease;
		internal int loops = 1;
		internal LoopType loopType;

		/// <summary>
		/// The property name is ignored in this stub, which always moves Transform.position.
		/// HOTween tweens the named property.
		/// </summary>
		public TweenParms Prop(string propName, PlugVector3Path plugin)
		{
			path = plugin;
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}

		public TweenParms Loops(int loops, LoopType loopType)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}
	}

	public class Tweener
	{
		readonly object target;
		readonly float duration;
		readonly TweenParms parms;
		float elapsed;
		internal bool paused, killed;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
		}

		public void Pause() { paused = true; }

		public void Kill() { killed = true; }

		// Moves the target along the path; returns false once the tween has ended.
		internal bool Step(float dt)
		{
			Transform tr = target as Transform;
			if (tr == null || killed)
				return false;
			if (paused)
				return true;
			elapsed += dt;
			int loops = parms.loops;
			if (loops < 0 && duration > 0)
				elapsed %= 2 * duration;
			float laps = duration > 0 ? elapsed / duration : 1;
			bool end = loops >= 0 && laps >= loops;
			if (end)
				laps = System.Math.Max(loops, 1);
			int lap = (int)laps;
			float f = laps - lap;
			if (f == 0 && lap > 0 && end) {
				lap--;
				f = 1;
			}
			if (parms.loopType == LoopType.Yoyo && lap % 2 == 1)
				f = 1 - f;
			tr.position = parms.path.Get(f);
			return !end;
		}
	}

	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>(), added = new List<Tweener>();
		static Core.HOTweenComponent updater;

		/// <summary>
		/// All three arguments are ignored in this stub, which only creates the updater object.
		/// </summary>
		public static void Init(bool permanentInstance, bool renameInstance, bool allowOverloadedAnimations)
		{
			Ensure();
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Ensure();
			Tweener t = new Tweener(target, duration, parms);
			added.Add(t);
			return t;
		}

		static void Ensure()
		{
			if (updater != null)
				return;
			GameObject go = new GameObject("[HOTween]");
			updater = go.AddComponent<Core.HOTweenComponent>();
			Object.DontDestroyOnLoad(go);
		}

		internal static void Tick(float dt)
		{
			tweens.AddRange(added);
			added.Clear();
			tweens.RemoveAll(t => {
				try {
					return !t.Step(dt);
				} catch (System.Exception e) {
					Debug.LogException(e);
					return true;
				}
			});
		}
	}
}

namespace Holoville.HOTween.Core
{
	public class HOTweenComponent : MonoBehaviour
	{
		void Update() { HOTween.Tick(Time.deltaTime); }
	}
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path
	{
		readonly Vector3[] points;
		readonly bool curved;
		bool closed;

		/// <summary>
		/// isRelative is ignored in this stub, so the points are always absolute positions. HOTween
		/// offsets them from the start position when it is true.
		/// </summary>
		public PlugVector3Path(Vector3[] path, bool isRelative, PathType pathType)
		{
			points = path;
			curved = pathType == PathType.Curved;
		}

		public PlugVector3Path ClosePath()
		{
			closed = true;
			return this;
		}

		// Orientation and the 2D flag only turn a sprite to face along the path: nothing is drawn here.
		public PlugVector3Path OrientToPath(Axis axis) { return this; }

		public PlugVector3Path Is2D(bool is2D) { return this; }

		// Point at f (0..1) along the path, Catmull-Rom through every point when curved; an open path's ends are extended straight.
		internal Vector3 Get(float f)
		{
			int segments = closed ? points.Length : points.Length - 1;
			if (segments < 1)
				return points[0];
			float s = f * segments;
			int i = System.Math.Min((int)s, segments - 1);
			float u = s - i;
			Vector3 p0 = At(i - 1), p1 = At(i), p2 = At(i + 1), p3 = At(i + 2);
			if (!curved)
				return p1 + (p2 - p1) * u;
			return (p1 * 2 + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (u * u) + (p1 * 3 - p0 - p2 * 3 + p3) * (u * u * u)) * 0.5f;
		}

		Vector3 At(int i)
		{
			int n = points.Length;
			if (closed)
				return points[(i % n + n) % n];
			if (i < 0)
				return points[0] * 2 - points[1];
			return i < n ? points[i] : points[n - 1] * 2 - points[n - 2];
		}
	}
}

namespace Holoville.HOTween.Path
{
	public class HOPath : MonoBehaviour
	{
		public Vector3[] Points;

		public PlugVector3Path MakePlugVector3Path() { return new PlugVector3Path(Points, false, PathType.Curved); }
	}
}
