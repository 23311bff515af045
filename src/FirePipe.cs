/*
 * Fire hazard that rises by heigh over one second, waits delay, sinks back, waits again and
 * repeats, each leg queuing the next. DoActiveAction starts the cycle, and touching an object
 * named Player kills the player.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// ong lua len xuong
/// </summary>
public class FirePipe : Base
{
		public float delay;
		
		private void FireUp ()
		{
				DOTween.Sequence ().Append (myTransform.DOMoveY (myTransform.position.y + heigh, 1).SetEase (Ease.Linear))
						.AppendInterval (delay).AppendCallback (() => {
						FireDown ();
				});
		}
		
		private void FireDown ()
		{
				DOTween.Sequence ().Append (myTransform.DOMoveY (myTransform.position.y - heigh, 1).SetEase (Ease.Linear))
						.AppendInterval (delay).AppendCallback (() => {
						FireUp ();
				});
		}
		
		public override void DoActiveAction ()
		{
				FireUp ();
		}
		
		public override void DoTriggerEnter (Collider2D col)
		{
				if (col.name == "Player") {
						GameContext.Instance.Player.Death ();
				}
		}
}
