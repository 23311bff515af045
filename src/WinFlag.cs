using UnityEngine;
using DG.Tweening;

/// <summary>
/// On player contact, disables its own collider so the trigger fires only once, then calls
/// GameManager.Win after 0.5 seconds.
/// </summary>
public class WinFlag : MonoBehaviour {

    static TweenCallback ch;

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(Const.PLAYER_TAG))
        {
            collider2D.enabled = false;
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(
                () =>
                {
                    GameManager.Instance.Win();
                });
        }
    }
}
