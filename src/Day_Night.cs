/*
 * Runs a repeating cycle of a 60-second day and a 60-second night for whichever land the game
 * controller reports, and swaps the scene art when the land changes. The cycle coroutine adds
 * frame time to i and calls the day or night step for Gc.currentLand. Each step slides moverObj
 * from startMove toward endMove by i/60 and flips day when i reaches 60. Day ends go through
 * doEndCycle, which counts the cycle with the game controller, and each day step also reports it
 * to the contract controller. Each changeTo method first calls resetRandomLandValues, then enables
 * its land's sky objects, chosen by the current day flag, and sets its own sprites.
 */
using UnityEngine;
using System.Collections;

/* 
 *  Controls the day night cycle as well as the cycle between regular land and other locations (underwater, etc)
 *  
 */

public class Day_Night : MonoBehaviour {
    public GameObject moverObj;
    public GameObject moon;
    public GameObject sun;
    public Renderer skySprite;
    public GameObject nightSky;
    /// <summary>
    /// Keeps cycle running; once false, the coroutine exits at its next loop check, and nothing
    /// here restarts it.
    /// </summary>
    public bool isActive;
    public Transform startPos;
    public Transform endPos;
    public Game_Controller Gc;
    public GameObject stars;
    /// <summary>
    /// The sun's starting height, used as the y of both path ends so the mover only travels
    /// sideways.
    /// </summary>
    float sunY;
    /// <summary>
    /// True during the day half; the land-change methods read it to choose day or night art.
    /// </summary>
    bool day = true;
    /// <summary>
    /// Seconds into the current day or night half, reset to 0 when each half ends.
    /// </summary>
    float i;
    Vector3 startMove;
    Vector3 endMove;
    public SpriteRenderer generatorBorder;
    public Sprite dirtPiles1Base;
    public Sprite dirtPiles2Base;
    public Sprite dirtPiles3Base;
    public Sprite dirtPiles4Base;
    public Sprite dirtPiles5Base;
    public Sprite stoneBorderDefault;

    public Sprite dirtBackgroundDefault;

    public Transform stoneBorder; 

    public Transform grass;

    public Sprite moonGrass;

    /* Moon */
    public GameObject dayEarthSrptie;
    public GameObject nightEarthSprite;
    public GameObject moonSky;
    
    public Sprite moonDirtPile1;
    public Sprite moonDirtPile2;
    public Sprite moonDirtPile3;
    public Sprite moonDirtPile4;
    public Sprite moonDirtPile5;

    public SpriteRenderer dirtPile1;
    public SpriteRenderer dirtPile2;
    public SpriteRenderer dirtPile3;
    public SpriteRenderer dirtPile4;
    public SpriteRenderer dirtPile5;
    public SpriteRenderer dirtPile6;
    public SpriteRenderer dirtPile7;
    public SpriteRenderer dirtPile8;
    public SpriteRenderer dirtPile9;
    public SpriteRenderer dirtPile10;

    public Dirt_Dropper currentDirtDropper1;
    public Dirt_Dropper currentDirtDropper2;

    public Transform backGroundDirt;

    public Sprite moonBackgroundSprite;

    /* Underwater */

    public Sprite underwaterGrass;

    public GameObject dayUnderwaterSprite;
    public GameObject nightUnderwaterSprite;

    public GameObject underwaterSky;

    public Sprite underwaterDirtPile1;
    public Sprite underwaterDirtPile2;
    public Sprite underwaterDirtPile3;
    public Sprite underwaterDirtPile4;
    public Sprite underwaterDirtPile5;

    public Sprite underwaterBackgroundSprite;

    public GameObject underwaterOverlay;
    public GameObject underwaterHill1;
    public GameObject underwaterHill2;

    public Transform underwaterSeaweed;

    /* Dirt realm */
    public Renderer dirtSky;

    public GameObject dirtNightSky;
    public GameObject dirtDayMove;
    public GameObject dirtNightMove;

    public Sprite dirtGrass;

    public Sprite dirtStoneSprite;

    /* Sun realm */
    public GameObject sunSky;
    public Sprite sunGrass;
    public Sprite sunDirtPile1;
    public Sprite sunDirtPile2;
    public Sprite sunDirtPile3;
    public Sprite sunDirtPile4;
    public Sprite sunDirtPile5;

    public GameObject sunMoon;

    public Sprite sunBackgroundSprite;
    public Sprite sunStoneSprite;

