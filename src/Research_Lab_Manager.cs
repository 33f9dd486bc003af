/*
 * Runs the research lab: a set of one-time upgrades bought with the game's dirt currency, each
 * stored as an int flag where 0 means not bought. setResearchVars loads most flags from outside,
 * and setActiveResearchVars then pushes each owned one into the game, mine, boost or upgrade
 * controllers. While the lab screen is open, Update colours each buy button by whether current
 * dirt covers its fixed price, or shows it as active once bought. Each buy method checks the flag
 * and price, sets the flag, applies the effect, removes the dirt, announces the result, plays a
 * sound and saves. The tap upgrade has two tiers that must be bought in order.
 */
using UnityEngine;
using UnityEngine.UI;

public class Research_Lab_Manager : MonoBehaviour {

    /// <summary>
    /// Purchase flags: Update and the buy methods treat 0 as not bought and any other value as
    /// bought, except tapMultiplier, which steps 0, 1, 2.
    /// </summary>
    public int offlineDigger;
    public int offlineMines;
    public int specialBlockBoost;
    public int autoGenerator;
    public int gnomeBoost;
    public int tapMultiplier;
    public int allDiamondMines;
    public int priceReduction;
    /// <summary>
    /// energyBlock is not among setResearchVars' parameters; buyEnergyBlock is the only method here
    /// that changes it, and it also writes it into currentCC.currentSave.
    /// </summary>
    public int energyBlock;
    public Game_Controller currentGC;
    public Mine_Controller currentMC;
    public Boost_Controller currentBC;
    public Percentage_Upgrades currentPU;
    public Announcement_Panel currentAP;
    public Upgrades currentU;
    public Sound soundManager;
	public Contract_Controller currentCC;
    public Save_Load currentSL;
    public Transform camPos;
    /// <summary>
    /// Gate for all Update work; set by moveCamToResearch and cleared by diableResearchLab.
    /// </summary>
    public bool researchLabActive;

    public Text dirtText;
    public Text mainDirtText;
    public Sprite greenSprite;
    public Sprite redSprite;
    public Image diggerButton;
    public Image specialButton;
    public Image generatorButton;
    public Image gnomeButton;
    public Image tapButton;
    public Image mineButton;
    public Image diamondButton;
    public Image priceButton;
    public Image tapButtonFirst;
    public Image energyBlockButton;

    public GameObject diggerActive;
    public GameObject specialActive;
    public GameObject generatorActive;
    public GameObject gnomeActive;
    public GameObject tapActive;
    public GameObject mineActive;
    public GameObject diamondActive;
    public GameObject priceActive;
    public GameObject tapFirstActive;
    public GameObject energyBlockActive;

    public Text diggerText;
    public Text specialText;
    public Text generatorText;
    public Text gnomeText;
    public Text tapText;
    public Text mineText;
    public Text diamondText;
    public Text priceText;
    public Text tapFirstText;
    public Text energyBlockText;
    /// <summary>
    /// Sprite swapped onto a button once its upgrade is owned, replacing the green/red
    /// affordability colours.
    /// </summary>
    public Sprite activeSprite;

    /// <summary>
    /// Fixed prices in dirt, compared against currentGC.dirt both in Update (for colouring) and in
    /// the buy methods (for the actual check), so the two always agree.
    /// </summary>
    double offlineDiggerPrice = 10000;
    double specialBlockBoostPrice = 50000;
    double autoGeneratorPrice = 100000000;
    double gnomeBoostPrice = 100000000000;
    double tapMultiplierPriceFirst = 10000000000000;
    double tapMultiplierPrice = 10000000000000000;
    /// <summary>
    /// This literal is larger than long can hold, so C# types it as ulong and converts it to double
    /// here.
    /// </summary>
    double offlineMinesPrice = 10000000000000000000;
    double allDiamondMinesPrice = 1e+21;
    double priceReductionPrice = 1e+29;
    double energyBlockPrice = 1e+29;

