/*
 * Player's fireball. Shoot sets the left or right launch velocity and stores the matching bounce
 * velocity. A Background hit that CollideFromBelow reports bounces it with that stored velocity.
 * Any other hit explodes it and destroys it after 0.15 s.
 */
using UnityEngine;

/// <summary>
/// vien dan lua cua nhan vat
/// </summary>
public class FireBall : Base
{
		private Vector2 forceUp;
		
		public Vector2 forceDownLeft;
		public Vector2 forceUpLeft;
		public Vector2 forceDownRight;
		public Vector2 forceUpRight;
		
		private bool isExploded;
		
		/// <summary>
		/// ban vien dan theo huong
		/// </summary>
		public void Shoot (bool isToLeft)
		{
				if (isToLeft) {
						forceUp = forceUpLeft;
						rigidbody2D.velocity = new Vector2 (forceDownLeft.x, forceDownLeft.y);
				} else {
						forceUp = forceUpRight;
						rigidbody2D.velocity = new Vector2 (forceDownRight.x, forceDownRight.y);
				}
				
				isExploded = false;
				
				SoundManager.Instance.playSfx ("fireball");
		}
		
		public override void DoTriggerEnter (Collider2D col)
		{
				// Once exploded, later triggers are ignored during the 0.15 s before destruction.
				if (isExploded) {
						return;
				}
				
				if (col.CompareTag ("Background")) {
						StopMoving ();
						
						/// nay len khi cham mat dat
						if (CollideFromBelow (col)) {
								rigidbody2D.velocity = forceUp;
						} else {
								Explosion ();
						}
				} else {
						Explosion ();
				}
		}
		
		private void Explosion ()
		{
				isExploded = true;
				animator.Play ("explosion");
				StopMoving ();
				// With zero gravity the explosion stays in place until the object is destroyed.
				rigidbody2D.gravityScale = 0;
				Destroy (gameObject, 0.15f);
		}
		
		private void StopMoving ()
		{
				rigidbody2D.velocity = Vector2.zero;
		}
		
		protected override void ResetAll ()
		{
				isExploded = false;
				animator.Stop ();
		}
}