    public Contract_Controller currentCC;

    // Use this for initialization
    void Start()
    {
        // x and z come from the marker transforms and y from the sun, so only the horizontal
        // position changes during the lerp.
        sunY = sun.transform.position.y;
        startMove = new Vector3(startPos.position.x, sunY, startPos.position.z);
        endMove = new Vector3(endPos.position.x, sunY, endPos.position.z);
        isActive = true;
        StartCoroutine(cycle());
    }
    /// <summary>
    /// Hides the sky objects of every land and restores the default background and stone sprites on
    /// each parent and its direct children, so a changeTo method only has to enable its own parts.
    /// Grass and dirt piles are not reset here; every changeTo method sets them itself.
    /// </summary>
    void resetRandomLandValues()
    {
        underwaterHill1.SetActive(false);
        underwaterHill2.SetActive(false);
        underwaterSeaweed.gameObject.SetActive(false);
        underwaterSky.SetActive(false);
        underwaterOverlay.SetActive(false);
        nightSky.SetActive(false);
        skySprite.gameObject.SetActive(false);
        moon.SetActive(false);
        sun.SetActive(false);
        moonSky.SetActive(false);
        dayUnderwaterSprite.SetActive(false);
        nightUnderwaterSprite.SetActive(false);
        dayEarthSrptie.SetActive(false);
        nightEarthSprite.SetActive(false);
        dirtSky.gameObject.SetActive(false);
        dirtNightSky.SetActive(false);
        dirtDayMove.SetActive(false);
        dirtNightMove.SetActive(false);
        sunSky.SetActive(false);
        sunMoon.SetActive(false);
        stars.SetActive(false);

        int backChildCount = backGroundDirt.childCount;
        backGroundDirt.GetComponent<SpriteRenderer>().sprite = dirtBackgroundDefault;
        for (int j = 0; j < backChildCount; j++)
        {
            backGroundDirt.GetChild(j).GetComponent<SpriteRenderer>().sprite = dirtBackgroundDefault;
        }

        int stoneChildCount = stoneBorder.childCount;
        stoneBorder.GetComponent<SpriteRenderer>().sprite = stoneBorderDefault;
        for (int j = 0; j < stoneChildCount; j++)
        {
            stoneBorder.GetChild(j).GetComponent<SpriteRenderer>().sprite = stoneBorderDefault;
        }
    }

    public void changeToUnderwater()
    {
        resetRandomLandValues();

        // Set to white at once, whatever the current half, clearing any tint left by
        // transitionOtherObjectsStart.
        generatorBorder.color = Color.white;

        underwaterOverlay.SetActive(true);
        underwaterHill1.SetActive(true);
        underwaterHill2.SetActive(true);
        underwaterSeaweed.gameObject.SetActive(true);
        grass.GetComponent<SpriteRenderer>().sprite = underwaterGrass;
        int grassChildCount = grass.childCount;
        for (int j = 0; j < grassChildCount; j++)
        {
            grass.GetChild(j).GetComponent<SpriteRenderer>().sprite = underwaterGrass;
        }
        int backChildCount = backGroundDirt.childCount;
        backGroundDirt.GetComponent<SpriteRenderer>().sprite = underwaterBackgroundSprite;
        for (int j = 0; j < backChildCount; j++)
        {
            backGroundDirt.GetChild(j).GetComponent<SpriteRenderer>().sprite = underwaterBackgroundSprite;
        }
        underwaterSky.SetActive(true);
        // The day flag chooses which underwater sprite shows first; the underwater day and night
        // steps then swap them at each half's end.
        if (day == true)
        {
            dayUnderwaterSprite.SetActive(true);
            nightUnderwaterSprite.SetActive(false);
        }
        else
        {
            dayUnderwaterSprite.SetActive(false);
            nightUnderwaterSprite.SetActive(true);
        }

        changeDirtPilesToUnderwater();
    }