    /// <summary>
    /// Only copies values into the fields; nothing is switched on until setActiveResearchVars runs
    /// afterwards. Parameters arrive in a different order from the assignments, so gb maps to
    /// gnomeBoost even though it comes fifth.
    /// </summary>
    public void setResearchVars(int od, int om, int sbb, int ag,int gb, int tm, int adm, int pr)
    {
        offlineDigger = od;
        offlineMines = om;
        specialBlockBoost = sbb;
        autoGenerator = ag;
        tapMultiplier = tm;
        allDiamondMines = adm;
        priceReduction = pr;
        gnomeBoost = gb;
    }

    /// <summary>
    /// Re-applies the effect of each owned upgrade, for use after flags are loaded; energyBlock is
    /// not handled here.
    /// </summary>
    public void setActiveResearchVars()
    {
        if (offlineDigger == 1)
        {
            setOfflineDiggerOn();
        }

        if(offlineMines == 1)
        {
            setOfflineMinesOn();
        }

        if(autoGenerator == 1)
        {
            setAutoGeneratorOn();
        }

        if(specialBlockBoost == 1)
        {
            setSpecialBoostOn();
        }

        // tapMultiplier is a tier, so any nonzero tier turns the same single flag on in the game
        // controller.
        if(tapMultiplier != 0)//can be either 1 or 2
        {
            setTapMultiplierOn();
        }

        // Owning this upgrade adds no flag of its own here; its effect is a recalculation inside
        // the mine controller, which presumably reads allDiamondMines itself.
        if(allDiamondMines == 1)
        {
            setAllDiamondMinesOn();
        }

        if(priceReduction == 1)
        {
            setAllPriceReductionOn();
        }

        if(gnomeBoost == 1)
        {
            setGnomeBoostOn();
        }

    }
    //The TEST function has opposite statements to default. So it will activate all unowned upgrades.
    public void setActiveResearchVarsTEST()
    {
        if (offlineDigger == 0)
        {
            setOfflineDiggerOn();
        }

        if (offlineMines == 0)
        {
            setOfflineMinesOn();
        }

        if (autoGenerator == 0)
        {
            setAutoGeneratorOn();
        }

        if (specialBlockBoost == 0)
        {
            setSpecialBoostOn();
        }

        if (tapMultiplier == 0)
        {
            setTapMultiplierOn();
        }

        if (allDiamondMines == 0)
        {
            setAllDiamondMinesOn();
        }

        if (priceReduction == 0)
        {
            setAllPriceReductionOn();
        }

        if (gnomeBoost == 0)
        {
            setGnomeBoostOn();
        }

    }

    /// <summary>
    /// Sets the same game-controller flag for tier 1 and tier 2; the tier number itself stays in
    /// tapMultiplier.
    /// </summary>
    void setTapMultiplierOn()
    {
        currentGC.tapMultiplierActive = true;
    }

    void setOfflineDiggerOn()
    {
        currentMC.offlineDigger = true;
    }

    void setOfflineMinesOn()
    {
        currentMC.offlineMine = true;
    }

    void setSpecialBoostOn()
    {
        currentGC.specialBoostActive = true;
    }

    void setAutoGeneratorOn()
    {
        currentBC.autoGen = true;
    }

    void setGnomeBoostOn()
    {
        currentGC.gnomeBoostActive = true;
    }

    /// <summary>
    /// Recalculates mine return amounts instead of setting a flag, so this must run after
    /// allDiamondMines is already 1 for the recalculation to see the change.
    /// </summary>
    void setAllDiamondMinesOn()
    {
        currentMC.recalculateReturnAmounts();
    }

    /// <summary>
    /// Price reduction touches three controllers: mines, percentage upgrades and regular upgrades
    /// each recompute their own prices.
    /// </summary>
    void setAllPriceReductionOn()
    {
        currentMC.recalculatePrices();
        currentPU.recalcualtePrices();
        currentU.recalculatePrices();
    }

    /// <summary>
    /// Called when the player leaves the lab, so Update stops spending work on buttons nobody can
    /// see.
    /// </summary>
    public void diableResearchLab()
    {
        researchLabActive = false;
    }

