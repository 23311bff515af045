/*
 * Activation makes the body dynamic and applies a torque of 5, and ResetAll makes it kinematic
 * again. Touching the player reports a dangerous collision.
 */
using UnityEngine;

public class Wheel : Base {
	
	public override void DoActiveAction()
	{
		rigidbody2D.isKinematic = false;
		rigidbody2D.AddTorque(5);	
	}

	public override void DoTriggerEnter (Collider2D col)
	{
		if (col.CompareTag(Const.PLAYER_TAG)) 
		{
			GameContext.Instance.Player.OnDangerousCollide(this);
		}
	}

	protected override void ResetAll ()
	{
		rigidbody2D.isKinematic = true;
	}
}
