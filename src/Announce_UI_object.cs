/*
 * Shows a UI Text announcement that grows, holds and then shrinks while fading out before
 * deactivating itself. A caller activates the object and calls startText with a hold time.
 * OnEnable captures the base scale, and Update drives the animation from a shared time counter.
 * Calling startText again while running restarts the timer and scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Announce_UI_object : MonoBehaviour
{
    private Vector3 startPos;
    private float time, wait;
    private bool isActive;
    private Color32 startColor;
    private Color32 endColor;
    Text thisRenderer;
    private float moveDistance;
    Vector3 startSize, endSize, biggerSize;

    void OnEnable()
    {
        thisRenderer = GetComponent<Text>();
        // Alpha starts at 225, not full 255, and the fade runs down to 0.
        startColor = new Color32(74, 229, 0, 225);
        endColor = new Color32(74, 229, 0, 0);
        // The base scale is read on each enable, so the reset to startSize before deactivating
        // keeps this base stable across reuses.
        startSize = transform.localScale;
        endSize = startSize * 0.75f;
        biggerSize = startSize * 1.25f;
    }

    public void startText(float wt)
    {
        if (!isActive)
        {
            thisRenderer.color = startColor;
            time = 0;
            wait = wt;
            isActive = true;
        }
        else
        {
            transform.localScale = startSize;
            wait = wt;
            time = 0;
            thisRenderer.color = startColor;
        }
    }
    void Update()
    {
        if (isActive)
        {
            time += Time.deltaTime;

            // The fade factor (time - wait) * 2 reaches 1 after 0.5 s. For example, with wait 1
            // the text is gone at time 1.5.
            if (time >= wait)
            {
                thisRenderer.color = Color32.Lerp(startColor, endColor, (time - wait) * 2);

                transform.localScale = Vector3.Lerp(biggerSize, endSize, (time - wait) * 2);
                // Lerp clamps at 1, so the scale lands exactly on endSize (0.75 of base) and this
                // check fires when the fade completes.
                if (transform.localScale.x <= endSize.x)
                {
                    transform.localScale = startSize;
                    isActive = false;
                    time = 0;
                    this.gameObject.SetActive(false);
                }
            }
            else if (time < wait)
            {
                // The factor time * 12 reaches biggerSize after about 0.083 s and then holds there
                // until the wait ends.
                transform.localScale = Vector3.Lerp(startSize, biggerSize, time * 12f);
            }
        }
    }
}
