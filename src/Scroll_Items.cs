/*
 * Runs the crate-opening screen. Each opened crate becomes a freshly rolled list of 33 items; one
 * of them is picked and handed to the item manager (currentIM) according to its type. A single
 * crate goes through openButton, which takes a crate and starts the doScroll coroutine. Unless the
 * animation toggle is on, that coroutine fills the 33 slot widgets and slides scrollBar across a
 * 3-by-11 grid of slot positions before landing on the picked index. openAllCrates instead runs
 * openAllMethod, which opens every crate held at its start with no slide, 0.3 seconds apart, and
 * saves once at the end. The flags isScrolling and isOpeningCratesAuto stop openButton while
 * either path runs, and isOpeningCratesAuto also stops a second openAllMethod.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result card (currentIC), the 33 slot widgets and the moving scrollBar are all driven from
/// here; inventory changes go through currentIM.
/// </summary>
public class Scroll_Items : MonoBehaviour
{
    /// <summary>
    /// Item kinds. getNewItem only ever rolls the first five, while doScroll and openAllMethod also
    /// hand out bonus, crate and jackpot through their own item-manager calls.
    /// </summary>
    [System.Serializable]
    public enum itemTypes
    {
        shovel,
        hat,
        gloves,
        boots,
        jacket,
        jackpot,
        crate,
        bonus,
        none
    }

    /// <summary>
    /// Rarity tiers in the order getNewItem tests them; red1 and red2 each get their own separate
    /// roll at redChance.
    /// </summary>
    [System.Serializable]
    public enum itemRarities
    {
        white,
        green,
        blue,
        purple,
        yellow,
        red1,
        red2
    }

    /// <summary>
    /// One rolled item as it is passed to the item manager; itemID stays 0 until the item is
    /// granted and receives an ID from currentIM.getItemID.
    /// </summary>
    [System.Serializable]
    public struct Item
    {
        public itemTypes type;
        public itemRarities rarity;
        /// <summary>
        /// Rolled as 1 to 5 inclusive by getNewItem, because the int overload of Random.Range
        /// excludes its upper bound.
        /// </summary>
        public int itemRoll;
        /// <summary>
        /// Sprite variant index: 0 to 5 for shovels, 0 to 2 for the other equipment types.
        /// </summary>
        public int itemImage;
        public long itemID;
    }

    /// <summary>
    /// The item picked for the current scroll or auto-open step. It is a struct copied out of
    /// ItemList, so setting its itemID later does not change the list entry.
    /// </summary>
    public Item currentItem;
    /// <summary>
    /// Set by openButton and cleared only near the end of doScroll; while it is true, openButton
    /// does nothing.
    /// </summary>
    public bool isScrolling = false;
    public Item_Container currentIC;
    public Item_Manager currentIM;
    public Announcement_Panel currentAP;
    public Tutorial_Controller currentTC;
    public Sound currentS;
    public RectTransform scrollBar;
    /// <summary>
    /// Rebuilt with exactly 33 entries on each generateItemList call, one per slot in UIContainers
    /// and per grid position below.
    /// </summary>
    public List<Item> ItemList = new List<Item>();
    public float itemScrollTime = 0.15f;
    /// <summary>
    /// Slot centres in the scroll grid, row by row: slot k (0-based) sits at x = -250 + 50*(k %
    /// 11), y = -50*(k / 11). For example, slot 20 is row 1, column 9, at (200, -50). getItemPos
    /// maps an index to these.
    /// </summary>
    [System.NonSerialized] Vector3 item1Pos = new Vector2(-250f, 0f);
    [System.NonSerialized] Vector3 item2Pos = new Vector2(-200f, 0f);
    [System.NonSerialized] Vector3 item3Pos = new Vector2(-150f, 0f);
    [System.NonSerialized] Vector3 item4Pos = new Vector2(-100f, 0f);
    [System.NonSerialized] Vector3 item5Pos = new Vector2(-50f, 0f);
    [System.NonSerialized] Vector3 item6Pos = new Vector2(0f, 0f);
    [System.NonSerialized] Vector3 item7Pos = new Vector2(50f, 0f);
    [System.NonSerialized] Vector3 item8Pos = new Vector2(100f, 0f);
    [System.NonSerialized] Vector3 item9Pos = new Vector2(150f, 0f);
    [System.NonSerialized] Vector3 item10Pos = new Vector2(200f, 0f);
    [System.NonSerialized] Vector3 item11Pos = new Vector2(250f, 0f);

    [System.NonSerialized] Vector3 item12Pos = new Vector2(-250f, -50f);
    [System.NonSerialized] Vector3 item13Pos = new Vector2(-200f, -50f);
    [System.NonSerialized] Vector3 item14Pos = new Vector2(-150f, -50f);
    [System.NonSerialized] Vector3 item15Pos = new Vector2(-100f, -50f);
    [System.NonSerialized] Vector3 item16Pos = new Vector2(-50f, -50f);
    [System.NonSerialized] Vector3 item17Pos = new Vector2(0f, -50f);
    [System.NonSerialized] Vector3 item18Pos = new Vector2(50f, -50f);
    [System.NonSerialized] Vector3 item19Pos = new Vector2(100f, -50f);
    [System.NonSerialized] Vector3 item20Pos = new Vector2(150f, -50f);
    [System.NonSerialized] Vector3 item21Pos = new Vector2(200f, -50f);
    [System.NonSerialized] Vector3 item22Pos = new Vector2(250f, -50f);

    [System.NonSerialized] Vector3 item23Pos = new Vector2(-250f, -100f);
    [System.NonSerialized] Vector3 item24Pos = new Vector2(-200f, -100f);
    [System.NonSerialized] Vector3 item25Pos = new Vector2(-150f, -100f);
    [System.NonSerialized] Vector3 item26Pos = new Vector2(-100f, -100f);
    [System.NonSerialized] Vector3 item27Pos = new Vector2(-50f, -100f);
    [System.NonSerialized] Vector3 item28Pos = new Vector2(0f, -100f);
    [System.NonSerialized] Vector3 item29Pos = new Vector2(50f, -100f);
    [System.NonSerialized] Vector3 item30Pos = new Vector2(100f, -100f);
    [System.NonSerialized] Vector3 item31Pos = new Vector2(150f, -100f);
    [System.NonSerialized] Vector3 item32Pos = new Vector2(200f, -100f);
    [System.NonSerialized] Vector3 item33Pos = new Vector2(250f, -100f);

    /// <summary>
    /// One widget per slot. doScroll writes ItemList[k] into UIContainers[k] for k from 0 to 32, so
    /// all 33 elements must be assigned.
    /// </summary>
    public Small_Item_Container[] UIContainers = new Small_Item_Container[33];
    /// <summary>
    /// Shared progress counter for doScroll's timed loops; each loop resets it to 0 and runs until
    /// it reaches 1. The slot-stepping loop refers to it as this.i because that loop's own index is
    /// also named i.
    /// </summary>
    [System.NonSerialized] float i;

    /// <summary>
    /// Percent thresholds for getNewItem's rarity rolls. A roll of 0 to 99 passes when it is at
    /// least 100 minus the chance, so whiteChance 70 passes on 70 of the 100 possible values.
    /// </summary>
    [System.NonSerialized] int whiteChance = 70;
    [System.NonSerialized] int greenChance = 30;
    [System.NonSerialized] int blueChance = 15;
    [System.NonSerialized] int purpleChance = 5;
    [System.NonSerialized] int yellowChance = 2;
    [System.NonSerialized] int redChance = 1;
    [System.NonSerialized] float jackpotChance = 0.2f;
    [System.NonSerialized] float crateChance = 10f;
    [System.NonSerialized] float bonusChance = 20f;
    public GameObject itemColoursParent;

    public Sprite greyCrate;
    public Image buttonCrate;
    public Sprite normalCrate;
    public GameObject startText;

    public Toggle currentAnimationToggle;
    public GameObject openAllButton;
    /// <summary>
    /// True while openAllMethod runs; it blocks openButton and any second openAllCrates call.
    /// </summary>
    private bool isOpeningCratesAuto = false;

    /// <summary>
    /// Rolls one equipment item: a uniform type among shovel, hat, gloves, boots and jacket, then
    /// an image index for that type, then rarity, then a roll value.
    /// </summary>
    public Item getNewItem()
    {
        Item tempItem = new Item();

        if (true)
        {
            switch (Random.Range(0, 5))
            {
                case 0:
                    tempItem.type = itemTypes.shovel;
                    tempItem.itemImage = Random.Range(0, 6);
                    break;

                case 1:
                    tempItem.type = itemTypes.hat;
                    tempItem.itemImage = Random.Range(0, 3);
                    break;

                case 2:
                    tempItem.type = itemTypes.gloves;
                    tempItem.itemImage = Random.Range(0, 3);
                    break;

                case 3:
                    tempItem.type = itemTypes.boots;
                    tempItem.itemImage = Random.Range(0, 3);
                    break;

                case 4:
                    tempItem.type = itemTypes.jacket;
                    tempItem.itemImage = Random.Range(0, 3);
                    break;
            }

            // Rarities are tested top-down, each with its own fresh roll, and the first pass wins.
            // Worked odds: white 0.70; green 0.30 × 0.30 = 0.09; blue 0.21 × 0.15 ≈ 0.0315; purple
            // ≈ 0.0089; yellow ≈ 0.0034; red1 and red2 about 0.0017 each. The roughly 0.163 left
            // over falls to the default white below, so white ends near 0.863 overall.
            bool isFound = false;

            if ((Random.Range(0, 100) >= (100 - whiteChance)) && (!isFound))
            {
                isFound = true;
                tempItem.rarity = itemRarities.white;
            }
            if ((Random.Range(0, 100) >= (100 - greenChance)) && (!isFound))
            {
                isFound = true;
                tempItem.rarity = itemRarities.green;
            }
            if ((Random.Range(0, 100) >= (100 - blueChance)) && (!isFound))
            {
                isFound = true;
                tempItem.rarity = itemRarities.blue;
            }
            if ((Random.Range(0, 100) >= (100 - purpleChance)) && (!isFound))
            {
                isFound = true;
                tempItem.rarity = itemRarities.purple;
            }
            if ((Random.Range(0, 100) >= (100 - yellowChance)) && (!isFound))
            {
                isFound = true;
                tempItem.rarity = itemRarities.yellow;
            }
            if ((Random.Range(0, 100) >= (100 - redChance)) && (!isFound))
            {
                isFound = true;
                tempItem.rarity = itemRarities.red1;
            }
            if ((Random.Range(0, 100) >= (100 - redChance)) && (!isFound))
            {
                isFound = true;
                tempItem.rarity = itemRarities.red2;
            }
            // Reached only when all seven rolls failed.
            if (!isFound)
            {
                tempItem.rarity = itemRarities.white;
            }

            tempItem.itemRoll = Random.Range(1, 6);
        }
        return tempItem;
    }

    /// <summary>
    /// Fills ItemList with 33 items. With isFixed, slot 20 is forced to a white hat and the rest
    /// are rolled normally; doScroll(true) lands on slot 20, so the tutorial crate always yields a
    /// white hat.
    /// </summary>
    public void generateItemList(bool isFixed)
    {
        int i;
        ItemList.Clear();
        if (isFixed)
        {
            for (i = 0; i < 33; i++)
            {
                if (i != 20)
                {
                    ItemList.Add(getNewItem());
                }
                else
                {
                    // Same fields that giveTutorialHat builds, but without an itemID; doScroll
                    // assigns one when the hat is granted.
                    Item tempItem = new Item();
                    tempItem.type = itemTypes.hat;
                    tempItem.itemImage = Random.Range(0, 3);
                    tempItem.rarity = itemRarities.white;
                    tempItem.itemRoll = Random.Range(1, 6);
                    ItemList.Add(tempItem);
                }
            }
        }
        else
        {
            for (i = 0; i < 33; i++)
            {                
                    ItemList.Add(getNewItem());                
            }
        }
    }

    /// <summary>
    /// Grants a white hat with a new ID straight to the item manager, with no crate or scroll
    /// involved.
    /// </summary>
    public void giveTutorialHat()
    {
        Item tempItem = new Item();
        tempItem.type = itemTypes.hat;
        tempItem.itemImage = Random.Range(0, 3);
        tempItem.rarity = itemRarities.white;
        tempItem.itemRoll = Random.Range(1, 6);
        tempItem.itemID = currentIM.getItemID();
        currentIM.addHat(tempItem);
    }

    //Start the scroll if possible
    public void openButton()
    {
        // Both flags must be clear. removeCrate is only called after this check, so a blocked
        // press takes no crate.
        if (!isScrolling && !isOpeningCratesAuto)
        {
            // removeCrate both takes a crate and reports success; a false result only posts the
            // announcement below and starts no scroll.
            if (currentIM.removeCrate())
            {
                if (startText.activeSelf)
                {
                    startText.SetActive(false);
                }

                isScrolling = true;
                // The button is greyed here; doScroll restores the normal sprite at the end only
                // if crates remain.
                buttonCrate.sprite = greyCrate;

                // Until the save marks the crates-and-items tutorial complete, the scroll uses the
                // fixed list and lands on the preset hat.
                if (!currentTC.currentSave.cratesAndItemsTutorialComplete)
                {
                    StartCoroutine(doScroll(true));
                }
                else
                {
                    StartCoroutine(doScroll(false));
                }
            }
            else
            {
                currentAP.addAnnouncement("Not enough crates!");
            }
        }
    }
    /// <summary>
    /// Reports whether the open-all button is currently shown.
    /// </summary>
    public bool openAllActive()
    {
        return openAllButton.activeSelf;
    }
    /// <summary>
    /// The open-all button is shown only while the animation toggle is on, the same state in which
    /// doScroll skips its slide.
    /// </summary>
    public void showOpenAll()
    {
        if (!currentAnimationToggle.isOn)
        {
            openAllButton.SetActive(false);
        }
        else
        {
            openAllButton.SetActive(true);
        }
    }
    public void openAllCrates()
    {
        // A call while openAllMethod is still running is ignored, and with zero crates nothing
        // starts.
        if (!isOpeningCratesAuto)
        {
            if (currentIM.currentSave.crateCount > 0)
            {
                if (startText.activeSelf)
                {
                    startText.SetActive(false);
                }
                isOpeningCratesAuto = true;
                StartCoroutine(openAllMethod());
            }
        }
    }
    /// <summary>
    /// Opens crates one at a time with no scroll animation. Each crate is granted the same way
    /// doScroll grants one, but crates are removed with removeCrateNoSave and the save happens once
    /// after the loop.
    /// </summary>
    IEnumerator openAllMethod()
    {
        int randomItem = 0;
        currentS.playTutorialArrow();
        openAllButton.SetActive(false);

        // Captured before the loop because crateCount changes inside it, through removeCrateNoSave
        // each pass and any crate reward. The loop therefore runs once per crate held at the
        // start; for example, 5 crates at the start give 5 passes.
        int crateCountBefore = currentIM.currentSave.crateCount;

        for (int i = 0; i < crateCountBefore; i++)
        {
            // A fresh 33-item list per crate and a uniform pick from it give the same odds as a
            // scroll with a random landing slot.
            generateItemList(false);
            randomItem = Random.Range(0, 33);
            currentItem = ItemList[randomItem];

            currentIC.gameObject.SetActive(true);
            currentIC.setUIText(currentItem.type, currentItem.rarity, currentItem.itemRoll, currentItem.itemImage, false);

            currentS.playLandOnItem();
            switch (currentItem.type)
            {
                case itemTypes.shovel:
                    // The ID is set on currentItem, the copy that is passed on, before it is
                    // handed to the manager.
                    currentItem.itemID = currentIM.getItemID();
                    currentIM.addShovel(currentItem);
                    break;

                case itemTypes.hat:
                    currentItem.itemID = currentIM.getItemID();
                    currentIM.addHat(currentItem);
                    break;

                case itemTypes.boots:
                    currentItem.itemID = currentIM.getItemID();
                    currentIM.addBoot(currentItem);
                    break;
                case itemTypes.gloves:
                    currentItem.itemID = currentIM.getItemID();
                    currentIM.addGlove(currentItem);
                    break;

                case itemTypes.jacket:
                    currentItem.itemID = currentIM.getItemID();
                    currentIM.addJacket(currentItem);
                    break;

                case itemTypes.bonus:
                    currentIM.addBonus();
                    break;

                case itemTypes.crate:
                    currentIM.addCrateNobuttonChange(false);
                    break;

                case itemTypes.jackpot:
                    currentIM.addJackpot();
                    break;
            }

            currentIM.removeCrateNoSave();

            // Paces the results so each one shows for 0.3 seconds; a run of N crates takes about
            // 0.3 × N seconds.
            yield return new WaitForSeconds(0.3f);
        }
        // The only save in this path, so everything granted in the loop is written here.
        currentIM.saveItems();
        isOpeningCratesAuto = false;
        // The button hidden at the start comes back here only when more than 10 crates are left;
        // with 10 or fewer it stays hidden.
        if (currentIM.currentSave.crateCount > 10)
        {
            openAllButton.SetActive(true);
        }
    }
    //Do the scroll, generating the item along the way and setting the item got message. All while doing animation stuff
    IEnumerator doScroll(bool tutorialItem)
    {
        // Picks the landing slot first, then animates toward it. With tutorialItem it uses the
        // fixed list and slot 20; otherwise it uses a random list and a uniform slot from 0 to 32.
        int randomItem = 0;
        currentS.playTutorialArrow();
        if (!tutorialItem)
        {
            generateItemList(tutorialItem);
            randomItem = Random.Range(0, 33);
            currentItem = ItemList[randomItem];
        }
        else
        {
            generateItemList(tutorialItem);
            randomItem = 20;
            currentItem = ItemList[randomItem];
        }


        // The slide runs only while the toggle is off. With it on, control goes straight to
        // showing and granting the item.
        if (!currentAnimationToggle.isOn)
        {
            Item newItem = new Item();
            for (int i = 0; i < 33; i++)
            {
                newItem = ItemList[i];
                UIContainers[i].setUIText(newItem.type, newItem.rarity, newItem.itemImage);
            }
            itemColoursParent.SetActive(true);

            // Hides the previous result card while the slots slide past.
            currentIC.gameObject.SetActive(false);
            i = 0;

            // A click plays whenever i rounded to one decimal changes, giving about ten clicks per
            // one-second pass at any frame rate; a frame longer than 0.1 s merges steps into one
            // click.
            double last = 0;
            // Each pass lasts about one second because i grows by the frame time until it reaches
            // 1. Vector2.Lerp clamps, so an overshoot past 1 still ends exactly on the row's last
            // slot.
            while (i < 1)
            {
                i += Time.deltaTime;
                scrollBar.anchoredPosition = Vector2.Lerp(item1Pos, item11Pos, i);
                if (System.Math.Round(i, 1) != last)
                {
                    last = System.Math.Round(i, 1);
                    currentS.playsliderClick();
                }
                yield return null;
            }

            // Second pass sweeps row 2, slots 11 to 21.
            i = 0;
            last = 0;
            while (i < 1)
            {
                i += Time.deltaTime;
                scrollBar.anchoredPosition = Vector2.Lerp(item12Pos, item22Pos, i);
                if (System.Math.Round(i, 1) != last)
                {
                    last = System.Math.Round(i, 1);
                    currentS.playsliderClick();
                }
                yield return null;
            }

            // Third pass sweeps row 3, slots 22 to 32.
            i = 0;
            last = 0;
            while (i < 1)
            {
                i += Time.deltaTime;
                scrollBar.anchoredPosition = Vector2.Lerp(item23Pos, item33Pos, i);
                if (System.Math.Round(i, 1) != last)
                {
                    last = System.Math.Round(i, 1);
                    currentS.playsliderClick();
                }
                yield return null;
            }

            // The three rows are swept once more before the final approach, six one-second passes
            // in all.
            i = 0;
            last = 0;
            while (i < 1)
            {
                i += Time.deltaTime;
                scrollBar.anchoredPosition = Vector2.Lerp(item1Pos, item11Pos, i);
                if (System.Math.Round(i, 1) != last)
                {
                    last = System.Math.Round(i, 1);
                    currentS.playsliderClick();
                }
                yield return null;
            }
            i = 0;
            last = 0;
            while (i < 1)
            {
                i += Time.deltaTime;
                scrollBar.anchoredPosition = Vector2.Lerp(item12Pos, item22Pos, i);
                if (System.Math.Round(i, 1) != last)
                {
                    last = System.Math.Round(i, 1);
                    currentS.playsliderClick();
                }
                yield return null;
            }
            i = 0;
            last = 0;
            while (i < 1)
            {
                i += Time.deltaTime;
                scrollBar.anchoredPosition = Vector2.Lerp(item23Pos, item33Pos, i);
                if (System.Math.Round(i, 1) != last)
                {
                    last = System.Math.Round(i, 1);
                    currentS.playsliderClick();
                }
                yield return null;
            }

            // Final approach: steps from slot 0 to the landing slot one slot at a time, slowing
            // down near the end.
            Vector2 itemFrom = Vector2.zero;
            Vector2 itemTo = Vector2.zero;
            for (int i = 0; i < randomItem; i++)
            {
                this.i = 0;
                currentS.playsliderClick();
                // Slots 10 and 21 end rows 1 and 2. The step onto the next row's first slot is a
                // jump rather than a slide, because that slot sits at the far left one row down.
                if ((i + 1 != 11) && (i + 1 != 22))
                {
                    itemFrom = getItemPos(i);
                    itemTo = getItemPos(i + 1);
                    while (this.i < 1)
                    {
                        // Within the last ten steps the speed factor is 11 - (10 - d) = d + 1,
                        // where d is the number of slots still to go, so a step takes 1/(d+1)
                        // seconds: 1/11 s at ten slots away and 0.5 s for the final step. Farther
                        // out, every step takes about 1/11 s.
                        if ((randomItem - i) <= 10)
                        {
                            this.i += Time.deltaTime * (11 - (10 - (randomItem - i)));
                        }
                        else
                        {
                            this.i += Time.deltaTime * 11f;
                        }
                        scrollBar.anchoredPosition = Vector2.Lerp(itemFrom, itemTo, this.i);
                        yield return null;
                    }
                }
                else
                {
                    // The row jump gets its click from the line above but takes no frame.
                    scrollBar.anchoredPosition = getItemPos(i + 1);
                }
            }
            currentS.playsliderClick();
            // This i is the field again. The pause holds the landed slot on screen for about one
            // second before the slot display is hidden.
            i = 0;
            while (i < 1)
            {
                i += Time.deltaTime;
                yield return null;
            }

            itemColoursParent.SetActive(false);
        }
        // Both modes meet here to show the result card and grant the item.
        currentIC.gameObject.SetActive(true);
        currentIC.setUIText(currentItem.type, currentItem.rarity, currentItem.itemRoll, currentItem.itemImage, false);

        currentS.playLandOnItem();
        // Equipment gets a new ID from the manager before it is passed to the matching add method;
        // bonus, crate and jackpot call their own manager methods and use no ID.
        switch (currentItem.type)
        {
            case itemTypes.shovel:
                currentItem.itemID = currentIM.getItemID();
                currentIM.addShovel(currentItem);
                break;

            case itemTypes.hat:
                currentItem.itemID = currentIM.getItemID();
                currentIM.addHat(currentItem);
                break;

            case itemTypes.boots:
                currentItem.itemID = currentIM.getItemID();
                currentIM.addBoot(currentItem);
                break;
            case itemTypes.gloves:
                currentItem.itemID = currentIM.getItemID();
                currentIM.addGlove(currentItem);
                break;

            case itemTypes.jacket:
                currentItem.itemID = currentIM.getItemID();
                currentIM.addJacket(currentItem);
                break;

            case itemTypes.bonus:
                currentIM.addBonus();
                break;

            case itemTypes.crate:
                currentIM.addCrateNobuttonChange(false);
                break;

            case itemTypes.jackpot:
                currentIM.addJackpot();
                break;
        }
        // Keeps isScrolling set for about one more second, so no other crate can start while the
        // result is shown.
        i = 0;
        while (i < 1)
        {
            i += Time.deltaTime;
            yield return null;
        }

        isScrolling = false;
        // The greyed button returns to normal only if isCrates reports crates; otherwise it stays
        // grey.
        if (currentIM.isCrates())
        {
            buttonCrate.sprite = normalCrate;
        }

        // Called after isScrolling is cleared, at the end of every single-crate open, including
        // the tutorial one.
        currentTC.crateOpened();
    }
    /// <summary>
    /// Sets the crate button's sprite to normal when crates are available and to grey when they are
    /// not.
    /// </summary>
    public void changeCrateImage(bool isCrates)
    {
        if (isCrates)
        {
            buttonCrate.sprite = normalCrate;
        }
        else
        {
            buttonCrate.sprite = greyCrate;
        }
    }

    /// <summary>
    /// Maps a slot index from 0 to 32 to its grid position. Any other value returns Vector3.zero,
    /// which is also slot 5's position, so the caller gets no error.
    /// </summary>
    private Vector3 getItemPos(int count)
    {
        Vector3 tempPos = Vector3.zero;
        switch (count)
        {
            case 0:
                tempPos = item1Pos;
                break;
            case 1:
                tempPos = item2Pos;
                break;
            case 2:
                tempPos = item3Pos;
                break;
            case 3:
                tempPos = item4Pos;
                break;
            case 4:
                tempPos = item5Pos;
                break;
            case 5:
                tempPos = item6Pos;
                break;
            case 6:
                tempPos = item7Pos;
                break;
            case 7:
                tempPos = item8Pos;
                break;
            case 8:
                tempPos = item9Pos;
                break;
            case 9:
                tempPos = item10Pos;
                break;
            case 10:
                tempPos = item11Pos;
                break;
            case 11:
                tempPos = item12Pos;
                break;
            case 12:
                tempPos = item13Pos;
                break;
            case 13:
                tempPos = item14Pos;
                break;
            case 14:
                tempPos = item15Pos;
                break;
            case 15:
                tempPos = item16Pos;
                break;
            case 16:
                tempPos = item17Pos;
                break;
            case 17:
                tempPos = item18Pos;
                break;
            case 18:
                tempPos = item19Pos;
                break;
            case 19:
                tempPos = item20Pos;
                break;
            case 20:
                tempPos = item21Pos;
                break;
            case 21:
                tempPos = item22Pos;
                break;
            case 22:
                tempPos = item23Pos;
                break;
            case 23:
                tempPos = item24Pos;
                break;
            case 24:
                tempPos = item25Pos;
                break;
            case 25:
                tempPos = item26Pos;
                break;
            case 26:
                tempPos = item27Pos;
                break;
            case 27:
                tempPos = item28Pos;
                break;
            case 28:
                tempPos = item29Pos;
                break;
            case 29:
                tempPos = item30Pos;
                break;
            case 30:
                tempPos = item31Pos;
                break;
            case 31:
                tempPos = item32Pos;
                break;
            case 32:
                tempPos = item33Pos;
                break;
        }
        return tempPos;
    }

    //Move the camera between screens
    public void moveToEquipmentManager()
    {
        // Fixed camera positions select each screen; setAverageDirt is called on the item manager
        // each time the equipment screen is entered.
        Camera.main.transform.position = new Vector3(20.27f, 0, -10);
        currentIM.setAverageDirt();
    }

    public void moveToItemScroller()
    {
        // Returns the camera to the crate screen's fixed position; only x differs between the two
        // screens.
        Camera.main.transform.position = new Vector3(13.39f, 0, -10);
    }

    /// <summary>
    /// Pressing Y grants ten equipment items straight to the item manager: each of the five types
    /// once at red1 (image 1, roll 3) and once at red2 (image 2, roll 5). Each item draws its own
    /// new ID, and no crate is used.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Y))
        {
            Item tempItem = new Item();
            tempItem.type = Scroll_Items.itemTypes.boots;
            tempItem.rarity = Scroll_Items.itemRarities.red1;
            tempItem.itemImage = 1;
            tempItem.itemRoll = 3;
            tempItem.itemID = currentIM.getItemID();
            currentIM.addBoot(tempItem);

            Item tempItem2 = new Item();
            tempItem2.type = Scroll_Items.itemTypes.gloves;
            tempItem2.rarity = Scroll_Items.itemRarities.red1;
            tempItem2.itemImage = 1;
            tempItem2.itemRoll = 3;
            tempItem2.itemID = currentIM.getItemID();
            currentIM.addGlove(tempItem2);

            Item tempItem3 = new Item();
            tempItem3.type = Scroll_Items.itemTypes.hat;
            tempItem3.rarity = Scroll_Items.itemRarities.red1;
            tempItem3.itemImage = 1;
            tempItem3.itemRoll = 3;
            tempItem3.itemID = currentIM.getItemID();
            currentIM.addHat(tempItem3);

            Item tempItem4 = new Item();
            tempItem4.type = Scroll_Items.itemTypes.jacket;
            tempItem4.rarity = Scroll_Items.itemRarities.red1;
            tempItem4.itemImage = 1;
            tempItem4.itemRoll = 3;
            tempItem4.itemID = currentIM.getItemID();
            currentIM.addJacket(tempItem4);

            Item tempItem5 = new Item();
            tempItem5.type = Scroll_Items.itemTypes.shovel;
            tempItem5.rarity = Scroll_Items.itemRarities.red1;
            tempItem5.itemImage = 1;
            tempItem5.itemRoll = 3;
            tempItem5.itemID = currentIM.getItemID();
            currentIM.addShovel(tempItem5);



            Item tempItem6 = new Item();
            tempItem6.type = Scroll_Items.itemTypes.boots;
            tempItem6.rarity = Scroll_Items.itemRarities.red2;
            tempItem6.itemImage = 2;
            tempItem6.itemRoll = 5;
            tempItem6.itemID = currentIM.getItemID();
            currentIM.addBoot(tempItem6);

            Item tempItem7 = new Item();
            tempItem7.type = Scroll_Items.itemTypes.gloves;
            tempItem7.rarity = Scroll_Items.itemRarities.red2;
            tempItem7.itemImage = 2;
            tempItem7.itemRoll = 5;
            tempItem7.itemID = currentIM.getItemID();
            currentIM.addGlove(tempItem7);

            Item tempItem8 = new Item();
            tempItem8.type = Scroll_Items.itemTypes.hat;
            tempItem8.rarity = Scroll_Items.itemRarities.red2;
            tempItem8.itemImage = 2;
            tempItem8.itemRoll = 5;
            tempItem8.itemID = currentIM.getItemID();
            currentIM.addHat(tempItem8);

            Item tempItem9 = new Item();
            tempItem9.type = Scroll_Items.itemTypes.jacket;
            tempItem9.rarity = Scroll_Items.itemRarities.red2;
            tempItem9.itemImage = 2;
            tempItem9.itemRoll = 5;
            tempItem9.itemID = currentIM.getItemID();
            currentIM.addJacket(tempItem9);

            Item tempItem10 = new Item();
            tempItem10.type = Scroll_Items.itemTypes.shovel;
            tempItem10.rarity = Scroll_Items.itemRarities.red2;
            tempItem10.itemImage = 2;
            tempItem10.itemRoll = 5;
            tempItem10.itemID = currentIM.getItemID();
            currentIM.addShovel(tempItem10);
        }
    }
}
