/*
 * Enemy that stands still when spawned, and that a stomp toggles between standing and sliding away
 * from the player. Fireballs, a star-powered player, or any player contact from below kill it, and
 * it releases itself two seconds after death. Other player contacts are reported as dangerous.
 * Platform hits steer it the same way as KoopaNormal, and a Boundary despawns it.
 */
using UnityEngine;

public class KoopaRoot : Base {
	
	public void PutToWorld() {
		moveController.StopMoving();
	}
	
	public void StartMoving() {
		// Movement is always away from the player: with the player at x=5 and the koopa at x=3, it
		// moves left.
		if (playerTrans.position.x > myTransform.position.x) {
			moveController.MoveLeft();
		} else {
			moveController.MoveRight();
		}
	}
	
	public override void DoTriggerEnter(Collider2D col) {
		if (IsDeathCollide(col)) {
			Death ();
		} else if (col.CompareTag("Player")) {
			if (CollideFromAbove(col)) {
				ForcePlayerJump();
				// A stomp while STANDING starts it sliding; a stomp in any other move state stops
				// it.
				if (moveController.MoveState == MoveState.STANDING) {
					StartMoving();
				} else {
					moveController.StopMoving();
				}	
			} else {
				player.OnDangerousCollide(this);
			}
		} else if (IsCollidePlatform(col)) {
			if (moveController.MoveState != MoveState.MOVING_LEFT && moveController.MoveState != MoveState.MOVING_RIGHT) {
				moveController.MoveLeft();
			} else {
				if (CollideFromLeft(col)) {
					moveController.MoveRight();
				} else if (CollideFromRight(col)) {
					moveController.MoveLeft();
				}
			}
		}
		
		if (col.CompareTag("Boundary")) {
			PoolUtil.Despawn (myTransform);
		}
	}

	private void Death() {
		isDeath = true;
		animator.Play ("koopa_root_flip");
		moveController.StopMoving();
		moveController.FreeFallRotate ();
		// Passes 2000 to the spawned CoinNumber, where KoopaNormal passes 1000.
		PoolUtil.Spawn<CoinNumber>("CoinNumber", myTransform.position).SpinUp(2000);
		SoundManager.Instance.playSfx("kill_enemy");
		Invoke ("OnAutoRelease", 2f);
	}
	
	private bool IsDeathCollide(Collider2D col) {
		if (col.CompareTag ("FireBall")) {
			return true;
		} else if (col.CompareTag ("Player")) {
			if (player.IsStarBonus) {
				return true;
			}
			
			// Unlike KoopaNormal, a hit from below kills whether or not the player is jumping.
			if (CollideFromBelow(col)) {
				return true;
			}
		}
		
		return false;
	}
	
	protected override void DoTriggerExit(Collider2D col, bool hasLeftBackground, bool hasRightBackground) {
		if (!moveController.HasBackgroud(hasLeftBackground, hasRightBackground)) {
			// Falls with SlowMoveDown rather than MoveDown when HasBackgroud reports false.
			moveController.SlowMoveDown();
		}
	}
	
	void OnAutoRelease() {
		if (gameObject.activeSelf) {
			PoolUtil.Despawn(myTransform);
		} else {
			Destroy(this.gameObject, 1f);
		}
	}
}