    public void changeToMoon()
    {
        resetRandomLandValues();

        generatorBorder.color = Color.white;

        grass.GetComponent<SpriteRenderer>().sprite = moonGrass;
        int grassChildCount = grass.childCount;
        for (int j = 0; j < grassChildCount; j++)
        {
            grass.GetChild(j).GetComponent<SpriteRenderer>().sprite = moonGrass;
        }
        int backChildCount = backGroundDirt.childCount;
        backGroundDirt.GetComponent<SpriteRenderer>().sprite = moonBackgroundSprite;
        for (int j = 0; j < backChildCount; j++)
        {
            backGroundDirt.GetChild(j).GetComponent<SpriteRenderer>().sprite = moonBackgroundSprite;
        }
        moonSky.SetActive(true);
        // Stars stay on for the moon in both halves; the moon steps only swap the day and night
        // earth sprites.
        stars.SetActive(true);
        if (day == true)
        {
            dayEarthSrptie.SetActive(true);
            nightEarthSprite.SetActive(false);
        }
        else
        {
            dayEarthSrptie.SetActive(false);
            nightEarthSprite.SetActive(true);
        }
        changeDirtPilesToMoon();
    }

    public void changeToDirtDimension()
    {
        resetRandomLandValues();

        generatorBorder.color = Color.white;

        grass.GetComponent<SpriteRenderer>().sprite = dirtGrass;
        int grassChildCount = grass.childCount;
        for (int j = 0; j < grassChildCount; j++)
        {
            grass.GetChild(j).GetComponent<SpriteRenderer>().sprite = dirtGrass;
        }
        
        // The sky, night sky and stars follow the day flag directly here; after that the dimension
        // steps switch them at each half's end.
        dirtSky.gameObject.SetActive(day);
        dirtNightSky.SetActive(!day);
        stars.SetActive(!day);
        if (day == true)
        {
            dirtDayMove.SetActive(true);
            dirtNightMove.SetActive(false);
        }
        else
        {
            dirtDayMove.SetActive(false);
            dirtNightMove.SetActive(true);
        }

        int stoneChildCount = stoneBorder.childCount;
        stoneBorder.GetComponent<SpriteRenderer>().sprite = dirtStoneSprite;
        for (int j = 0; j < stoneChildCount; j++)
        {
            stoneBorder.GetChild(j).GetComponent<SpriteRenderer>().sprite = dirtStoneSprite;
        }

        changeDirtPilesToDimension();
    }

    public void changeToSun()
    {
        resetRandomLandValues();

        generatorBorder.color = Color.white;

        grass.GetComponent<SpriteRenderer>().sprite = sunGrass;
        int grassChildCount = grass.childCount;
        for (int j = 0; j < grassChildCount; j++)
        {
            grass.GetChild(j).GetComponent<SpriteRenderer>().sprite = sunGrass;
        }

        // The sun land uses one sky in both halves, so the sun steps only move the mover and flip
        // day.
        sunSky.SetActive(true);
        sunMoon.SetActive(true);

        int stoneChildCount = stoneBorder.childCount;
        stoneBorder.GetComponent<SpriteRenderer>().sprite = sunStoneSprite;
        for (int j = 0; j < stoneChildCount; j++)
        {
            stoneBorder.GetChild(j).GetComponent<SpriteRenderer>().sprite = sunStoneSprite;
        }

        int backChildCount = backGroundDirt.childCount;
        backGroundDirt.GetComponent<SpriteRenderer>().sprite = sunBackgroundSprite;
        for (int j = 0; j < backChildCount; j++)
        {
            backGroundDirt.GetChild(j).GetComponent<SpriteRenderer>().sprite = sunBackgroundSprite;
        }

        changeDirtPilesToSun();
    }

    /// <summary>
    /// Ten pile renderers share five sprites: piles 6 to 10 reuse sprites 1 to 5 in order. Both
    /// droppers are switched to the same land.
    /// </summary>
    void changeDirtPilesToMoon()
    {
        dirtPile1.sprite = moonDirtPile1;
        dirtPile2.sprite = moonDirtPile2;
        dirtPile3.sprite = moonDirtPile3;
        dirtPile4.sprite = moonDirtPile4;
        dirtPile5.sprite = moonDirtPile5;
        dirtPile6.sprite = moonDirtPile1;
        dirtPile7.sprite = moonDirtPile2;
        dirtPile8.sprite = moonDirtPile3;
        dirtPile9.sprite = moonDirtPile4;
        dirtPile10.sprite = moonDirtPile5;
        currentDirtDropper1.setDropperToMoon();
        currentDirtDropper2.setDropperToMoon();
    }

