/*
 * Bonus item that rises with GrowUp, then after 0.3 seconds enables its collider and drifts down.
 * It stops on platforms and falls when HasBackgroud reports false. A player without a star or
 * flower bonus picks it up, which disables it and despawns it at once, while a player already
 * holding a bonus passes through. ResetAll restores the collider-off, not-dead state and the "nam"
 * sprite.
 */
using UnityEngine;
using DG.Tweening;

public class MushRoom : Base
{
	private tk2dSprite sprite;

	public override void DoStart ()
	{
		sprite = GetComponent<tk2dSprite> ();
	}

	public override void DoTriggerEnter (Collider2D col)
	{
		if (IsCollidePlayer (col)) {
			BlinkAndInvisible ();
 			player.OnGetMushroomBonus ();
		} else if (IsCollidePlatform(col)) {
			moveController.StopMoving ();
		}
		
		// Matches the collider's object name rather than its tag, unlike the koopas' Boundary
		// checks.
		if (col.gameObject.name == "Boundary") {
			PoolUtil.Despawn (myTransform);
		}
	}
	
	protected override void DoTriggerExit (Collider2D col, bool hasLeftBackground, bool hasRightBackground)
	{
		if (!moveController.HasBackgroud(hasLeftBackground, hasRightBackground)) {
			moveController.MoveDown();
		}
	}

	public bool IsCollidePlayer (Collider2D col)
	{
		if (col.CompareTag ("Player")) {
			// IsBonusing covers both star and flower, so either one makes the mushroom ignore the
			// player.
			if (player.IsBonusing ()) {
				return false;
			}
			
			return true;
		}
		
		return false;
	}

	public void GrowUp ()
	{
		moveController.MoveUp ();
		DOTween.Sequence ().AppendInterval(0.3f).AppendCallback(() => {
			collider2D.enabled = true;
			moveController.SlowMoveDown();
		});
		
		SoundManager.Instance.playSfx ("item_rise");
			
	}

	public void BlinkAndInvisible ()
	{
		// Marking it dead and disabling the collider first means no further trigger reaches it
		// before the despawn.
		isDeath = true;
		collider2D.enabled = false;
		moveController.StopMoving();
		OnAutoRelease ();
	}
	
	void OnAutoRelease ()
	{
		if (gameObject.activeSelf) {
			PoolUtil.Despawn (myTransform);
		}
	}

	protected override void ResetAll ()
	{
		isDeath = false;
		collider2D.enabled = false;
		animator.Stop();
		// sprite is assigned only in DoStart, so this guard covers a reset that runs before
		// DoStart has.
		if (sprite != null) {
			sprite.SetSprite("nam");
		}
	}

}