	// Update is called once per frame
	void Update () {

        // Every block below follows one pattern: unbought means the button is green when dirt is
        // at least the price and red otherwise; bought means the active overlay is shown once,
        // with the label set and the active sprite applied.
        if (researchLabActive) {

                            //Digger
            if (offlineDigger == 0)
            {
                // Example: with dirt at 60000, the digger (10000) and special block (50000)
                // buttons turn green, while the generator (1e8) and all dearer ones stay red.
                if (currentGC.dirt >= offlineDiggerPrice)
                {
                    // Comparing before assigning avoids writing the same sprite to the Image on
                    // every frame.
                    if (diggerButton.sprite != greenSprite)
                    {
                        diggerButton.sprite = greenSprite;
                    }
                }
                else
                {
                    if (diggerButton.sprite != redSprite)
                    {
                        diggerButton.sprite = redSprite;
                    }
                }
            }
            else
            {
                // Checking activeSelf makes this one-shot: after the first frame the overlay is
                // active and nothing here is reassigned.
                if (!diggerActive.activeSelf)
                {
                    diggerActive.SetActive(true);
                    diggerText.text = "ACTIVE";
                    diggerButton.sprite = activeSprite;
                }
            }

                        //Mines
            if (offlineMines == 0)
            {
                if (currentGC.dirt >= offlineMinesPrice)
                {
                    if (mineButton.sprite != greenSprite)
                    {
                        mineButton.sprite = greenSprite;
                    }
                }
                else
                {
                    if (mineButton.sprite != redSprite)
                    {
                        mineButton.sprite = redSprite;
                    }
                }
            }
            else
            {
                if (!mineActive.activeSelf)
                {
                    mineActive.SetActive(true);
                    mineText.text = "ACTIVE";
                    mineButton.sprite = activeSprite;
                }
            }

                        //Special Boon
            if (specialBlockBoost == 0)
            {
                if (currentGC.dirt >= specialBlockBoostPrice)
                {
                    if (specialButton.sprite != greenSprite)
                    {
                        specialButton.sprite = greenSprite;
                    }
                }
                else
                {
                    if (specialButton.sprite != redSprite)
                    {
                        specialButton.sprite = redSprite;
                    }
                }
            }
            else
            {
                if (!specialActive.activeSelf)
                {
                    specialActive.SetActive(true);
                    specialText.text = "ACTIVE";
                    specialButton.sprite = activeSprite;
                }
            }

                        //Generator

            if (autoGenerator == 0)
            {
                if (currentGC.dirt >= autoGeneratorPrice)
                {
                    if (generatorButton.sprite != greenSprite)
                    {
                        generatorButton.sprite = greenSprite;
                    }
                }
                else
                {
                    if (generatorButton.sprite != redSprite)
                    {
                        generatorButton.sprite = redSprite;
                    }
                }
            }
            else
            {
                if (!generatorActive.activeSelf)
                {
                    generatorActive.SetActive(true);
                    generatorText.text = "ACTIVE";
                    generatorButton.sprite = activeSprite;
                }
            }

                        //Gnome Boost

            if (gnomeBoost == 0)
            {
                if (currentGC.dirt >= gnomeBoostPrice)
                {
                    if (gnomeButton.sprite != greenSprite)
                    {
                        gnomeButton.sprite = greenSprite;
                    }
                }
                else
                {
                    if (gnomeButton.sprite != redSprite)
                    {
                        gnomeButton.sprite = redSprite;
                    }
                }
            }
            else
            {
                if (!gnomeActive.activeSelf)
                {
                    gnomeActive.SetActive(true);
                    gnomeText.text = "ACTIVE";
                    gnomeButton.sprite = activeSprite;
                }
            }

                        //Taps

            if (tapMultiplier == 0)
            {

                // Tier 0: the first tap button is coloured against the 1e13 price, while the
                // second is forced red because it cannot be bought before the first.
                if (currentGC.dirt >= tapMultiplierPriceFirst)
                {
                    if (tapButtonFirst.sprite != greenSprite)
                    {
                        tapButtonFirst.sprite = greenSprite;
                    }
                }
                else
                {
                    if (tapButtonFirst.sprite != redSprite)
                    {
                        tapButtonFirst.sprite = redSprite;
                    }
                }

                if (tapButton.sprite != redSprite)
                {
                    tapButton.sprite = redSprite;
                }
            }
            else if (tapMultiplier == 1)
            {
                // Tier 1: the first button shows as active, and the second is now coloured against
                // its own 1e16 price.
                if (!tapFirstActive.activeSelf)
                {
                    tapFirstActive.SetActive(true);
                    tapFirstText.text = "ACTIVE";
                    tapButtonFirst.sprite = activeSprite;
                }

                if (currentGC.dirt >= tapMultiplierPrice)
                {
                    if (tapButton.sprite != greenSprite)
                    {
                        tapButton.sprite = greenSprite;
                    }
                }
                else
                {
                    if (tapButton.sprite != redSprite)
                    {
                        tapButton.sprite = redSprite;
                    }
                }
            }
            else
            {
                // Any other tier, in practice 2, shows both tap buttons as active.
                if (!tapFirstActive.activeSelf)
                {
                    tapFirstActive.SetActive(true);
                    tapFirstText.text = "ACTIVE";
                    tapButtonFirst.sprite = activeSprite;

                }

                if (!tapActive.activeSelf)
                {
                    tapActive.SetActive(true);
                    tapText.text = "ACTIVE";
                    tapButton.sprite = activeSprite;
                }
            }

                        //Diamonds

            if (allDiamondMines == 0)
            {
                if (currentGC.dirt >= allDiamondMinesPrice)
                {
                    if (diamondButton.sprite != greenSprite)
                    {
                        diamondButton.sprite = greenSprite;
                    }
                }
                else
                {
                    if (diamondButton.sprite != redSprite)
                    {
                        diamondButton.sprite = redSprite;
                    }
                }
            }
            else
            {
                if (!diamondActive.activeSelf)
                {
                    diamondActive.SetActive(true);
                    diamondText.text = "ACTIVE";
                    diamondButton.sprite = activeSprite;
                }
            }

                        //Price

            if (priceReduction == 0)
            {
                if (currentGC.dirt >= priceReductionPrice)
                {
                    if (priceButton.sprite != greenSprite)
                    {
                        priceButton.sprite = greenSprite;
                    }
                }
                else
                {
                    if (priceButton.sprite != redSprite)
                    {
                        priceButton.sprite = redSprite;
                    }
                }
            }
            else
            {
                if (!priceActive.activeSelf)
                {
                    priceActive.SetActive(true);
                    priceText.text = "ACTIVE";
                    priceButton.sprite = activeSprite;
                }
            }

            //Energy

            if (energyBlock == 0)
            {
                if (currentGC.dirt >= energyBlockPrice)
                {
                    if (energyBlockButton.sprite != greenSprite)
                    {
                        energyBlockButton.sprite = greenSprite;
                    }
                }
                else
                {
                    if (energyBlockButton.sprite != redSprite)
                    {
                        energyBlockButton.sprite = redSprite;
                    }
                }
            }
            else
            {
                if (!energyBlockActive.activeSelf)
                {
                    energyBlockActive.SetActive(true);
                    energyBlockText.text = "ACTIVE";
                    energyBlockButton.sprite = activeSprite;
                }
            }

            // Mirrors the main dirt counter's text onto the lab's own label, copying only when the
            // two differ.
            if (dirtText.text != mainDirtText.text)
            {
                dirtText.text = mainDirtText.text;
            }

        }

    }

