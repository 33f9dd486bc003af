/*
 * Animates a TextMesh announcement in the world. It grows during a hold time, then rises while
 * fading and shrinking, and finally parks itself and deactivates. startText starts or restarts the
 * sequence from the current position, and Update advances it each frame from a shared timer. The
 * end of the sequence is set by height reached, not by the fade finishing.
 */
using UnityEngine;

public class Announcement : MonoBehaviour
{
    private Vector3 startPos;
    private float time, wait;
    private bool isActive;
    private Color32 startColor;
    private Color32 endColor;
    TextMesh thisRenderer;
    Vector3 moveDir;
    private float moveDistance;
    Vector3 startSize, endSize, biggerSize;

    void OnEnable()
    {
        thisRenderer = GetComponent<TextMesh>();
        startColor = new Color32(74, 229, 0, 225);
        endColor = new Color32(74, 229, 0, 0);
        // Vertical step target for MoveTowards. Its length (0.3) is larger than a normal frame's
        // deltaTime, so the rise runs at about 1 unit per second.
        moveDir = new Vector3(0, .3f, 0);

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
            startPos = transform.position;
            // This holds the absolute y the object must reach, 0.32 above the start.
            moveDistance = startPos.y + .32f;
            wait = wt;
            isActive = true;
        }
        else
        {
            transform.localScale = startSize;
            // A restart takes the current, possibly already risen, position as the new start, so
            // the rise target moves up with it.
            startPos = transform.position;
            moveDistance = startPos.y + .32f;
            wait = wt;
            time = 0;
            thisRenderer.color = startColor;
            transform.position = startPos;
        }
    }
    void Update()
    {
        if (isActive)
        {
            time += Time.deltaTime;

            if (time >= wait)
            {
                // The object moves min(deltaTime, 0.3) upward each frame, so it reaches the +0.32
                // target about 0.32 s after the wait ends.
                transform.position = Vector3.MoveTowards(transform.position, transform.position + moveDir, Time.deltaTime);
                thisRenderer.color = Color32.Lerp(startColor, endColor, (time - wait) * 2);

                thisRenderer.transform.localScale = Vector3.Lerp(biggerSize, endSize, (time - wait) * 2);
                // The rise ends the sequence before the 0.5 s fade finishes. At about 0.32 s the
                // fade factor is only around 0.64, so the text is still partly visible when it is
                // hidden.
                if (transform.position.y >= moveDistance)
                {
                    // Parks the object at a fixed world position before deactivating. The next
                    // startText reads its start position from here unless the caller moves it
                    // first.
                    transform.position = new Vector3(0, 5, 0);
                    transform.localScale = startSize;
                    isActive = false;
                    time = 0;
                    this.gameObject.SetActive(false);
                }
            }
            else if (time < wait)
            {
                thisRenderer.transform.localScale = Vector3.Lerp(startSize, biggerSize, time * 12);
            }
        }
    }
}
