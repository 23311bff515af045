/*
 * Coin placed in the level. On player contact it turns off its collider, destroys itself, plays
 * the coin sound and spawns a 100-point popup.
 */
using UnityEngine;

/// <summary>
/// dong tien dat san trong man choi
/// </summary>
public class CoinSwing : MonoBehaviour
{
		private Transform myTransform;
		
		void Start ()
		{
				myTransform = transform;
		}
		
		void OnTriggerEnter2D (Collider2D col)
		{
				if (col.CompareTag ("Player")) {
						collider2D.enabled = false;
						Destroy (gameObject);
						
						SoundManager.Instance.playSfx ("coin");
						
						PoolUtil.Spawn<CoinNumber> ("CoinNumber", myTransform.position).SpinUp (100);
				}
		}
}