    /// <summary>
    /// Each buy method shares this order: flag first, then effect, then dirt removal, then
    /// feedback, then the save call. Save runs last so it happens after both the flag and the dirt
    /// have changed. Calling it when already owned does nothing at all, not even an announcement.
    /// </summary>
    public void buyOfflineDigger()
    {
        // Guards against a second purchase; without it the dirt would be charged again.
        if (offlineDigger == 0)
        {
            if (currentGC.dirt >= offlineDiggerPrice)
            {
                offlineDigger = 1;
                // Applies the effect straight away, so the player does not need
                // setActiveResearchVars or a reload for it to work.
                setOfflineDiggerOn();
                currentGC.removeDirt(offlineDiggerPrice);
                currentAP.addAnnouncement("Digger research complete!");
                soundManager.playUpgradeSuccess();
                currentSL.saveFromExternalMethod();
            }
            else
            {
                currentAP.addAnnouncement("Not enough dirt!");
                soundManager.playUpgradeFail();
            }
        }
    }
    /// <summary>
    /// Same pattern as buyOfflineDigger, for offline mines at 1e19 dirt.
    /// </summary>
    public void buyOfflineMines()
    {
        if (offlineMines == 0)
        {
            if (currentGC.dirt >= offlineMinesPrice)
            {
                offlineMines = 1;
                setOfflineMinesOn();
                currentGC.removeDirt(offlineMinesPrice);
                currentAP.addAnnouncement("Mine research complete!");
                soundManager.playUpgradeSuccess();
                currentSL.saveFromExternalMethod();
            }
            else
            {
                currentAP.addAnnouncement("Not enough dirt!");
                soundManager.playUpgradeFail();
            }
        }
    }
    /// <summary>
    /// Same pattern, for the special block boost at 50000 dirt.
    /// </summary>
    public void buySpecialBlockBoost()
    {
        if (specialBlockBoost == 0)
        {
            if (currentGC.dirt >= specialBlockBoostPrice)
            {
                specialBlockBoost = 1;
                setSpecialBoostOn();
                currentGC.removeDirt(specialBlockBoostPrice);
                currentAP.addAnnouncement("Block research complete!");
                soundManager.playUpgradeSuccess();
                currentSL.saveFromExternalMethod();
            }
            else
            {
                currentAP.addAnnouncement("Not enough dirt!");
                soundManager.playUpgradeFail();
            }
        }
    }
    /// <summary>
    /// Same pattern, for the auto generator at 1e8 dirt, switched on through the boost controller.
    /// </summary>
    public void buyAutoGenerator()
    {
        if (autoGenerator == 0)
        {
            if (currentGC.dirt >= autoGeneratorPrice)
            {
                autoGenerator = 1;
                setAutoGeneratorOn();
                currentGC.removeDirt(autoGeneratorPrice);
                currentAP.addAnnouncement("Generator research complete!");
                soundManager.playUpgradeSuccess();
                currentSL.saveFromExternalMethod();
            }
            else
            {
                currentAP.addAnnouncement("Not enough dirt!");
                soundManager.playUpgradeFail();
            }
        }
    }

