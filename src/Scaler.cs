/*
 * Resizes the player's sprite and collider between a small and a large form, and makes the player
 * blink. Heights are scaled so that a ratio of 0.7 equals the inspector height. Every resize
 * shifts the position so the bottom edge stays in place. GrowUp and GrowDown step through three
 * ratios over the given duration with the collider off, then set a fixed collider size.
 */
using UnityEngine;
using DG.Tweening;

public class Scaler : MonoBehaviour
{

    private Transform myTransfrom;
    tk2dSprite sprite;

    public float heigh;
    bool activeState = false;
    MeshRenderer mesh;
    BoxCollider2D boxCollider2D;

    float currentHeigh;
    float currentWidth;

    // Use this for initialization
    void Start()
    {
        myTransfrom = transform;
        sprite = GetComponent<tk2dSprite>();
        mesh = GetComponent<MeshRenderer>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        // Assumes the object starts in the small form, where a ratio of 0.7 yields exactly heigh.
        currentHeigh = heigh;
    }

    public void Blink()
    {
        Debug.Log("Blink");
        // Toggles mesh visibility every 0.03 seconds for 1000 loops, about 30 seconds, under id 11
        // so that StopBlink can kill it. If it runs to the end, the mesh is left shown.
        DOTween.Sequence()
            .AppendInterval(0.03f)
            .AppendCallback(delegate ()
            {
                activeState = !activeState;
                mesh.enabled = activeState;
            })
            .SetLoops(1000)
            .SetId(11)
            .OnComplete(delegate ()
            {
                activeState = true;
                mesh.enabled = true;
            });
    }

    public void StopBlink()
    {
        Debug.Log("StopBlink");
        // Killing does not run OnComplete, so the mesh is shown again by hand.
        DOTween.Kill(11);
        mesh.enabled = true;
    }

    void ResetScaleAndPosition(float ratio, bool isGrowUp)
    {
        // Both branches give heigh * ratio / 0.7, so the flag does not change the result; with
        // heigh 0.7, a ratio of 0.8 gives 0.8.
        float newHeigh = isGrowUp ? heigh * ratio / 0.7f : heigh * ratio / 0.7f;
        // Shifting by half the height change keeps the bottom fixed; going from 0.7 to 0.8 raises
        // the centre by 0.05.
        myTransfrom.position = new Vector3(myTransfrom.position.x, myTransfrom.position.y - currentHeigh * 0.5f + newHeigh * 0.5f);
        currentHeigh = newHeigh;
        sprite.scale = new Vector3(ratio, ratio, ratio);
    }

    public void GrowUp(float duration, float targetScale)
    {
        boxCollider2D.enabled = false;
        ResetScaleAndPosition(0.8f, true);
        DOTween.Sequence().AppendInterval(duration / 2).AppendCallback(delegate ()
        {
            ResetScaleAndPosition(0.9f, true);
        })
                .AppendInterval(duration / 2)
                .AppendCallback(delegate ()
                {
                    ResetScaleAndPosition(1, true);
                })
                .AppendCallback(
                    delegate ()
                    {
                        // The final collider size is set directly and does not follow the sprite
                        // scale.
                        boxCollider2D.size = (new Vector2(0.48f, 0.96f));
                        boxCollider2D.enabled = true;
                        GetComponent<CharacterController2D>().skinWidth = 0.02f;
                    });
    }

    public void GrowDown(float duration)
    {
        boxCollider2D.enabled = false;
        ResetScaleAndPosition(0.9f, false);
        DOTween.Sequence()
                .AppendInterval(duration / 2)
                .AppendCallback(delegate ()
                {
                    ResetScaleAndPosition(0.8f, false);
                })
                .AppendInterval(duration / 2)
                .AppendCallback(delegate ()
                {
                    ResetScaleAndPosition(0.7f, false);
                })
                .AppendCallback(
                    delegate ()
                    {
                        boxCollider2D.size = (new Vector2(0.34f, 0.672f));
                        boxCollider2D.enabled = true;
                        GetComponent<CharacterController2D>().skinWidth = 0.02f;
                    });
    }

    public float CurrentHeigh
    {
        get
        {
            return currentHeigh;
        }
    }

    public float CurrentWidth
    {
        get
        {
            // Reads the collider's own size without the transform scale, so it reflects the size
            // last set by GrowUp or GrowDown.
            return GetComponent<BoxCollider2D>().size.x;
        }
    }
}
