/*
 * Sells the generator and its three boosts for dirt, and keeps their buttons colored by whether
 * the player can afford them. generatorInt records progress: 0 before the generator, 1 once built,
 * then 2, 3 and 4 as each boost is bought in order. Each purchase writes that count to the save
 * data, removes the dirt, announces, passes the flags to the boost controller and saves.
 * setUpgrades restores the same state from a count. Update repaints the buttons each frame only
 * after setGenUpgradesActive has been called and before setGenInactive is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Generator_Manager : MonoBehaviour
{

    public Game_Controller currentGC;
    public Save_Load currentSL;
    public Announcement_Panel currentAP;
    public New_UI_Contoller currentUI;
    public Tutorial_Controller currentTC;
    private Sound soundManager;
                
    public Text u1Price;
    public Text u2Price;
    public Text u3Price;
    public bool u1Purchased, u2Purchased, u3Purchased;
    public Boost_Controller currentBC;

    public Sprite redSprite;
    public Sprite greenSprite;
    public Image generatorButton1;
    public Image generatorButton2;
    public Image generatorButton3;
    public int generatorInt;

    public Image generatorMainButton;
    /// <summary>
    /// Gates Update's repainting; it starts false, so nothing is recolored until
    /// setGenUpgradesActive runs.
    /// </summary>
    private bool genIsActive;

    // Start is called before the first frame update
    void Start()
    {
        // announce relies on this, so purchases must not run before Start has found the Sound
        // component on the main camera.
        soundManager = Camera.main.GetComponent<Sound>();
    }

    /// <summary>
    /// Generator costs 10,000,000 dirt; exactly that amount buys it, as Update shows it green.
    /// </summary>
    public void buyGenerator()
    {
        if(currentGC.dirt >= 10000000) //10 mil
        {
            currentTC.startGeneratorTutorial();
            // A count of 1 means built with no boosts; getUpgrade1 moves it to 2.
            generatorInt = 1;
            currentSL.currentSaveDirtTwo.generatorUpgradeCount = generatorInt;
            currentGC.removeDirt(10000000); //10mil
            announce("Generator Built!", false);
            currentBC.setUpgradeUnlocks(u1Purchased, u2Purchased, u3Purchased, generatorInt);
            currentGC.showGenerator();
            currentUI.changeTab(2);

            // Saving comes last, after the dirt is removed and the count and UI are updated.
            currentSL.saveFromExternalMethod();
        }
        else
        {
            announce("Need More Dirt!", true);
        }
    }

    public void setGenUpgradesActive()
    {
        genIsActive = true;
    }

    public void setGenInactive()
    {
        genIsActive = false;
    }


    /// <summary>
    /// Restores the purchase flags from a saved count: 1 clears all three, 2 sets the first, 3 the
    /// first two and 4 all of them. Any other value leaves the flags as they were, but it is still
    /// passed on and stored in generatorInt.
    /// </summary>
    public void setUpgrades(int u){
        switch (u)
        {
            case 1:
                u1Purchased = false;
                u2Purchased = false;
                u3Purchased = false;
                break;
            case 2:
                u1Purchased = true;
                u2Purchased = false;
                u3Purchased = false;
                break;
            case 3:
                u1Purchased = true;
                u2Purchased = true;
                u3Purchased = false;
                break;
            case 4:
                u1Purchased = true;
                u2Purchased = true;
                u3Purchased = true;
                break;
        }

        // These blocks run in order, so later ones win. For u = 3 the first block marks Foreman
        // purchased and shows the Refinery price, then the second overwrites that with Refinery
        // purchased and shows the 1B Dirt Pile price.
        if (u1Purchased)
        {
            u1Price.text = "Foreman Boost\nPurchased";
            u2Price.text = "Refinery Boost\nCost: 200,000,000";
        }
        if (u2Purchased)
        {
            u2Price.text = "Refinery Boost\nPurchased";
            u3Price.text = "Dirt Pile Boost\nCost: 1B";
        }
        if (u3Purchased)
        {
            u3Price.text = "Dirt Pile Boost\nPurchased";
        }

        // Unlike the purchase methods, this neither writes the save data nor calls
        // saveFromExternalMethod.
        currentBC.setUpgradeUnlocks(u1Purchased, u2Purchased, u3Purchased, u);
        generatorInt = u;
    }

    void Update()
    {
        if (genIsActive)
        {
            // The main button is recolored only before the generator is built; afterwards it keeps
            // its last sprite.
            if (generatorInt == 0)
            {
                if (currentGC.dirt >= 10000000)
                {
                    // Sprites are compared before assignment so an unchanged button is not
                    // reassigned every frame.
                    if(generatorMainButton.sprite != greenSprite)
                    {
                        generatorMainButton.sprite = greenSprite;
                    }
                }
                else
                {
                    if (generatorMainButton.sprite != redSprite)
                    {
                        generatorMainButton.sprite = redSprite;
                    }
                }
            }

            // A boost button is green only when it is the next boost in order and the dirt covers
            // its price (40M, 200M, 1B). Bought or still-locked boosts show red.
            if (!u1Purchased)
            {
                if (currentGC.dirt >= 40000000)
                {
                    if(generatorButton1.sprite != greenSprite)
                    {
                        generatorButton1.sprite = greenSprite;
                    }
                }
                else
                {
                    if (generatorButton1.sprite != redSprite)
                    {
                        generatorButton1.sprite = redSprite;
                    }
                }
            }
            else if(generatorButton1.sprite != redSprite)
            {
                generatorButton1.sprite = redSprite;
            }

            // Boost 2 needs boost 1 first, so it stays red until then even with 200,000,000 dirt
            // on hand.
            if (!u2Purchased && u1Purchased)
            {
                if (currentGC.dirt >= 200000000)
                {
                    if (generatorButton2.sprite != greenSprite)
                    {
                        generatorButton2.sprite = greenSprite;
                    }
                }
                else
                {
                    if (generatorButton2.sprite != redSprite)
                    {
                        generatorButton2.sprite = redSprite;
                    }
                }
            }
            else if (generatorButton2.sprite != redSprite)
            {
                generatorButton2.sprite = redSprite;
            }

            if (!u3Purchased  && u2Purchased && u1Purchased)
            {
                if (currentGC.dirt >= 1000000000)
                {
                    if (generatorButton3.sprite != greenSprite)
                    {
                        generatorButton3.sprite = greenSprite;
                    }
                }
                else
                {
                    if (generatorButton3.sprite != redSprite)
                    {
                        generatorButton3.sprite = redSprite;
                    }
                }
            }
            else if (generatorButton3.sprite != redSprite)
            {
                generatorButton3.sprite = redSprite;
            }
        }
    }

    /// <summary>
    /// Foreman boost costs 40,000,000; like the generator, exactly that amount buys it.
    /// </summary>
    public void getUpgrade1()
    {
        if (!u1Purchased)
        {
            if(currentGC.dirt >= 40000000)
            {
                // The count is set to a fixed 2 rather than incremented.
                generatorInt = 2;
                currentSL.currentSaveDirtTwo.generatorUpgradeCount = generatorInt;
                u1Purchased = true;
                currentGC.removeDirt(40000000);
                announce("Generator Upgraded!", false);
                currentBC.setUpgradeUnlocks(u1Purchased, u2Purchased, u3Purchased, generatorInt);
                u1Price.text = "Foreman Boost\nPurchased";
                // Buying boost 1 reveals the Refinery price on the next button.
                u2Price.text = "Refinery Boost\nCost: 200,000,000";


                currentSL.saveFromExternalMethod();

            }
            else
            {
                announce("Need More Dirt!", true);
            }
        }
        else
        {
            announce("Already Purchased!", true);
        }
    }

    /// <summary>
    /// Refinery boost needs boost 1 and 200,000,000 dirt. The failure message names the
    /// missing boost before the dirt shortfall.
    /// </summary>
    public void getUpgrade2()
    {
        if(!u2Purchased)
        {
            if(currentGC.dirt >= 200000000 && u1Purchased)
            {
                generatorInt = 3;
                currentSL.currentSaveDirtTwo.generatorUpgradeCount = generatorInt;
                u2Purchased = true;
                currentGC.removeDirt(200000000);
                announce("Generator Upgraded!", false);
                currentBC.setUpgradeUnlocks(u1Purchased, u2Purchased, u3Purchased, generatorInt);
                u2Price.text = "Refinery Boost\nPurchased";
                // The Dirt Pile price appears only once Refinery is bought.
                u3Price.text = "Dirt Pile Boost\nCost: 1B";

                currentSL.saveFromExternalMethod();

            }
            else
            {
                if (!u1Purchased)
                {
                    announce("Requires Upgrade 1!", true);
                }
                else
                {
                    announce("Need More Dirt!", true);
                }
            }
        }
        else
        {
            announce("Already Purchased!", true);
        }
    }

    /// <summary>
    /// Dirt Pile boost needs boosts 1 and 2 and 1,000,000,000 dirt. The message asks for
    /// both boosts whenever boost 2 is missing.
    /// </summary>
    public void getUpgrade3()
    {
        if (!u3Purchased)
        {
            if (currentGC.dirt >= 1000000000 && u1Purchased && u2Purchased)
            {
                generatorInt = 4;
                currentSL.currentSaveDirtTwo.generatorUpgradeCount = generatorInt;
                u3Purchased = true;
                currentGC.removeDirt(1000000000);
                announce("Generator Upgraded!", false);
                currentBC.setUpgradeUnlocks(u1Purchased, u2Purchased, u3Purchased, generatorInt);
                u3Price.text = "Dirt Pile Boost\nPurchased";

                currentSL.saveFromExternalMethod();

            }
            else
            {
                if (!u2Purchased)
                {
                    announce("Requires Upgrade 1 & 2!", true);
                }
                else
                {
                    announce("Need More Dirt!", true);
                }
            }
        }
        else
        {
            announce("Already Purchased!", true);
        }
    }

    /// <summary>
    /// Every message here takes this one path: red marks a refusal and picks the fail sound,
    /// otherwise the success sound plays.
    /// </summary>
    private void announce(string t, bool red)
    {
        currentAP.addAnnouncement(t);
        if (red)
        {
            //play sound
            soundManager.playUpgradeFail();
        }
        else
        {
            //play sound
            soundManager.playUpgradeSuccess();
        }
    }
}
