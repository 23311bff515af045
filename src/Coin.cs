/*
 * Coin that pops out of a box. SpinUp raises it 1.5 units in 0.5 s, then SpinDown drops it 0.5
 * units in 0.3 s, spawns a 100-point popup and despawns it. While isMoviing is set, further SpinUp
 * calls return at once.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// dong tien xuat hien tu hop
/// </summary>
public class Coin : PoolObject
{
		private bool isMoviing;
		
		private tk2dSpriteAnimator animator;
		
		public override void Awake ()
		{
				base.Awake ();
				
				animator = GetComponent<tk2dSpriteAnimator> ();
		}
		
		/// <summary>
		/// tien bay len
		/// </summary>
		public void SpinUp ()
		{
				if (isMoviing) {
						return;
				}
				
				SoundManager.Instance.playSfx ("coin");
				animator.Play ("spin_coins");
				isMoviing = true;
				
				myTransform.DOMoveY (myTransform.position.y + 1.5f, 0.5f).SetEase (Ease.Linear).OnComplete (() => {
						SpinDown ();
				});
		}
		
		/// <summary>
		/// tien roi xuong
		/// </summary>
		private void SpinDown ()
		{
				myTransform.DOMoveY (myTransform.position.y - 0.5f, 0.3f).SetEase (Ease.Linear).OnComplete (() => {
						isMoviing = false;
						PoolUtil.Spawn<CoinNumber> ("CoinNumber", myTransform.position).SpinUp (100);
						PoolUtil.Despawn (myTransform);
				});
		}
		
		public override void ResetAll ()
		{
				// Clearing the flag lets a reused coin spin up again.
				isMoviing = false;
		}
}
