/*
 * Pops up a "+amount Dirt" text at a given position and holds it for one second. It then fades the
 * text and its base renderer to transparent over the next second, restores their colors, parks the
 * object at (0, 5, 0) and deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ten_Percent_Announce : MonoBehaviour
{
    TextMesh currentTM;
    public Renderer baseRenderer;

    // Start is called before the first frame update
    void Start()
    {
        currentTM = GetComponent<TextMesh>();
    }

    public void announce(string amount, Vector3 pos)
    {
        currentTM.text = "+" + amount+" Dirt";
        GetComponent<Renderer>().enabled = true;
        baseRenderer.enabled = true;
        // Z is forced to 0 whatever position is passed in.
        transform.position = new Vector3(pos.x, pos.y, 0);
        StartCoroutine(delay());
    }

    //fade out over time
    private IEnumerator delay()
    {
        float elapsedTime = 0f;
        Color startColourText = GetComponent<Renderer>().material.color;
        Color startColourBase = baseRenderer.material.color;
        while (elapsedTime < 2)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= 1f)
            {
                // The lerp factor is elapsedTime - 1, so alpha falls from full at one second to
                // zero at two; at 1.5 seconds it is half.
                GetComponent<Renderer>().material.color = Color.Lerp(startColourText, new Color(startColourText.r, startColourText.g, startColourText.b, 0), elapsedTime - 1);
                baseRenderer.material.color = Color.Lerp(startColourBase, new Color(startColourBase.r, startColourBase.g, startColourBase.b, 0), elapsedTime - 1);
            }
            yield return null;
        }

        //all is done, send me back home.
        transform.position = new Vector3(0, 5, 0);
        // Colors are restored before deactivating so the next announce starts opaque.
        GetComponent<Renderer>().material.color = startColourText;
        baseRenderer.material.color = startColourBase;
        gameObject.SetActive(false);
    }
}
