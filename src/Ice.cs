/*
 * Ice block that, when the player touches it from above, waits delayTimeBreak seconds, plays the
 * break animation and deactivates 0.35 s later.
 */
using DG.Tweening;
using UnityEngine;

public class Ice : Base
{
		public float delayTimeBreak = 0.5f;

		public override void DoTriggerEnter (Collider2D col)
		{
				if (col.CompareTag ("Player") && CollideFromAbove (col)) {
						DOTween.Sequence ().AppendInterval (delayTimeBreak).AppendCallback (() => {
								animator.Play ("ice_break");
						}).AppendInterval (0.35f).AppendCallback (() => {
								gameObject.SetActive (false);
						});
				}
		}
}
