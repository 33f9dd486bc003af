/*
 * Runs a tap-boost effect that pays out a pooled bonus when it ends. activateTapEffect starts
 * glowFade unless the effect is already active. While it runs, addDirtToPool gathers dirt into
 * dirtPool. When the glow fades out, giveMoreDirt pays ten times the pool at once and empties it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tap_Effect : MonoBehaviour {
    [Header("Accessors")]
    public Game_Controller currentGC;
    public Sound currentS;
    [Space(10)]
    [Header("Character Variables")]
    public SpriteRenderer glowCharacter;
    [Space(10)]
    [Header("Colours")]
    private Color32 glowStartColour, glowEndColour;
    [Space(10)]
    [Header("Base Vars")]
    public bool tapEffectActive;
    double dirtPool;
    public Text announcementObject;
    public Announcement_Panel currentAP;

    private void Start()
    {
        glowStartColour = glowCharacter.color;
        // Same RGB as the sprite's colour with alpha 255, so the glow only changes opacity.
        glowEndColour = new Color32(glowStartColour.r, glowStartColour.g, glowStartColour.b, 255);
    }
    public bool activateTapEffect()
    {
        if (!tapEffectActive)
        {
            tapEffectActive = true;
            glowCharacter.enabled = true;
            StartCoroutine(glowFade());
            return true;
        } else
        {
            currentAP.addAnnouncement("Already active!");
            return false;
        }
        
    }
    private IEnumerator glowFade()
    {

        float i = 0f;
        currentS.playTapGuyMain();
        while (i<1f)
        {
            // Dividing by 10 makes the fade-in take about 10 seconds. The glow then holds for 1 s
            // and fades out over 1 s.
            i += Time.deltaTime / 10f;
            glowCharacter.color = Color32.Lerp(glowStartColour, glowEndColour, i);
            yield return null;
        }
        glowCharacter.color = glowEndColour;
        i = 0f;
        while (i < 1f)
        {
            i += Time.deltaTime;
            yield return null;
        }
        i = 0f;
        while (i < 1f)
        {
            i += Time.deltaTime;
            glowCharacter.color = Color32.Lerp(glowEndColour, glowStartColour, i);
            yield return null;
        }
        glowCharacter.color = glowStartColour;
        glowCharacter.enabled = false;
        // The active flag is cleared before the payout, so a new activation can start as soon as
        // the glow has faded.
        tapEffectActive = false;
        StartCoroutine(giveMoreDirt());
        currentS.stopCurrent();
        currentS.playTapGuyEnd();
    }
    public void addDirtToPool(double toAdd)
    {
        dirtPool += toAdd;
    }
    private IEnumerator giveMoreDirt()
    {
        // The pool is multiplied once at payout. For example, 250 gathered becomes 2500.
        dirtPool *= 10;
        announcementObject.text = "+" + currentGC.getDirtAsStringForAnnounce(dirtPool);
        announcementObject.gameObject.SetActive(true);
        announcementObject.rectTransform.anchoredPosition = new Vector3(0f,-290f);
        announcementObject.GetComponent<Announce_UI_object>().startText(0.5f);
        currentGC.UpdateProgressBar();
        currentGC.addDirt(dirtPool);
        currentGC.setDirtText(true);
        // The pool is emptied before the first yield, so dirt added afterwards counts toward the
        // next activation only.
        dirtPool = 0f;
        yield return new WaitForSeconds(0.6f);
        // After 0.6 s the text returns to its hidden position off screen and is deactivated.
        announcementObject.rectTransform.anchoredPosition = new Vector3(0f, -602f);
        announcementObject.gameObject.SetActive(false);
    }
}