    /// <summary>
    /// Same pattern, for the gnome boost at 1e11 dirt.
    /// </summary>
    public void buyGnomeBoost()
    {
        if (gnomeBoost == 0)
        {
            if (currentGC.dirt >= gnomeBoostPrice)
            {
                gnomeBoost = 1;
                setGnomeBoostOn();
                currentGC.removeDirt(gnomeBoostPrice);
                currentAP.addAnnouncement("Gnome research complete!");
                soundManager.playUpgradeSuccess();
                currentSL.saveFromExternalMethod();
            }
            else
            {
                currentAP.addAnnouncement("Not enough dirt!");
                soundManager.playUpgradeFail();
            }
        }
    }

    /// <summary>
    /// Buys tap tier 1 only from tier 0; at any higher tier the call does nothing.
    /// </summary>
    public void buyTapMultiplierFirst()
    {
        if (tapMultiplier == 0)
        {
            if (currentGC.dirt >= tapMultiplierPriceFirst)
            {
                tapMultiplier = 1;
                setTapMultiplierOn();
                currentGC.removeDirt(tapMultiplierPriceFirst);
                currentAP.addAnnouncement("Tap research complete!");
                soundManager.playUpgradeSuccess();
                currentSL.saveFromExternalMethod();
            }
            else
            {
                currentAP.addAnnouncement("Not enough dirt!");
                soundManager.playUpgradeFail();
            }
        }
    }

