// Stand-in for the DOTween tween plug-in: only the members the game's scripts call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);

	/// <summary>
	/// Only four eases exist in this stub; DOTween has many more.
	/// </summary>
	public enum Ease { Linear, InCirc, InOutBounce, InOutElastic }
	public enum RotateMode { Fast, FastBeyond360 }
	public enum LogBehaviour { Default, Verbose, ErrorsOnly }

	public abstract class Tween
	{
		internal object id;
		internal Ease ease;
		internal TweenCallback onComplete;
		internal bool paused, killed, owned;

		// Advances by dt; returns the leftover time once finished, or -1 while still running.
		internal abstract float Step(float dt);
		internal abstract void Rewind();
	}

	public class Tweener : Tween
	{
		readonly object target;
		readonly float duration;
		readonly System.Func<System.Action<float>> begin;
		System.Action<float> apply;
		bool started;
		float elapsed;

		internal Tweener(object target, float duration, System.Func<System.Action<float>> begin)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
		}

		internal override float Step(float dt)
		{
			if (target is Object o && o == null) {
				killed = true;
				return -1;
			}
			if (!started) {
				started = true;
				apply = begin?.Invoke();
			}
			elapsed += dt;
			bool done = elapsed >= duration - 0.00001f;
			apply?.Invoke(DOTween.Eval(ease, done ? 1 : elapsed / duration));
			return done ? System.Math.Max(elapsed - duration, 0) : -1;
		}

		internal override void Rewind() { elapsed = 0; }
	}

	public class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween>();
		int index, loops = 1, done;

		public Sequence Append(Tween t)
		{
			t.owned = true;
			items.Add(t);
			return this;
		}

		public Sequence AppendInterval(float interval) { return Append(new Tweener(null, interval, null)); }

		public Sequence AppendCallback(TweenCallback callback) { return Append(new Tweener(null, 0, null) { onComplete = callback }); }

		public Sequence PrependInterval(float interval)
		{
			items.Insert(0, new Tweener(null, interval, null) { owned = true });
			return this;
		}

		public Sequence SetLoops(int loops)
		{
			this.loops = loops;
			return this;
		}

		internal override float Step(float dt)
		{
			while (true) {
				if (index >= items.Count) {
					if (++done < loops || loops < 0)
						Rewind();
					else
						return dt;
				}
				Tween t = items[index];
				float left = t.Step(dt);
				if (t.killed)
					killed = true;
				if (left < 0 || killed)
					return -1;
				index++;
				dt = left;
				DOTween.Call(t.onComplete);
				if (killed || paused)
					return -1;
			}
		}

		internal override void Rewind()
		{
			index = 0;
			foreach (Tween t in items)
				t.Rewind();
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetId<T>(this T t, object id) where T : Tween
		{
			t.id = id;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 to, float duration)
		{
			return DOTween.Add(new Tweener(t, duration, () => {
				Vector3 a = t.position;
				return k => t.position = a + (to - a) * k;
			}));
		}

		public static Tweener DOMoveX(this Transform t, float to, float duration)
		{
			return DOTween.Add(new Tweener(t, duration, () => {
				float a = t.position.x;
				return k => { Vector3 p = t.position; p.x = a + (to - a) * k; t.position = p; };
			}));
		}

		public static Tweener DOMoveY(this Transform t, float to, float duration)
		{
			return DOTween.Add(new Tweener(t, duration, () => {
				float a = t.position.y;
				return k => { Vector3 p = t.position; p.y = a + (to - a) * k; t.position = p; };
			}));
		}

		public static Tweener DOLocalMoveY(this Transform t, float to, float duration, bool snapping = false)
		{
			return DOTween.Add(new Tweener(t, duration, () => {
				float a = t.localPosition.y;
				return k => {
					Vector3 p = t.localPosition;
					p.y = a + (to - a) * k;
					if (snapping)
						p.y = (float)System.Math.Round(p.y);
					t.localPosition = p;
				};
			}));
		}

		public static Tweener DORotate(this Transform t, Vector3 to, float duration, RotateMode mode)
		{
			return DOTween.Add(new Tweener(t, duration, () => {
				Vector3 a = t.eulerAngles;
				Vector3 d = to - a;
				if (mode == RotateMode.Fast)
					d = new Vector3(Wrap(d.x), Wrap(d.y), Wrap(d.z));
				return k => t.eulerAngles = a + d * k;
			}));
		}

		static float Wrap(float deg) { return deg - 360 * (float)System.Math.Round(deg / 360); }
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>(), added = new List<Tween>();
		static DOTweenComponent updater;

		/// <summary>
		/// All three arguments are ignored in this stub, which only creates the updater object.
		/// DOTween's Init applies the recycling, safe-mode and log settings.
		/// </summary>
		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
		{
			Ensure();
		}

		public static Sequence Sequence() { return Add(new Sequence()); }

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Add(new Tweener(setter.Target, duration, () => {
				Color a = getter();
				return k => setter(Color.Lerp(a, endValue, k));
			}));
		}

		public static int Pause(object id)
		{
			int n = 0;
			foreach (Tween t in WithId(id))
				if (!t.paused) {
					t.paused = true;
					n++;
				}
			return n;
		}

		public static int Kill(object id)
		{
			int n = 0;
			foreach (Tween t in WithId(id)) {
				t.killed = true;
				n++;
			}
			return n;
		}

		static IEnumerable<Tween> WithId(object id)
		{
			return tweens.Concat(added).Where(t => !t.killed && Equals(t.id, id)).ToList();
		}

		internal static T Add<T>(T t) where T : Tween
		{
			Ensure();
			added.Add(t);
			return t;
		}

		static void Ensure()
		{
			if (updater != null)
				return;
			GameObject go = new GameObject("[DOTween]");
			updater = go.AddComponent<DOTweenComponent>();
			Object.DontDestroyOnLoad(go);
		}

		internal static void Tick(float dt)
		{
			tweens.AddRange(added);
			added.Clear();
			for (int i = 0; i < tweens.Count; i++) {
				Tween t = tweens[i];
				if (t.paused || t.killed || t.owned)
					continue;
				try {
					if (t.Step(dt) >= 0) {
						t.killed = true;
						Call(t.onComplete);
					}
				} catch (System.Exception e) {
					t.killed = true;
					Debug.LogException(e);
				}
			}
			tweens.RemoveAll(t => t.killed || t.owned);
		}

		internal static void Call(TweenCallback callback)
		{
			try {
				callback?.Invoke();
			} catch (System.Exception e) {
				Debug.LogException(e);
			}
		}

		internal static float Eval(Ease ease, float t)
		{
			switch (ease) {
			case Ease.InCirc:
				return 1 - Mathf.Sqrt(1 - t * t);
			case Ease.InOutBounce:
				return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
			case Ease.InOutElastic:
				if (t <= 0 || t >= 1)
					return t;
				t = t * 2 - 1;
				float s = Mathf.Sin((t - 0.1125f) * 2 * Mathf.PI / 0.45f);
				return t < 0 ? -0.5f * Mathf.Pow(2, 10 * t) * s : 0.5f * Mathf.Pow(2, -10 * t) * s + 1;
			default:
				return t;
			}
		}

		static float OutBounce(float t)
		{
			if (t < 1 / 2.75f)
				return 7.5625f * t * t;
			if (t < 2 / 2.75f)
				return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f)
				return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		}
	}

	class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Tick(Time.deltaTime); }
	}
}
