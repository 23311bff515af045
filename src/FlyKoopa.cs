using UnityEngine;
using Holoville.HOTween;
using DG.Tweening;

/// <summary>
/// Ai cua doi tuong koopa bay
/// </summary>
public class FlyKoopa : Base {
	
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
	
	private tk2dSprite sprite;
	
		
	
	public override void DoStart ()
	{
			movePath = GetComponent<Holoville.HOTween.Path.HOPath> ();
			animator = GetComponent<tk2dSpriteAnimator> ();
			sprite = GetComponent<tk2dSprite>();
	}
	
	
	public override void DoActiveAction ()
	{
			animator.Play ("koopa_fly");
			Fly ();
	}
	
	
	
	/// <summary>
	/// de koopa bay di chuyen
	/// </summary>
	public void Fly ()
	{
			// Leg time is start-to-end distance over speed; 6 units at speed 3 gives 2 seconds.
			duration = Mathf.Abs (Vector3.Distance (movePath.Points [0], movePath.Points [movePath.Points.Length - 1])) / speed;
			
			// The sprite flip and the yoyo tween share one duration so the turn lines up with each
			// end point.
			InvertFly ();
			
			tweener = HOTween.To (myTransform, duration, new TweenParms ().
			Prop ("position", movePath.MakePlugVector3Path ().Is2D (false))
			.Ease (EaseType.Linear)
			.Loops (-1, Holoville.HOTween.LoopType.Yoyo));
	}
	
	/// <summary>
	/// tao dao chieu sprite
	/// </summary>
	private void InvertFly ()
	{
			// The flip sequence restarts itself on completion; this component is its id, to end it.
			DOTween.
			Sequence ().SetId (this).PrependInterval (duration).OnComplete (()=>{
					movingLeft = !movingLeft;
					
					if(movingLeft)
					{
						myTransform.localScale=Vector3.one;
					}
					else
					{
						myTransform.localScale=new Vector3(-1,1,1);
					}
					
					InvertFly();
				});
	}
	
	public override void DoTriggerEnter (Collider2D col)
	{
			if (col.CompareTag ("Player") || col.CompareTag ("FireBall")) {
					// The death check runs before the from-above check, so a star player or an
					// upward jump kills the koopa instead of knocking off its wings.
					if (IsDeathCollide (col)) {
							Death ();
					} else if (CollideFromAbove (col)) {
							BecameNormalKoopa ();
					} else {
							player.OnDangerousCollide (this);
					}
			}
	}
	
	
	/// <summary>
	/// du doan va cham gay ket thuc
	/// </summary>
	private bool IsDeathCollide (Collider2D col)
	{
			if (col.CompareTag ("FireBall")) {
					return true;
			}
			if (col.CompareTag ("Player")) {
					if (player.IsStarBonus || (player.IsJumping && CollideFromBelow (col))) {
							return true;
					}
			}
			return false;
	}
	
	
	void BecameNormalKoopa ()
	{
			// DOTween.Kill ends the flip sequence, whose id is this component.
			DOTween.Kill (this);
			tweener.Kill ();
			Destroy (gameObject);
			ForcePlayerJump ();
			// The walking koopa spawns at the same position, read while the object still exists in
			// this frame.
			PoolUtil.Spawn<KoopaNormal> ("KoopaNormal", myTransform.position).PutToWorld ();
	}
	
	
	
	/// <summary>
	/// Unlike the bat, this has no isDeath guard, so every hit that reaches it repeats the effects.
	/// </summary>
	void Death ()
	{
			
			collider2D.enabled = false;
			tweener.Kill ();
			DOTween.Kill (this);
			isDeath = true;
			
			animator.Stop ();
			
			sprite.SetSprite ("koopa_die_1");
			
			// The body is made non-kinematic so the new velocity and gravity actually move it.
			rigidbody2D.isKinematic = false;
			rigidbody2D.velocity = new Vector3 (-3, 6, 0);
			rigidbody2D.gravityScale = 3;
			
			Vector3 coinPosition = myTransform.position;
			coinPosition.y -= 0.1f;
			PoolUtil.Spawn<Coin> ("Coin", coinPosition).SpinUp ();
			Invoke ("OnAutoRelease", 2);
			
			SoundManager.Instance.playSfx ("kill_enemy");
	}
	
	
	void OnAutoRelease ()
	{
			Destroy (gameObject);
	}
}