    /// <summary>
    /// Same ten-from-five mapping as the moon piles, using the underwater set.
    /// </summary>
    void changeDirtPilesToUnderwater()
    {
        dirtPile1.sprite = underwaterDirtPile1;
        dirtPile2.sprite = underwaterDirtPile2;
        dirtPile3.sprite = underwaterDirtPile3;
        dirtPile4.sprite = underwaterDirtPile4;
        dirtPile5.sprite = underwaterDirtPile5;
        dirtPile6.sprite = underwaterDirtPile1;
        dirtPile7.sprite = underwaterDirtPile2;
        dirtPile8.sprite = underwaterDirtPile3;
        dirtPile9.sprite = underwaterDirtPile4;
        dirtPile10.sprite = underwaterDirtPile5;
        currentDirtDropper1.setDropperToUnderwater();
        currentDirtDropper2.setDropperToUnderwater();
    }

    /// <summary>
    /// Same mapping, using the base pile sprites.
    /// </summary>
    void changeDirtPilesToDimension()
    {
        dirtPile1.sprite = dirtPiles1Base;
        dirtPile2.sprite = dirtPiles2Base;
        dirtPile3.sprite = dirtPiles3Base;
        dirtPile4.sprite = dirtPiles4Base;
        dirtPile5.sprite = dirtPiles5Base;
        dirtPile6.sprite = dirtPiles1Base;
        dirtPile7.sprite = dirtPiles2Base;
        dirtPile8.sprite = dirtPiles3Base;
        dirtPile9.sprite = dirtPiles4Base;
        dirtPile10.sprite = dirtPiles5Base;
        currentDirtDropper1.setDropperToDimension();
        currentDirtDropper2.setDropperToDimension();
    }

    /// <summary>
    /// Same mapping, using the sun set.
    /// </summary>
    void changeDirtPilesToSun()
    {
        dirtPile1.sprite = sunDirtPile1;
        dirtPile2.sprite = sunDirtPile2;
        dirtPile3.sprite = sunDirtPile3;
        dirtPile4.sprite = sunDirtPile4;
        dirtPile5.sprite = sunDirtPile5;
        dirtPile6.sprite = sunDirtPile1;
        dirtPile7.sprite = sunDirtPile2;
        dirtPile8.sprite = sunDirtPile3;
        dirtPile9.sprite = sunDirtPile4;
        dirtPile10.sprite = sunDirtPile5;
        currentDirtDropper1.setDropperToSun();
        currentDirtDropper2.setDropperToSun();
    }

    void doMoonDayCycle()
    {
        // Example: at i = 30 the mover is halfway between startMove and endMove. Lerp clamps i/60
        // to 1, so a frame that overshoots 60 still places the mover at endMove before the reset
        // below.
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);

