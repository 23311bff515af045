/*
 * Once activated, waits startDelay and then moves up and down by heigh in an endless loop. Each
 * move takes one linear second and is followed by a pause of delay seconds. FireUp and FireDown
 * schedule each other, so every DoActiveAction call starts another cycle. Player contact is
 * detected by object name, not by tag.
 */
using UnityEngine;
using DG.Tweening;

public class Spike : Base
{
    public float startDelay;
    public float delay = 1f;

    void FireUp()
    {
        DOTween.Sequence().Append(
            myTransform.DOMoveY(myTransform.position.y + heigh, 1).SetEase(Ease.Linear)
            ).AppendInterval(delay).AppendCallback(
            () =>
            {
                FireDown();
            }
        );
    }

    void FireDown()
    {
        DOTween.Sequence().Append(
            myTransform.DOMoveY(myTransform.position.y - heigh, 1).SetEase(Ease.Linear)
            ).AppendInterval(delay).AppendCallback(
            () =>
            {
                FireUp();
            }
        );
    }

    public override void DoActiveAction()
    {
        DOTween.Sequence().AppendInterval(startDelay).AppendCallback(
           () =>
           {
               FireUp();
           });
    }

    public override void DoTriggerEnter(Collider2D col)
    {
        if (col.name == "Player")
        {
            GameContext.Instance.Player.OnDangerousCollide(this);
            ChangeCollideLayer("Player", 5);

        }
    }
}
