/*
 * Goomba enemy moved by moveController. DoActiveAction starts its run animation and slow descent.
 * DoTriggerEnter turns it at platforms and kills it on fireballs, objects tagged KoopaRoot,
 * boundaries, or bricks and boxes that are bouncing. DoTriggerExit makes it fall when no ground is
 * left. A stomp from above crushes it, while a hit from below or from a star player knocks it away
 * spinning. Both deaths check and set isDeath, so a second hit does nothing, and both spawn a
 * 1000-point popup.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
///  Enemy goomba di chuyen theo duong thang, va cham voi nen tang
///  thi quay dau
/// </summary>
public class Goomba : Base {
	
	
	public override void DoActiveAction ()
	{
			animator.Play ("goomba_run");
			
			moveController.SlowMoveDown ();
	}
	
	private void FreeFallDeath ()
	{
			if (!isDeath) {
					
					isDeath = true;
					
					collider2D.enabled = false;
					
					moveController.StopMoving ();
					
					SoundManager.Instance.playSfx ("kill_enemy");
					
					animator.Stop ();
					
					// Free rotation and higher gravity turn the push into a tumbling fall;
					// destruction comes about 3 s later (2 s Invoke, then 1 s Destroy delay).
					rigidbody2D.fixedAngle = false;
					
					rigidbody2D.gravityScale = 3;
					rigidbody2D.AddForce (new Vector3 (-3f, 6f, 0));
					
					myTransform.DORotate (new Vector3 (0, 0, 180), 0.1f, RotateMode.FastBeyond360);
					Invoke ("OnAutoRelease", 2);
					
					PoolUtil.Spawn<CoinNumber> ("CoinNumber", myTransform.position).SpinUp (1000);
			}
	}
	
	
	
	private void CrushDeath ()
	{
			if (!isDeath) {
					isDeath = true;
					collider2D.enabled = false;
					
					animator.Play ("goomba_die");
					
					SoundManager.Instance.playSfx ("squish_enemy");
					
					isActive = false;
					
					animator.Play ("goomba_die");
					// OnAutoRelease only schedules destruction one second ahead, so the squash
					// animation stays visible until then.
					OnAutoRelease ();
					moveController.StopMoving ();
					
					//cac hoat hoa diem
					PoolUtil.Spawn<CoinNumber> ("CoinNumber", myTransform.position).SpinUp (1000);
			}
	}
	
	public override void CollideFromAboveWithPlayer ()
	{
			CrushDeath ();
	}
	
	public override void CollideFromBelowWithPlayer ()
	{
			FreeFallDeath ();
	}
	
	public override void CollideWithStarPlayer ()
	{
			FreeFallDeath ();
	}
	
	void OnAutoRelease ()
	{
			Destroy (gameObject, 1f);
	}
	

	public override void DoTriggerEnter (Collider2D col)
	{
			if (IsCollidePlatform (col)) {
					/// nen tang
					if (moveController.MoveState != MoveState.MOVING_LEFT &&
					moveController.MoveState != MoveState.MOVING_RIGHT) {
							// A goomba that is not yet walking either way, as on its first
							// landing, starts moving left.
							moveController.MoveLeft ();
					} /// nhung o thai 2 run
					else if (CollideFromLeft (col)) {
							// A left-side collision sends it right, and a right-side one sends it
							// left.
							moveController.MoveRight ();
					} else if (CollideFromRight (col)) {
							moveController.MoveLeft ();
					}
			} else if (col.CompareTag ("FireBall")) {
					FreeFallDeath ();
			} else if (col.CompareTag ("KoopaRoot")) {
					FreeFallDeath ();
			} else if (col.CompareTag ("Boundary")) {
					FreeFallDeath ();
			} else if (col.CompareTag ("Brick")) {
					if (col.GetComponent<Brick> ().IsMoving) {
							FreeFallDeath ();
					}
			} else if (col.CompareTag ("BlackBox")) {
					if (col.GetComponent<BlackBox> ().IsMoving) {
							FreeFallDeath ();
					}
			}
	}
	
	protected override void DoTriggerExit (Collider2D col, bool hasLeftBackground, bool hasRightBackground)
	{
			if (!moveController.HasBackgroud (hasLeftBackground, hasRightBackground)) {
					moveController.MoveDown ();
			}
	}
	
	private bool IsCrushDeath (Collider2D col)
	{
			if (col.CompareTag ("Player") && CollideFromAbove (col) &&
					!player.IsStarBonus) {
					
					return true;
			}
			
			return false;
	}
}