        if (i >= 60)
        {
            doEndCycle();
            dayEarthSrptie.gameObject.SetActive(false);
            nightEarthSprite.gameObject.SetActive(true);
            // Only the day end reports to the contracts, so one full day and night counts once.
            currentCC.checkContracts(Contract_Controller.contractType.play_Day_Cycles, 1);
        }
    }

    /// <summary>
    /// A night end sets day and i directly instead of calling doEndCycle, so only day ends add to
    /// the day count. The mover is not snapped back here; the next frame's small i places it near
    /// startMove.
    /// </summary>
    void doMoonNightCycle()
    {
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);

        if (i >= 60)
        {
            day = true;
            i = 0;
            dayEarthSrptie.gameObject.SetActive(true);
            nightEarthSprite.gameObject.SetActive(false);
        }
    }

    void doUnderwaterDayCycle()
    {
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);

        if (i >= 60)
        {
            doEndCycle();
            dayUnderwaterSprite.gameObject.SetActive(false);
            nightUnderwaterSprite.gameObject.SetActive(true);
            currentCC.checkContracts(Contract_Controller.contractType.play_Day_Cycles, 1);
        }
    }

    void doUnderwaterNightCycle()
    {
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);

        if (i >= 60)
        {
            day = true;
            i = 0;
            dayUnderwaterSprite.gameObject.SetActive(true);
            nightUnderwaterSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs one step per frame and reads the land every frame, so a land switch mid-half carries i
    /// and day over to the new land's steps. For a land number outside 0 to 4, no step runs but i
    /// keeps growing, so the half ends on the first frame back in a known land if i has passed 60.
    /// </summary>
    IEnumerator cycle()
    {
        while (isActive == true)
        {
            i = i + Time.deltaTime;

            switch (Gc.currentLand)
            {
                case 0:
                    if (day == true)
                    {
                        doDayCycle();
                    }
                    else
                    {
                        doNightCycle();
                    }
                    break;
                case 1:
                    if (day == true)
                    {
                        doUnderwaterDayCycle();
                    }
                    else
                    {
                        doUnderwaterNightCycle();
                    }
                    break;
                case 2:
                    if (day == true)
                    {
                        doMoonDayCycle();
                    }
                    else
                    {
                        doMoonNightCycle();
                    }
                    break;
                case 3:
                    if (day == true)
                    {
                        doSunDayCycle();
                    }
                    else
                    {
                        doSunNightCycle();
                    }
                    break;
                case 4:
                    if (day == true)
                    {
                        doDimensionDayCycle();
                    }
                    else
                    {
                        doDimensionNightCycle();
                    }
                    break;
            }
            yield return null;
        }
    }

    void doDimensionDayCycle()
    {
        // Switches to the day movers on the first day frame where the night ones are still shown.
        if (dirtNightMove.activeSelf == true)
        {
            dirtDayMove.SetActive(true);
            dirtNightMove.SetActive(false);
        }

        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);

        if (i >= 60)
        {
            doEndCycle();

            // Guarded by the night sky's state, so the sky swap and the border reset run only when
            // the sky is still in its day form.
            if (dirtNightSky.activeSelf == false)
            {
                dirtNightSky.SetActive(true);
                stars.SetActive(true);
                dirtSky.gameObject.SetActive(false);
                transitionOtherObjectsEnd();
            }

            currentCC.checkContracts(Contract_Controller.contractType.play_Day_Cycles, 1);
        }
    }

    void doDimensionNightCycle()
    {
        if (dirtDayMove.activeSelf == true)
        {
            dirtDayMove.SetActive(false);
            dirtNightMove.SetActive(true);
        }

        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);

        if (i >= 60)
        {
            day = true;
            i = 0;

            // The mirror of the day-end guard: the day sky, hidden stars and the tinted border
            // come back only if the night sky is still shown.
            if (dirtNightSky.activeSelf == true)
            {
                dirtNightSky.SetActive(false);
                stars.SetActive(false);
                dirtSky.gameObject.SetActive(true);
                transitionOtherObjectsStart();
            }
        }
    }

    void doDayCycle()
    {
        // Swaps the moon for the sun on the first day frame where the moon is still shown.
        if (moon.activeSelf == true)
        {
            sun.SetActive(true);
            moon.SetActive(false);
        }

        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);

        if (i >= 60)
        {
            doEndCycle();

            if (nightSky.activeSelf == false)
            {
                nightSky.SetActive(true);
                stars.SetActive(true);
                skySprite.gameObject.SetActive(false);
                transitionOtherObjectsEnd();
            }

            currentCC.checkContracts(Contract_Controller.contractType.play_Day_Cycles, 1);
        }
    }

    void doNightCycle()
    {
        // Swaps the sun for the moon on the first night frame where the sun is still shown.
        if (sun.activeSelf == true)
        {
            sun.SetActive(false);
            moon.SetActive(true);
        }
        
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);

        if (i >= 60)
        {
            day = true;
            i = 0;

            if (nightSky.activeSelf == true)
            {
                nightSky.SetActive(false);
                stars.SetActive(false);
                skySprite.gameObject.SetActive(true);
                transitionOtherObjectsStart();
            }
        }
    }

    /// <summary>
    /// Shared day-end step: it snaps the mover to the startPos transform, switches to night,
    /// restarts the timer and adds a day cycle to the game controller. Each caller reports to the
    /// contracts itself.
    /// </summary>
    void doEndCycle()
    {
        moverObj.transform.position = startPos.position;
        day = false;
        i = 0;
        Gc.addDayCycle();
    }

    void doSunDayCycle()
    {
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);

        if (i >= 60)
        {
            doEndCycle();
            currentCC.checkContracts(Contract_Controller.contractType.play_Day_Cycles, 1);
        }
    }

    /// <summary>
    /// The sun night changes no art; only the mover, the timer and the day flag change.
    /// </summary>
    void doSunNightCycle()
    {
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);

        if (i >= 60)
        {
            day = true;
            i = 0;
        }
    }

    /// <summary>
    /// Called when a regular or dirt-dimension night ends; the matching day end calls
    /// transitionOtherObjectsEnd, which sets the border back to white.
    /// </summary>
    void transitionOtherObjectsStart()
    {
        generatorBorder.color = new Color32(69, 69, 60, 255);
    }

    void transitionOtherObjectsEnd()
    {
        generatorBorder.color = Color.white;
    }
}
