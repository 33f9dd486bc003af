/*
 * Flashes a white sheet over the screen while the ground generator turns every block to its super
 * form. Start caches the sheet's material and builds a fully transparent copy of its colour, so
 * Start must run before changeGround. whiteFlash fades from the original colour to transparent,
 * then restores the original colour so the next flash begins opaque.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Comet_Change : MonoBehaviour {
    public Ground_Generator_Optimised currentG;

    public GameObject whiteSheet;
    private Material whiteMat;
    private Color whiteBefore, whiteAfter;
    public void changeGround()
    {
        StartCoroutine(whiteFlash());
    }
    public Sound currentS;
    private IEnumerator whiteFlash()
    {
        float i = 0f;
        whiteSheet.SetActive(true);
        currentG.changeAllSuper();
        currentS.playGnomeLand();
        while (i<1f)
        {
            // The step is multiplied by 4, so the fade lasts about a quarter of a second.
            i += Time.deltaTime * 4;
            whiteMat.color = Color.Lerp(whiteBefore, whiteAfter, i);

            yield return null;
        }
        whiteSheet.SetActive(false);
        whiteMat.color = whiteBefore;
    }
    private void Start()
    {
        whiteMat = whiteSheet.GetComponent<SpriteRenderer>().material;
        whiteBefore = whiteMat.color;
        // Keeps the RGB and sets alpha to 0, so the lerp only fades opacity.
        whiteAfter = new Color(whiteBefore.r, whiteBefore.g, whiteBefore.b, 0f);
    }
    public void playSound()
    {
        currentS.playCometEntrance();
    }
}
