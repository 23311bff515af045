/*
 * Platform that tweens linearly from its position to toPos, then back to fromPos, looping while
 * repeat is set, at speed units per second. A player landing on top is pushed sideways with it
 * through Player.ForceMoving, or has gravity raised or lowered when the motion is vertical.
 * Leaving any trigger resets player gravity to -40, and a player leaving also releases the push.
 * moveToLeft and upping hold the current leg's direction and are flipped at each leg's end.
 */
using UnityEngine;
using DG.Tweening;

public class LippingPlatform : Base {
	
	public Vector3 fromPos;
	public Vector3 toPos;
	public float speed;
	public bool repeat = true;
	public bool isHoritiontal;
	
	bool moveToLeft;
	bool upping;
	
	bool playerStandOn;
	bool isChecked;

	public override void DoActiveAction ()
	{
		StartMove ();
	}

	public override void DoTriggerEnter (Collider2D col)
	{
		if (col.CompareTag ("Player") && CollideFromAbove (col)) {
			playerStandOn = true;
			ForcePlayerMoving ();
		}
	}
	
	protected override void DoTriggerExit (Collider2D col, bool hasLeftBackground, bool hasRightBackground)
	{
		player.gravity = -40f;
		if (col.CompareTag("Player")) {
			playerStandOn = false;
			GameContext.Instance.Player.ReleaseMoving();
		}
	}

	public void  StartMove() {
		// The initial direction is worked out once, from the first position relative to toPos;
		// every later leg only flips the two flags.
		if (!isChecked) {
			isChecked = true;
			if (myTransform.position.x < toPos.x) {
				moveToLeft = false;
			} else {
				moveToLeft = true;
			}
			
			if (myTransform.position.y < toPos.y) {
				upping = true;
			} else {
				upping = false;
			}
		}
		
		if (playerStandOn) {
			ForcePlayerMoving();
		}
		
		// Duration is distance divided by speed, so a 6-unit leg at speed 2 takes 3 seconds.
		myTransform.DOMove(toPos, Vector3.Distance(myTransform.position, toPos)/ speed).SetEase(Ease.Linear).OnComplete (() =>  {
			moveToLeft = !moveToLeft;
			upping = !upping;
			
			if (playerStandOn) {
				ForcePlayerMoving();
			}
			
			// The return leg measures from wherever the first tween ended.
			myTransform.DOMove(fromPos, Vector3.Distance(myTransform.position, fromPos)/ speed).SetEase(Ease.Linear).OnComplete (() =>  {
				if (repeat) {
					moveToLeft = !moveToLeft;
					upping = !upping;
					StartMove();		
				}
			});
		});
	}
	
	void ForcePlayerMoving() {
		if (isHoritiontal) {
			if (moveToLeft) {
				GameContext.Instance.Player.ForceMoving (new Vector2 (-speed, 0));
			} else {
				GameContext.Instance.Player.ForceMoving (new Vector2 (speed, 0));
			}
		} else {
			// On the way up the player is pushed upward at speed; on the way down no push is
			// applied, and gravity is set to -100, stronger than the -40 used going up.
			if (upping) {
				player.gravity = -40f;
				GameContext.Instance.Player.ForceMoving (new Vector2 (0, speed));
			} else {
				player.gravity = -100f;
			}
		}
	}
}
