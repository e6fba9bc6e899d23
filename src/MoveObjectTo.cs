/*
 * Moves this object toward Destination once one is set, reaching it after about 1/speed seconds,
 * while optional flags grow or shrink it, fade a material value and pulse its scale. At the end it
 * is destroyed, or its own Animation plays. OnDestroy tells a LevelSelectorUI and clears static
 * animationPlaying flags, so other UI waiting on this movement can continue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveObjectTo : MonoBehaviour
{
    /// <summary>
    /// May be unset when Start runs; the movement coroutine waits until SetDestination or the
    /// inspector supplies one.
    /// </summary>
    public GameObject Destination;
    /// <summary>
    /// Fraction of the path covered per second: 2 arrives in half a second, and 0 never finishes.
    /// </summary>
    public float speed;

    public bool shrink;
    public bool scaleAndShrink;
    public Material tempMaterial;

    public bool destroy = true;
    public bool scale = true;

    private Animation animationToWait;

    public LevelSelectorUI partiaso;
    public bool lvSelectUIController;
    public bool botbarControl;

    /// <summary>
    /// With scaleAndShrink the scale grows from 1 to 6 over the first half of the move and back to
    /// 1 over the second; at lerp 0.25 the scale is Lerp(1, 6, 0.5) = 3.5.
    /// </summary>
    private Vector3 maxScaleBolsa = new Vector3(6, 6, 6);
    private Vector3 minScaleBolsa = Vector3.one;

    void Start()
    {
        if (scaleAndShrink && (GameObject.Find("Entrenamiento") != null))
        {
            animationToWait = GameObject.Find("Entrenamiento").GetComponent<Animation>();
        }
        StartCoroutine(MoveObject());
    }

    void OnDestroy()
    {
        if (partiaso != null)
        {
            partiaso.GuanteDestroyed();
        }

        if (lvSelectUIController)
        {
            LevelSelectUIController.animationPlaying = false;
        }

        if(botbarControl)
        {
            BotBarControl.animationPlaying = false;
        }
    }

    IEnumerator MoveObject()
    {
        yield return new WaitUntil(() => { return Destination != null; });

        if (scaleAndShrink && animationToWait != null) 
        {
            // Waits for the animation to start, for at most 3 seconds, and then to finish. Waiting
            // only for it to stop would pass at once if it had not begun; waiting for it to start
            // with no limit would never end if it had already played.
            float initWait = Time.time;
            yield return new WaitUntil(() => { return animationToWait.isPlaying || (Time.time - initWait) >= 3.0f; });
            yield return new WaitWhile(() => { return animationToWait.isPlaying; });
        }

        float lerp = 0;
        // The start is fixed, but Destination's position is read each frame, so a moving target is
        // followed.
        Vector3 startingPosition = transform.position;

        do
        {
            // lerp can pass 1 on the last frame; Vector3.Lerp clamps it, so the object lands
            // exactly on the target.
            lerp += Time.deltaTime * speed;
            transform.position = Vector3.Lerp(startingPosition, Destination.transform.position, lerp);

            if (scale)
            {
                // Grows 0.05 per frame until x reaches 2, so the growth depends on frame rate
                // rather than on lerp.
                if (GetComponent<RectTransform>().localScale.x < 2.0f)
                {
                    GetComponent<RectTransform>().localScale += new Vector3(0.05f, 0.05f, 0.0f);
                }
            }

            if (shrink)
            {
                // Uses the unclamped lerp, so the scale goes from about 1.5 down to 0.5 or
                // slightly less on the last frame.
                transform.localScale = new Vector3(1.5f - lerp, 1.5f - lerp, 1.5f - lerp);
            }

            if (tempMaterial != null)
            {
                // The shader value falls from about 1 toward 0 as the move progresses.
                tempMaterial.SetFloat("_EffectAmount", 1.0f - lerp);
            }

            if (scaleAndShrink)
            {
                if (lerp < 0.5f)
                {
                    transform.localScale = Vector3.Lerp(minScaleBolsa, maxScaleBolsa, lerp * 2);
                }
                else
                {
                    transform.localScale = Vector3.Lerp(maxScaleBolsa, minScaleBolsa, (lerp - 0.5f) * 2);
                }
            }

         
            yield return null;
        } while (lerp < 1.0f);

        if (destroy)
        {
            Destroy(gameObject);
        }
        else if (GetComponent<Animation>() != null)
        {
            GetComponent<Animation>().Play();
        }
    }

    public void SetDestination(GameObject dest)
    {
        Destination = dest;
    }

    /// <summary>
    /// Disabling the object while destroy is set destroys it, so an interrupted move never resumes,
    /// and OnDestroy still sends its notifications.
    /// </summary>
    void OnDisable()
    {
        if (destroy)
        {
            Destroy(gameObject);
        }
    }
}
