/*
 * Defines movement states and a component that drives a 2D rigidbody: each command records the
 * state, zeroes the velocity and applies one force scaled by speed, so it replaces earlier motion
 * instead of adding to it.
 */
using UnityEngine;

/// <summary>
/// STANDING is the same value as STOP: StopMoving sets STOP, KoopaRoot tests STANDING.
/// </summary>
public enum MoveState
{
	STOP, FALLING, UPPING, MOVING_LEFT, MOVING_RIGHT, STANDING = STOP
};

public class Movement : MonoBehaviour {

	public float speed = 2f;
	private int initLayer;
	private Transform myTransfrom;
	private MoveState moveState;

	void Awake () {
		myTransfrom = transform;
	}

	public void MoveDown()
	{
		moveState = MoveState.FALLING;
		rigidbody2D.velocity = Vector2.zero;
		// With speed 2, MoveDown pushes with -2.4, MoveUp with 4 and SlowMoveDown with -2.
		rigidbody2D.AddForce(Vector2.up * (-1.2f) * speed);
	}

	public void MoveUp()
	{
		moveState = MoveState.UPPING;
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.AddForce(Vector2.up * 2f * speed);
	}

	public void SlowMoveDown()
	{
		moveState = MoveState.FALLING;
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.AddForce(Vector2.up * (-speed));
	}

	public void MoveLeft()
	{
		moveState = MoveState.MOVING_LEFT;
		// Scale 1 faces left; MoveRight mirrors the sprite with x = -1.
		myTransfrom.localScale = Vector3.one;
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.AddForce(-speed * Vector2.right);
	}

	public void MoveRight()
	{
		moveState = MoveState.MOVING_RIGHT;
		myTransfrom.localScale = new Vector3(-1, 1, 1);
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.AddForce(Vector2.right * speed);
	}

	public void StopMoving()
	{
		moveState = MoveState.STOP;
		rigidbody2D.velocity = Vector2.zero;
	}

	public void FreeFallRotate(){
		moveState = MoveState.FALLING;
		// Disables collisions and unlocks rotation so the body spins and falls through everything
		// under gravity 3, launched up and to the left.
		collider2D.enabled = false;
		rigidbody2D.fixedAngle = false;
		rigidbody2D.gravityScale = 3f;
		rigidbody2D.velocity = new Vector3(-3f, 6f, 0f);
	}

	public MoveState MoveState{
		get{ return moveState; }
	}

	public bool HasBackgroud(bool hasLeftBackground, bool hasRightBackground ){
		// Only a horizontal state counts; STOP, FALLING and UPPING give false.
		if(((moveState == MoveState.MOVING_LEFT) && hasLeftBackground)
			|| ((moveState == MoveState.MOVING_RIGHT) && hasRightBackground))
		{
			return true;
		}
		return false;
	}
}
