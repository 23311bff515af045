/*
 * Bounces the player when it lands on top: plays the spring animation and applies force through
 * ForceJump. When HandleAnimationEvent receives frame 3, it applies the same force again and logs
 * that frame's eventInt.
 */
using UnityEngine;

public class Spring : Base {
	public Vector2 force;

	public override void DoTriggerEnter (Collider2D col)
	{
		if(col.CompareTag(Const.PLAYER_TAG))
		{
			if(CollideFromAbove(col))
			{
				animator.Play("spring");
				Player player = GameContext.Instance.Player;
				player.ForceJump (force);
			}
		}
	}

	public void OnSpringFinish()
	{
		Player player = GameContext.Instance.Player;
		player.ForceJump (force);
	}	

	void HandleAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		if (frameNo == 3) {
			OnSpringFinish ();
		}
		tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
		Debug.Log (frame.eventInt);
	}
}
