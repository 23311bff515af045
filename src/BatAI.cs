using UnityEngine;
using Holoville.HOTween;
using DG.Tweening;


/// <summary>
/// Ai cua doi tuong con doi
/// </summary>
public class BatAI : Base
{
		/// <summary>
		/// toc do di chuyen
		/// </summary>
		public float speed;
		/// <summary>
		/// mot doi tuong hotween
		/// </summary>
		private Holoville.HOTween.Path.HOPath movePath;
		/// <summary>
		/// tgian di chuyen
		/// </summary>
		private float duration;
		
		private Holoville.HOTween.Tweener tweener;
		
		private bool movingLeft = true;
		
		public override void DoStart ()
		{
				movePath = GetComponent<Holoville.HOTween.Path.HOPath> ();
				animator = GetComponent<tk2dSpriteAnimator> ();
		}
		
	
		public override void DoActiveAction ()
		{
				animator.Play ("bat_fly");
				Fly ();
		}
		
		
		
		/// <summary>
		/// de con doi di chuyen
		/// </summary>
		public void Fly ()
		{
				// Flight time is the straight-line distance from the first to the last path point
				// divided by speed, so an 8-unit span at speed 2 takes 4 seconds per leg; a zero
				// speed gives an infinite duration.
				duration = Mathf.Abs (Vector3.Distance (movePath.Points [0], movePath.Points [movePath.Points.Length - 1])) / speed;
				
				// The flip timer starts before the tween and uses the same duration, so the sprite
				// turns once at each end of the yoyo path.
				InvertFly ();
				
				tweener = HOTween.To (myTransform, duration, 
			new TweenParms ().
			Prop ("position", movePath.MakePlugVector3Path ().Is2D (false))
			.Ease (EaseType.Linear)
			.Loops (-1, Holoville.HOTween.LoopType.Yoyo));
		}
		
		/// <summary>
		/// tao dao chieu sprite
		/// </summary>
		private void InvertFly ()
		{
				// Every flip schedules the next one, so the chain never stops on its own; death
				// kills it by its id, this component.
				DOTween.
			Sequence ().SetId (this).PrependInterval (duration).OnComplete (() => {
						movingLeft = !movingLeft;
						
						if (movingLeft) {
								// Unit scale means facing left; a negative x scale mirrors the
								// sprite to face right.
								myTransform.localScale = Vector3.one;
						} else {
								myTransform.localScale = new Vector3 (-1, 1, 1);
						}
						
						InvertFly ();
				});
		}
		
		
		/// <summary>
		/// Khi va cham voi nhan vat
		/// </summary>
		public override void DoTriggerEnter (Collider2D col)
		{
				if (col.CompareTag ("FireBall")) {
						Death ();
				}
		}
		
		
		public override void CollideFromAboveWithPlayer ()
		{
				Death ();
		}
		
		
		public override void CollideFromBelowWithPlayer ()
		{
				FreeFallDeath();
		}
		
		public override void CollideWithStarPlayer ()
		{
				Death ();
		}
		
		private void FreeFallDeath ()
		{
				// The isDeath guard keeps a second hit from playing the sound, scoring or
				// scheduling destruction twice.
				if (!isDeath) {
						isDeath = true;
						
						// The collider is turned off first so no further triggers arrive while the
						// bat falls.
						collider2D.enabled = false;
						
						SoundManager.Instance.playSfx ("kill_enemy");
						
						animator.Stop ();
						
						tweener.Kill ();
						DOTween.Kill (this);
						
						// Rotation is unlocked so the spin from DORotate can show while gravity
						// pulls the body down.
						rigidbody2D.fixedAngle = false;
						
						rigidbody2D.gravityScale = 3;
						rigidbody2D.AddForce (new Vector3 (-2f, 4f, 0f));
						
						// 900 degrees is two and a half turns within one second; FastBeyond360
						// keeps the full turns instead of taking the shortest route.
						myTransform.DORotate (new Vector3 (0, 0, 900), 1, RotateMode.FastBeyond360);
						
						Invoke ("OnAutoRelease", 2);
						
						// A free-fall kill scores 1000 points through the floating number.
						PoolUtil.Spawn<CoinNumber> ("CoinNumber", myTransform.position).SpinUp (1000);
				}
		}
		
		
		private void Death ()
		{
				if (!isDeath) {
						
						collider2D.enabled = false;
						tweener.Kill ();
						DOTween.Kill (this);
						isDeath = true;
						
						animator.Stop ();
						
						// Setting velocity directly gives the same small hop left on every death,
						// whatever speed the bat had.
						rigidbody2D.velocity = new Vector3 (-3, 6, 0);
						rigidbody2D.gravityScale = 3;
						
						Vector3 coinPosition = myTransform.position;
						// The coin spawns slightly below the body before it rises.
						coinPosition.y -= 0.1f;
						
						PoolUtil.Spawn<Coin> ("Coin", coinPosition).SpinUp ();
						Invoke ("OnAutoRelease", 2);
						
						SoundManager.Instance.playSfx ("kill_enemy");
				}
		}
		
		
		
		void OnAutoRelease ()
		{
				Destroy (gameObject);
		}
}
