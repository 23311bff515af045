/*
 * Pooled explosion effect: Explosion plays the "explosion" animation, and one second later
 * OnAutoRelease returns the object to the pool.
 */
using UnityEngine;

public class Bomb :PoolObject {
	public float height;
	
	
	private tk2dSpriteAnimator animator;
	
	
	public override void Awake ()
	{
			base.Awake ();
			
			animator = GetComponent<tk2dSpriteAnimator> ();
	}
	
	public void Explosion ()
	{
			animator.Play("explosion");
			Invoke ("OnAutoRelease", 1f);
	}
	
	private void OnAutoRelease()
	{
			PoolUtil.Despawn(myTransform);
	}
}
