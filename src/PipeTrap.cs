/*
 * Hazard that tweens with an elastic ease to toPos, then back to fromPos, and restarts while
 * repeat is set. Each leg lasts distance divided by speed. Any player contact is reported to the
 * player as dangerous.
 */
using UnityEngine;
using DG.Tweening;

public class PipeTrap : Base {
	
	public Vector3 fromPos;
	public Vector3 toPos;
	public float speed;
	public bool isHoritiontal;
	public float startDelay;
	public bool repeat = true;
	
	public override void DoActiveAction ()
	{
		StartMove ();
	}
	
	public void StartMove() {
			// The nested OnComplete callbacks chain the two legs, and StartMove runs again only
			// after the return tween finishes.
			myTransform.DOMove(toPos, Vector3.Distance(myTransform.position, toPos)/ speed).SetEase(Ease.InOutElastic).OnComplete (() =>  {
				myTransform.DOMove(fromPos, (Vector3.Distance(myTransform.position, fromPos)/ speed)).SetEase(Ease.InOutElastic).OnComplete (() =>  {
					if (repeat) {
						StartMove();
					}
				});
			});

	}
	
	public override void DoTriggerEnter (Collider2D col)
	{
		if (col.CompareTag ("Player")) {
			GameContext.Instance.Player.OnDangerousCollide(this);
		}
	}
}
