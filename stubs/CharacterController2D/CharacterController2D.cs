// Stand-in for the raycast character controller plug-in: move(delta) moves the object, stopped by the enabled
// non-trigger colliders that its layer does not ignore, and tells what it met. Only what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
	public class CharacterCollisionState2D
	{
		public bool right, left, above, below;
	}

	public float skinWidth = 0.02f;
	public CharacterCollisionState2D collisionState = new CharacterCollisionState2D ();
	public Vector3 velocity;
	public event Action<RaycastHit2D> onControllerCollidedEvent;
	readonly List<RaycastHit2D> hits = new List<RaycastHit2D> ();

	public bool isGrounded { get { return collisionState.below; } }

	public void move (Vector3 deltaMovement)
	{
		collisionState.right = collisionState.left = collisionState.above = collisionState.below = false;
		hits.Clear ();
		Bounds box = collider2D.bounds;
		deltaMovement.x = Sweep (box, deltaMovement.x, true);
		box.center += new Vector3 (deltaMovement.x, 0);
		deltaMovement.y = Sweep (box, deltaMovement.y, false);
		transform.position += deltaMovement;
		if (Time.deltaTime > 0)
			velocity = deltaMovement / Time.deltaTime;
		foreach (RaycastHit2D hit in hits.ToArray ())
			if (onControllerCollidedEvent != null)
				onControllerCollidedEvent (hit);
	}

	// How far the box may go along one axis before it touches a blocking collider; the side it met is set. Going down,
	// a blocking collider that has risen into the lower half of the box (a moving platform) sets the box on top of it.
	float Sweep (Bounds box, float delta, bool horizontal)
	{
		if (delta == 0)
			return 0;
		float reach = Mathf.Abs (delta), sink = horizontal || delta > 0 ? -skinWidth : -box.extents.y;
		List<Collider2D> met = new List<Collider2D> ();
		foreach (Collider2D c in Physics2D.Colliders ()) {
			if (c.isTrigger || c.gameObject == gameObject || Physics2D.GetIgnoreLayerCollision (gameObject.layer, c.gameObject.layer))
				continue;
			Bounds o = c.bounds;
			bool beside = horizontal ? o.max.y > box.min.y + skinWidth && o.min.y < box.max.y - skinWidth
				: o.max.x > box.min.x + skinWidth && o.min.x < box.max.x - skinWidth;
			float gap = horizontal ? (delta > 0 ? o.min.x - box.max.x : box.min.x - o.max.x)
				: (delta > 0 ? o.min.y - box.max.y : box.min.y - o.max.y);
			if (!beside || gap < sink || gap > reach)
				continue;
			float stop = gap < -skinWidth ? gap : Mathf.Max (gap, 0);
			if (stop < reach - 1e-5f)
				met.Clear ();
			reach = stop;
			met.Add (c);
		}
		if (met.Count == 0)
			return delta;
		if (horizontal) {
			collisionState.right = delta > 0;
			collisionState.left = delta < 0;
		} else {
			collisionState.above = delta > 0;
			collisionState.below = delta < 0;
		}
		foreach (Collider2D c in met)
			hits.Add (new RaycastHit2D { collider = c, distance = reach });
		return delta > 0 ? reach : -reach;
	}
}