    /// <summary>
    /// Buys tap tier 2 and only from tier 1; any other tier takes the else branch with a failure
    /// message and sound, and no dirt is spent.
    /// </summary>
    public void buyTapMultiplier()
    {
        if (tapMultiplier == 1)
        {
            if (currentGC.dirt >= tapMultiplierPrice)
            {
                tapMultiplier = 2;
                setTapMultiplierOn();
                currentGC.removeDirt(tapMultiplierPrice);
                currentAP.addAnnouncement("Tap research complete!");
                soundManager.playUpgradeSuccess();
                currentSL.saveFromExternalMethod();
            }
            else
            {
                currentAP.addAnnouncement("Not enough dirt!");
                soundManager.playUpgradeFail();
            }
        }
        else
        {
            currentAP.addAnnouncement("Tap Tap Tap required!");
            soundManager.playUpgradeFail();
        }
    }

    /// <summary>
    /// Same pattern, for the diamond mines upgrade at 1e21 dirt.
    /// </summary>
    public void buyAllDiamondMines()
    {
        if (allDiamondMines == 0)
        {
            if (currentGC.dirt >= allDiamondMinesPrice)
            {
                allDiamondMines = 1;
                // The flag is set on the line above first, so the mine recalculation runs with the
                // upgrade already marked as owned.
                setAllDiamondMinesOn();
                currentGC.removeDirt(allDiamondMinesPrice);
                currentAP.addAnnouncement("Mine research complete!");
                soundManager.playUpgradeSuccess();
                currentSL.saveFromExternalMethod();
            }
            else
            {
                currentAP.addAnnouncement("Not enough dirt!");
                soundManager.playUpgradeFail();
            }
        }
    }

    /// <summary>
    /// Same pattern, for price reduction at 1e29 dirt.
    /// </summary>
    public void buyPriceReduction()
    {
        if (priceReduction == 0)
        {
            if (currentGC.dirt >= priceReductionPrice)
            {
                priceReduction = 1;
                // Prices are recomputed before removeDirt is called, so the reduction applies to
                // everything priced after this purchase; the research price itself is a fixed
                // field and does not change.
                setAllPriceReductionOn();
                currentGC.removeDirt(priceReductionPrice);
                currentAP.addAnnouncement("Price research complete!");
                soundManager.playUpgradeSuccess();
                currentSL.saveFromExternalMethod();
            }
            else
            {
                currentAP.addAnnouncement("Not enough dirt!");
                soundManager.playUpgradeFail();
            }
        }
    }

    /// <summary>
    /// Same pattern, for the energy block at 1e29 dirt, except that it has no set...On method. Its
    /// state is written into the contract controller's save data and saved through that controller,
    /// in addition to the general save at the end.
    /// </summary>
    public void buyEnergyBlock()
    {
        if (energyBlock == 0)
        {
            if (currentGC.dirt >= energyBlockPrice)
            {
                energyBlock = 1;

                // This is the only path shown that records energyBlock outside this class;
                // setResearchVars does not restore it.
                currentCC.currentSave.energyBlockVar = 1;
                currentCC.saveContracts();

                currentGC.removeDirt(energyBlockPrice);
                currentAP.addAnnouncement("Energy research complete!");
                soundManager.playUpgradeSuccess();
                currentSL.saveFromExternalMethod();
            }
            else
            {
                currentAP.addAnnouncement("Not enough dirt!");
                soundManager.playUpgradeFail();
            }
        }
    }

    /// <summary>
    /// Moves the main camera to the x and y of camPos while keeping its current z, so the camera's
    /// depth from the scene stays the same. It then enables Update's button refresh for the lab.
    /// </summary>
    public void moveCamToResearch()
    {
        Camera.main.transform.position = new Vector3(camPos.position.x, camPos.position.y, Camera.main.transform.position.z);
        researchLabActive = true;
    }
}
