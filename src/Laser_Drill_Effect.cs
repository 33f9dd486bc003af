/*
 * Fires a laser drill that pays out dirt and blocks in 25 equal parts. fireLaser works out the
 * total dirt once, marks the drill as busy with pewing and starts the chain. The chain is
 * laserLengthColour, which grows and colours the pulse, then repeated doLaserWiggle coroutines,
 * each paying one part, then endLaser, which resets all visuals and clears pewing. While pewing is
 * set, more calls only post an announcement and return false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Laser_Drill_Effect : MonoBehaviour {
    [Header("Accessors")]
    public Game_Controller currentGC;
    public Achievement_Controller currentAC;
    public Item_Manager currentIM;
    public Announcement_Panel currentAP;
    public Sound currentS;
    /// <summary>
    /// This is never assigned, so it stays 0 and the pulse grows from zero length.
    /// </summary>
    private float startLength;
    [Space(10)]
    [Header("Laser Drill Colours")]
    private Color32 startColour = new Color32(113,30,30,255);
    private Color32 endColour = new Color32(255, 255, 255, 255);
    [Space(10)]
    [Header("Laser Drill Objects")]
    public SpriteRenderer linePulseRenderer;
    public Transform linePulseTransform;
    public GameObject linePulseObject;

    public SpriteRenderer mainLaserRenderer;
    public Transform mainLaserTransform;
    public GameObject mainLaserObject;
    int wiggles;
    /// <summary>
    /// Number of wiggles, and so of payouts. The dirt and the 10000 blocks are each split across
    /// them.
    /// </summary>
    private int maxWiggles = 25;
    public bool pewing;
    [Space(10)]
    [Header("Laser Drill Dimensions")]
    private float pulseWidth = 0.2f;
    private float endLength = 33;
    public Text laserDrillAnnounce;
    public Announce_UI_object laserDrillAnnounceAccess;
    private double laserDirt;
    private double tempLaserDirtLand;
    private double tempLaserDirtDiggerPercentage;
    private double tempLaserDirtRefineryPercentage;
    private double tempLaserDirtOverallPercentage;
    /// <summary>
    /// Random positions for the payout text. Index 0 is the resting position, which endLaser
    /// restores.
    /// </summary>
    private Vector3[] textPositionList = new Vector3[10];
    private void Start()
    {
        textPositionList[0] = laserDrillAnnounce.rectTransform.anchoredPosition;
        textPositionList[1] = laserDrillAnnounce.rectTransform.anchoredPosition + new Vector2(0, 2f);
        textPositionList[2] = laserDrillAnnounce.rectTransform.anchoredPosition + new Vector2(0, -100);
        textPositionList[3] = laserDrillAnnounce.rectTransform.anchoredPosition + new Vector2(100, 100f);
        textPositionList[4] = laserDrillAnnounce.rectTransform.anchoredPosition + new Vector2(-100, 100f);
        textPositionList[5] = laserDrillAnnounce.rectTransform.anchoredPosition + new Vector2(-100, 100f);
        textPositionList[6] = laserDrillAnnounce.rectTransform.anchoredPosition + new Vector2(150, 100f);
        textPositionList[7] = laserDrillAnnounce.rectTransform.anchoredPosition + new Vector2(100, 150f);
        textPositionList[8] = laserDrillAnnounce.rectTransform.anchoredPosition + new Vector2(150, 150f);
        textPositionList[9] = laserDrillAnnounce.rectTransform.anchoredPosition + new Vector2(-100, 150f);
    }
    public bool fireLaser()
    {
        if (!pewing)
        {
            laserDirt = 0f;
            // The base dirt is for 10000 blocks, which matches the block total added across the
            // wiggles.
            laserDirt += currentGC.calculateOverNinetyLaser(10000);

            if (currentGC.landDirtModifier>0)
            {
                // The land modifier adds a fraction of the base. For example, 1000 with a modifier
                // of 0.5 gives 1500.
                tempLaserDirtLand = laserDirt * currentGC.landDirtModifier;
                laserDirt += tempLaserDirtLand;
            }

            // Each percentage is a multiplier where 1 means no bonus. The three bonuses are added
            // together, each taken from the land-adjusted value rather than compounded. For
            // example, 1500 with digger 1.2, refinery 1.1 and overall 1.0 gives 1500 + 300 + 150 +
            // 0 = 1950.
            tempLaserDirtDiggerPercentage = laserDirt * (currentGC.diggerPercentage-1);
            tempLaserDirtRefineryPercentage = laserDirt * (currentGC.refineryPercentage-1);
            tempLaserDirtOverallPercentage = laserDirt * (currentGC.overallPercentage-1);

            laserDirt += tempLaserDirtDiggerPercentage;
            laserDirt += tempLaserDirtRefineryPercentage;
            laserDirt += tempLaserDirtOverallPercentage;

            // Doubling comes last, after all bonuses, so 1950 becomes 3900 and each of the 25
            // wiggles pays 156.
            if (currentGC.doubleDirt)
            {
                laserDirt *= 2;
            }

            laserDrillAnnounce.text = "+" + currentGC.getDirtAsStringForAnnounce(laserDirt / maxWiggles);
            pewing = true;
            linePulseObject.SetActive(true);
            StartCoroutine(laserLengthColour());
            return true;
        } else
        {
            currentAP.addAnnouncement("Already active");
            return false;
        }
        
    }
    private IEnumerator laserLengthColour()
    {
        float i = 0f;
        currentS.playLaserStart();
        while (i < 1f)
        {
            i += Time.deltaTime * 10;
            // The pulse stretches over about 0.1 s, turns from dark red to white over about 0.25
            // s, then pauses 0.25 s before the wiggles.
            linePulseTransform.localScale = Vector3.Lerp(new Vector3(pulseWidth, startLength, 1f), new Vector3(pulseWidth, endLength, 1f), i);
            yield return null;
        }
        i = 0f;
        while (i<1f)
        {
            i += Time.deltaTime * 4f;
            linePulseRenderer.color = Color32.Lerp(startColour, endColour, i);
            yield return null;
        }
        i = 0f;
        while (i < 0.25f)
        {
            i += Time.deltaTime;
            yield return null;
        }
        StartCoroutine(doLaserWiggle());
        currentS.playLaserCharge();
    }
    private IEnumerator doLaserWiggle()
    {
        float i = 0f;
        currentS.playLaserMain();
        mainLaserRenderer.enabled = true;
        while (i<1f)
        {
            // Each wiggle widens and narrows the beam over about 0.05 s in total, then pays one
            // part.
            i += Time.deltaTime * 40;
            mainLaserTransform.localScale = Vector3.Lerp(new Vector3(6f, 15f, 1f), new Vector3(6.2f, 15f, 1f), i);

            yield return null;
        }
        i = 0f;
        while (i < 1f)
        {
            i += Time.deltaTime * 40;
            mainLaserTransform.localScale = Vector3.Lerp(new Vector3(6.2f, 15f, 1f), new Vector3(6f, 15f, 1f), i);

            yield return null;
        }
        laserDrillAnnounce.gameObject.SetActive(true);
        laserDrillAnnounce.rectTransform.anchoredPosition = textPositionList[Random.Range(0,textPositionList.Length)];
        laserDrillAnnounceAccess.startText(0.1f);
        currentGC.UpdateProgressBar();
        // Integer division gives 400 blocks per wiggle, 10000 over all 25.
        currentGC.overallBlocks += 10000 / maxWiggles;
        currentAC.checkBlockCount(currentGC.overallBlocks, false);
        currentGC.addDirt(laserDirt / maxWiggles);
        currentGC.setDirtText(true);
        wiggles++;
        if (wiggles>=maxWiggles)
        {
            endLaser();
        } else
        {
            // Each wiggle starts the next as a new coroutine until wiggles reaches maxWiggles.
            StartCoroutine(doLaserWiggle());
        }
    }
    private void endLaser()
    {
        currentS.stopCurrent();
        currentS.playGnomeLeave();
        laserDrillAnnounce.rectTransform.anchoredPosition = textPositionList[0];
        laserDrillAnnounce.gameObject.SetActive(false);
        // Puts the counter, scales, colour and text position back to their start values so the
        // next fireLaser starts clean. pewing is cleared last.
        wiggles = 0;
        linePulseTransform.localScale = new Vector3(pulseWidth, startLength, 1f);
        linePulseRenderer.color = startColour;
        mainLaserTransform.localScale = new Vector3(6f, 15f, 1f);
        linePulseObject.SetActive(false);
        mainLaserRenderer.enabled = false;
        pewing = false;
    }
}
