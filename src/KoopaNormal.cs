/*
 * Walking enemy that reacts to trigger contacts. Fireballs, anything tagged KoopaRoot, a
 * star-powered player, or a player hitting it from below while jumping all kill it. A stomp from
 * above replaces it with a KoopaRoot, and any other player contact is reported to the player as
 * dangerous. Platform contacts start or reverse its horizontal walk, and a Boundary despawns it.
 * After Death it releases itself two seconds later through OnAutoRelease.
 */
using UnityEngine;

public class KoopaNormal : Base {
	
	public bool autoMoveOnActive;

	public override void DoStart() {
		ChangeCollideLayer (0.01f);
	}

	public override void DoActiveAction() {
		// Only when autoMoveOnActive is set does activation enable the collider and start the run;
		// otherwise PutToWorld has to be called to do the same three steps.
		if (autoMoveOnActive) {
			collider2D.enabled = true;
			animator.Play ("koopa_run");
			moveController.SlowMoveDown();
		}
	}
	
	public void PutToWorld() {
		animator.Play("koopa_run");
		collider2D.enabled = true;
		moveController.SlowMoveDown();
	}
	
	public override void DoTriggerEnter(Collider2D col) {
		if (IsDeathCollide (col)) {
			Death ();
		} else if (col.CompareTag ("Player")) {
			if (CollideFromAbove (col)) {
				ForcePlayerJump();
				BecomeRootKoopa();
			} else {
				player.OnDangerousCollide (this);
			}
		} else if (IsCollidePlatform(col)) {
			// If it is not already walking sideways, for example just after landing, a platform
			// hit starts it moving left. Once it is walking, a hit on its left side turns it right
			// and a hit on its right side turns it left.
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
		
		// This check sits outside the chain above, so a Boundary hit despawns the koopa even after
		// one of those branches has run.
		if (col.CompareTag("Boundary")) {
			PoolUtil.Despawn (myTransform);
		}
	}

	void BecomeRootKoopa() {
		ForcePlayerJump ();
		Vector3 pos = myTransform.position;
		// The replacement KoopaRoot is spawned 0.2 units below this koopa's current position.
		pos.y -= 0.2f;
		// Unity's Destroy takes effect at the end of the frame, so the spawn and sound below still
		// run.
		Destroy (this.gameObject);
		PoolUtil.Spawn<KoopaRoot>("KoopaRoot", pos).PutToWorld();
		SoundManager.Instance.playSfx("squish_enemy");
	}
	
	public void Death() {
		isDeath = true;
		animator.Play ("koopa_root_flip");
		moveController.FreeFallRotate ();
		PoolUtil.Spawn<CoinNumber>("CoinNumber", myTransform.position).SpinUp(1000);
		SoundManager.Instance.playSfx("kill_enemy");
		// OnAutoRelease is invoked by its string name, so renaming the method silently stops the
		// release.
		Invoke ("OnAutoRelease", 2f);
	}
	
	private bool IsDeathCollide(Collider2D col) {
		if (col.CompareTag ("FireBall")) {
			return true;
		} else if (col.CompareTag ("KoopaRoot")) {
			return true;
		} else if (col.CompareTag ("Player")) {
			if (player.IsStarBonus) {
				return true;
			}
			
			// A player hit kills only from below and only while the player's state is JUMPING; a
			// star-powered player kills on any contact above.
			if (CollideFromBelow(col) && player.IsJumping) {
				return true;
			}
		}
		
		return false;
	}
	
	protected override void DoTriggerExit(Collider2D col, bool hasLeftBackground, bool hasRightBackground) {
		// When HasBackgroud reports false for the two flags passed with the exit, the koopa starts
		// falling with MoveDown.
		if (!moveController.HasBackgroud(hasLeftBackground, hasRightBackground)) {
			moveController.MoveDown();
		}
	}

	void OnAutoRelease() {
		// An object that is still active goes back to the pool; an inactive one, for example one
		// already despawned by a Boundary, is destroyed one second later.
		if (gameObject.activeSelf) {
			PoolUtil.Despawn(myTransform);
		} else {
			Destroy(this.gameObject, 1f);
		}
	}

	protected override void ResetAll ()
	{
		animator.Stop();
	}
	
}
