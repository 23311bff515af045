/*
 * Activation lets physics move the ball. On its first background contact it gets a velocity of
 * (-4, 3), left and upward, and forceAdded prevents this from repeating. Player contact is
 * reported as dangerous, and Boundary contact destroys the ball.
 */
using UnityEngine;
using DG.Tweening;

public class WheelBall : Base
{
    bool forceAdded;

    public override void DoActiveAction()
    {
        rigidbody2D.isKinematic = false;
    }

    public override void DoTriggerEnter(Collider2D col)
    {
        if (col.CompareTag(Const.PLAYER_TAG))
        {
            GameContext.Instance.Player.OnDangerousCollide(this);
        }
        else if (col.CompareTag(Const.BACKGROUND_TAG))
        {
            if (!forceAdded)
            {
                rigidbody2D.velocity = new Vector2(-4, 3);
                forceAdded = true;
            }
        }
        else if (col.CompareTag(Const.BOUNDARY_TAG))
        {
            GameObject.Destroy(gameObject);
        }
    }
}
